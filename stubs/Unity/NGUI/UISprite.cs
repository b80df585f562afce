// Stand-in for NGUI's UISprite: keeps its atlas and sprite name.
public class UISprite : UIBasicSprite
{
    public UIAtlas atlas { get; set; }

    public string spriteName { get; set; }

    /// <summary>No atlas holds sprite data here, so the sprite's size is the widget's own.</summary>
    public UISpriteData GetAtlasSprite()
    {
        return new UISpriteData { width = width, height = height };
    }
}
