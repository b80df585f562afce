/*
 * Plays the boss appearance sequence. On Start, it plays an opening sound, resets every child
 * tweener, scales their timing by the battle speed factor, and schedules a second sound and the
 * fade-out with the same factor.
 */
using Assets.script.Library;
using UnityEngine;

public class BossAppearAnimation : MonoBehaviour
{
    [SerializeField]
    private float fadeTime;

    [SerializeField]
    private float fadeStartTime;

    public void Start()
    {
        SoundManager.Instance.PlaySE("30012",null);
        float timeRate = Grader2AttackBtn.timeRate;
        base.Invoke("FadeOut", this.fadeStartTime * timeRate);
        base.Invoke("PlayTextSE", 3.1f * timeRate);
        UITweener[] componentsInChildren = base.GetComponentsInChildren<UITweener>(true);
        foreach (UITweener tweener in componentsInChildren)
        {
            // Reset first so the tweeners replay from the beginning, then scale the stored
            // duration and delay.
            tweener.ResetToBeginning();
            float duration = tweener.duration;
            float delay = tweener.delay;
            tweener.duration = duration * timeRate;
            tweener.delay = delay * timeRate;
        }
    }

    private void PlayTextSE()
    {
        SoundManager.Instance.PlaySE("30010",null);
    }

    public void Update()
    {
    }

    /// <summary>
    /// Fades each direct child to alpha 0 over fadeTime scaled by the speed factor, starting
    /// immediately and following game time scale.
    /// </summary>
    public void FadeOut()
    {
        foreach (object obj in base.transform)
        {
            UITweener uitweener = TweenAlpha.Begin(((Transform)obj).gameObject, this.fadeTime * Grader2AttackBtn.timeRate, 0f);
            uitweener.ignoreTimeScale = false;
            uitweener.delay = 0f;
        }
    }
}
