/*
 * Plays the battle start banner: Activate scales every child tweener's delay and duration by the
 * battle speed factor and schedules the text sound effect. StartFadeOut enables the configured
 * alpha tweens.
 */
using Assets.script.Library;
using System;
using UnityEngine;

public class BattleStartAnimation : MonoBehaviour
{
    [SerializeField]
    private TweenAlpha[] battleStartAlphaTweens;
    public void Start()
    {
    }

    public void Update()
    {
    }

    public void Activate()
    {
        // Because the scaling multiplies the current values, calling Activate twice compounds it.
        // For example, a 2 s duration becomes 1 s at a time rate of 0.5, then 0.5 s after a second
        // call.
        base.gameObject.SetActive(true);
        UITweener[] componentsInChildren = base.GetComponentsInChildren<UITweener>(true);
        float timeRate = Grader2AttackBtn.timeRate;
        foreach (UITweener tweener in componentsInChildren)
        {
            tweener.delay = tweener.delay * timeRate;
            tweener.duration = tweener.duration * timeRate;
        }
        UnityUtil.Invoke(this, new Action(this.PlayTextSE), 1.25f * Grader2AttackBtn.timeRate);
    }

    private void PlayTextSE()
    {
        SoundManager.Instance.PlaySE("30009",null);
    }

    public void StartFadeOut()
    {
        float timeRate = Grader2AttackBtn.timeRate;
        foreach (TweenAlpha tweenAlpha in this.battleStartAlphaTweens)
        {
            tweenAlpha.enabled = true;
        }
    }
}
