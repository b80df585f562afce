// Stand-in for the Unity engine: Collider, BoxCollider and SphereCollider (their settings only; no physics).
namespace UnityEngine
{
    public class Collider : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
    }

    public sealed class BoxCollider : Collider
    {
        [field: SerializeField] public Vector3 center { get; set; }

        [field: SerializeField] public Vector3 size { get; set; } = new Vector3(1, 1, 1);
    }

    public sealed class SphereCollider : Collider
    {
    }
}
