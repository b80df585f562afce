// Stand-in for NGUI's UIPanel: keeps its alpha, clip offset and clip size.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] Vector2 viewSize = Vector2.zero;

    [field: SerializeField] public override float alpha { get; set; } = 1f;

    [field: SerializeField] public Vector2 clipOffset { get; set; }

    public override void SetRect(float x, float y, float width, float height)
    {
        viewSize = new Vector2(width, height);
    }

    public Vector2 GetViewSize() { return viewSize; }
}
