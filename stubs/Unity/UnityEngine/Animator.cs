// Stand-in for the Unity engine: Animator and ParticleSystem (they keep their settings; nothing animates).
namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        [field: SerializeField] public RuntimeAnimatorController runtimeAnimatorController { get; set; }
    }

    public sealed class ParticleSystem : Component
    {
        [field: SerializeField] public Color startColor { get; set; } = Color.white;
    }
}
