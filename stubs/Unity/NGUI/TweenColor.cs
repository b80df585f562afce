// Stand-in for NGUI's TweenColor: blends the colour of the first widget on its object (or below it).
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    /// <summary>
    /// Only a UIWidget is tinted here, while NGUI's TweenColor can also tint lights and renderer
    /// materials.
    /// </summary>
    UIWidget Widget { get { return GetComponentInChildren<UIWidget>(); } }

    internal override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget widget = Widget;
        if (widget == null) return;
        widget.color = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor,
            from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        UIWidget widget = comp.Widget;
        comp.from = widget != null ? widget.color : Color.white;
        comp.to = color;
        comp.FinishIfInstant();
        return comp;
    }
}
