// Stand-in for NGUI's TweenRotation: turns its object's local Euler angles from from to to.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    internal override void OnUpdate(float factor, bool isFinished)
    {
        transform.localEulerAngles = (1f - factor) * from + factor * to;
    }
}
