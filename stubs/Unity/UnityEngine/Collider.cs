// Stand-in for the Unity engine: Collider, BoxCollider and SphereCollider (their settings only; no physics).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
    }

    public sealed class SphereCollider : Collider
    {
    }
}
