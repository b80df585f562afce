// Stand-in for NGUI's UITweener: while enabled, moves its factor from 0 to 1 over duration seconds after delay (linear;
// the curve is kept but not evaluated), applies the value each frame and, when a Once tween ends, disables itself and
// runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    /// <summary>One frame of the engine's simulated clock, used when the tween ignores Time.timeScale.</summary>
    const float UnscaledFrame = 1f / 60f;

    public AnimationCurve animationCurve;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay = 0f;
    public float duration = 1f;
    public int tweenGroup = 0;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    float mDelayLeft;
    float mFactor;
    float mAmountPerDelta = 1f;

    public float tweenFactor { get { return mFactor; } set { mFactor = value < 0f ? 0f : value > 1f ? 1f : value; } }

    float amountPerDelta
    {
        get
        {
            float amount = duration > 0f ? 1f / duration : 1000f;
            return mAmountPerDelta < 0f ? -amount : amount;
        }
    }

    void Update()
    {
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        float delta = ignoreTimeScale ? UnscaledFrame : Time.deltaTime;
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f) return;
            delta = -mDelayLeft;
        }
        mFactor += amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= (int)mFactor;
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mAmountPerDelta = -mAmountPerDelta; }
            else if (mFactor < 0f) { mFactor = -mFactor; mAmountPerDelta = -mAmountPerDelta; }
        }
        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor < 0f ? 0f : mFactor > 1f ? 1f : mFactor;
            OnUpdate(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            OnUpdate(mFactor, false);
        }
    }

    internal abstract void OnUpdate(float factor, bool isFinished);

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    void Play(bool forward)
    {
        mAmountPerDelta = forward ? 1f : -1f;
        enabled = true;
        Update();
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        OnUpdate(mFactor, false);
    }

    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

    public void SetOnFinished(EventDelegate del) { EventDelegate.Set(onFinished, del); }

    public void RemoveOnFinished(EventDelegate del) { onFinished.Remove(del); }

    /// <summary>The tween of type T on go (tween group 0; added if missing), restarted forward over duration.</summary>
    internal static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = null;
        foreach (T t in go.GetComponents<T>())
        {
            if (t.tweenGroup == 0) { comp = t; break; }
        }
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = 1f;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }

    /// <summary>Ends a tween begun with no duration at once, at its end value.</summary>
    internal void FinishIfInstant()
    {
        if (duration > 0f) return;
        OnUpdate(1f, true);
        enabled = false;
    }
}
