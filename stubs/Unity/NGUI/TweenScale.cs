// Stand-in for NGUI's TweenScale: scales its object's local scale from from to to.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    [SerializeField] internal Vector3 to = Vector3.one;

    internal override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = (1f - factor) * from + factor * to;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        comp.FinishIfInstant();
        return comp;
    }
}
