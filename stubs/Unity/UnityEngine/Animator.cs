// Stand-in for the Unity engine: Animator and ParticleSystem (they keep their settings; nothing animates).
namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
    }

    public sealed class ParticleSystem : Component
    {
        public Color startColor { get; set; } = Color.white;
    }
}
