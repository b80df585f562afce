// Stand-in for NGUI's TweenAlpha: fades the alpha of the first widget or panel on its object (or below it).
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect Rect { get { return GetComponentInChildren<UIRect>(); } }

    internal override void OnUpdate(float factor, bool isFinished)
    {
        UIRect rect = Rect;
        if (rect != null) rect.alpha = from + (to - from) * factor;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        UIRect rect = comp.Rect;
        comp.from = rect != null ? rect.alpha : 1f;
        comp.to = alpha;
        comp.FinishIfInstant();
        return comp;
    }
}
