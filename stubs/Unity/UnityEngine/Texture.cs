// Stand-in for the Unity engine: Texture and Texture2D (size and settings only; nothing is drawn).
namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear }

    public enum TextureFormat { ARGB4444 = 2, ARGB32 = 5, RGBA4444 = 13 }

    public class Texture : Object
    {
        internal Texture() { }

        public int width { get; set; }

        public int height { get; set; }

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        internal Texture2D() : this(2, 2) { }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        public void SetPixel(int x, int y, Color color) { }

        public void Apply() { }

        /// <summary>Places the textures side by side; answers each one's UV rectangle.</summary>
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
        {
            // This stub ignores padding and maximumAtlasSize, which Unity uses to space the
            // textures and cap the atlas size.
            var rects = new Rect[textures.Length];
            int total = 0, tallest = 0;
            foreach (Texture2D t in textures) { if (t == null) continue; total += t.width; if (t.height > tallest) tallest = t.height; }
            width = total; height = tallest;
            for (int i = 0, x = 0; i < textures.Length; i++)
            {
                if (textures[i] == null || total == 0 || tallest == 0) continue;
                rects[i] = new Rect((float)x / total, 0, (float)textures[i].width / total, (float)textures[i].height / tallest);
                x += textures[i].width;
            }
            return rects;
        }
    }
}
