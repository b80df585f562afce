// Stand-in for the Unity engine: Material (its texture and render queue).
namespace UnityEngine
{
    public class Material : Object
    {
        internal Material() { }

        public Texture mainTexture { get; set; }

        public int renderQueue { get; set; } = 2000;
    }
}
