// Stand-in for the Unity engine: Renderer and LineRenderer (their settings are kept; nothing is drawn).
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] Material mat;

        public Material material { get { return mat ??= new Material { name = gameObject?.name + " (Instance)" }; } set { mat = value; } }
    }

    public sealed class LineRenderer : Renderer
    {
        [SerializeField] internal Vector3[] positions = new Vector3[2];

        public void SetColors(Color start, Color end) { }

        public void SetWidth(float start, float end) { }

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Length) System.Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
    }
}
