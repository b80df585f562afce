// Stand-in for NGUI's UITexture: keeps its texture and UV rectangle.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [field: SerializeField] public Texture mainTexture { get; set; }

    [field: SerializeField] public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
}
