// Stand-in for NGUI's UISprite: keeps its atlas and sprite name.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [field: SerializeField] public UIAtlas atlas { get; set; }

    [field: SerializeField] public string spriteName { get; set; }

    /// <summary>No atlas holds sprite data here, so the sprite's size is the widget's own.</summary>
    public UISpriteData GetAtlasSprite()
    {
        return new UISpriteData { width = width, height = height };
    }
}
