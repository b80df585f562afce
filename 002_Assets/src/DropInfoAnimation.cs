/*
 * Plays a reward sequence: experience and coin counters, then random drop animations for opal and
 * st items, then collect tweens that take those items away. StartAnimations is a coroutine that
 * resets the four collect flags and stages the drops over scaled waits.
 * StartDropItemCollectAnimations later starts the collect tweens and sets each slot's flag when
 * its item finishes or when the slot was never dropped, and CheckCollectFinish reports when all
 * four are set. Durations and delays are scaled by Grader2AttackBtn.timeRate through
 * ScaleTweenTime, which DamageNumAnimation also calls with its own dictionary.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class DropInfoAnimation : MonoBehaviour
{
    [SerializeField]
    private Vector3 gOpalHeaderPosition;        //ゲムパールのボタン上ポジション

    [SerializeField]
    private Vector3 gCoinHeaderPosition;        //ゲムコインのボタン上ポジション

    [SerializeField]
    private Vector3 stHeaderPosition;           //STのボタン上ポジション

    [SerializeField]
    private GameObject expObj;                  //経験値オブジェクト

    [SerializeField]
    private GameObject coinObj;                 //コインオブジェクト

    [SerializeField]
    private GameObject[] opalObjects;           //ゲムパールのオブジェクト

    [SerializeField]
    private GameObject[] stObjects;             //STのオブジェクト

    [SerializeField]
    private RuntimeAnimatorController[] dropAnimations;  //落ちたアイテム

    [SerializeField]
    private GameObject dropEffect;              //落ちた時のエフェクト

    /// <summary>
    /// ドロップアイテムのポジション変更が終了した時の処理
    /// </summary>
    public Action onStTweenPosFinished;

    /// <summary>
    /// ドロップアイテムのポジション変更が終了した時の処理
    /// </summary>
    public Action onGOpalTweenPosFinished;

    /// <summary>
    /// ドロップアイテムのポジション変更が終了した時の処理
    /// </summary>
    public Action onGCoinTweenPosFinished;

    /// <summary>
    /// Controller indices used since the last collect; DropItem rerolls against it so items dropped
    /// in the same round get different animations.
    /// </summary>
    private List<int> activatedDropAnimationIndex = new List<int>();  //どのアイテムのアニメーションを再生させたかを保持

    /// <summary>
    /// One flag per stObjects slot 0 and 1; isOpalTweenFinish does the same for opalObjects.
    /// </summary>
    private bool[] isStTweenFinish = new bool[2];                       //STの回収完了フラグ

    private bool[] isOpalTweenFinish = new bool[2];                     //ゲムパールの回収完了フラグ

    private Dictionary<UITweener, float[]> baseTweenTimes = new Dictionary<UITweener, float[]>();  //tweenの元のduration/delay

    public void Start()
    {

    }

    public void Update()
    {

    }

    /// <summary>
    /// ドロップアニメーションが終了したかどうかを判定
    /// </summary>
    /// <returns>判定結果</returns>
    public bool CheckCollectFinish()
    {
        // All four must be set; after StartAnimations resets them this stays false until
        // StartDropItemCollectAnimations has marked every slot.
        if (isOpalTweenFinish[0] && isOpalTweenFinish[1] && isStTweenFinish[0] && isStTweenFinish[1])
            return true;

        return false;
    }

    /// <summary>
    /// ドロップアイテムを再生させる。回収完了フラグをリセット
    /// </summary>
    public IEnumerator<WaitForSeconds> StartAnimations(long exp, long coin, int opal, int st)
    {
        isOpalTweenFinish[0] = false;
        isOpalTweenFinish[1] = false;
        isStTweenFinish[0] = false;
        isStTweenFinish[1] = false;

        // At timeRate 1 the experience starts at 0, the coin at 0.2 seconds and any drop item at
        // 0.5 seconds.
        StartAnimation(expObj, exp);
        float invokeInterval = Grader2AttackBtn.timeRate;
        yield return new WaitForSeconds(0.2f * invokeInterval);
        StartAnimation(coinObj, coin);

        // With no opal and no st there is no drop effect or item; the flags stay false until
        // StartDropItemCollectAnimations marks the inactive slots done.
        if (opal <= 0 && st <= 0)
            yield break;

        var effect = Instantiate(dropEffect) as GameObject;
        // The effect is parented to this object at a fixed local offset.
        effect.layer = 9;
        effect.transform.parent = gameObject.transform;
        effect.transform.localPosition = new Vector3(70f, 50f, 0f);
        effect.SetActive(true);

        yield return new WaitForSeconds(0.3f * invokeInterval);

        if (opal >= 1)
        {
            // Takes the first inactive slot, so each call drops at most one opal and none if both
            // slots are active; the st loop below works the same way.
            foreach (var obj in opalObjects)
            {
                if (obj.activeSelf)
                    continue;

                DropItem(obj);
                break;
            }
        }
        if (st >= 1)
        {
            foreach (var obj in stObjects)
            {
                if (obj.activeSelf)
                    continue;

                DropItem(obj);
                break;
            }
        }

        yield break;
    }

    /// <summary>
    /// ドロップアイテム用のtween情報をセットして、再生する。
    /// </summary>
    public void StartDropItemCollectAnimations()
    {
        //gOpal用のtweenをセット
        StartCollectAnimation(opalObjects[0], isOpalTweenFinish, 0, onGOpalTweenPosFinished);
        // Slot 0 of each kind is started before slot 1; every slot ends with its flag set, at once
        // if inactive or when its collect tween finishes.
        StartCollectAnimation(stObjects[0], isStTweenFinish, 0, onStTweenPosFinished);
        StartCollectAnimation(opalObjects[1], isOpalTweenFinish, 1, onGOpalTweenPosFinished);
        StartCollectAnimation(stObjects[1], isStTweenFinish, 1, onStTweenPosFinished);

        // Clearing here lets the next round pick from every drop animation again.
        activatedDropAnimationIndex.Clear();
    }

    private void StartCollectAnimation(GameObject target, bool[] finishFlags, int index, Action onFinish)
    {
        if (target.activeSelf)
        {
            // The closure writes into the array passed in, so the field's flag changes when the
            // tween ends; the item is hidden, the flag set, and then onFinish runs if assigned.
            StartDropItemCollectAnimation(target, gOpalHeaderPosition, new EventDelegate(() =>
            {
                target.SetActive(false);
                finishFlags[index] = true;

                if (onFinish != null)
                    onFinish();
            }));
        }
        else
            finishFlags[index] = true;
    }

    /// <summary>
    /// ドロップ増えた時と、最後に回収するアイテムのtweenを再生
    /// </summary>
    /// <param name="target">参照オブジェクト</param>
    /// <param name="destPos">回収して最後に決められた場所でのポジション</param>
    /// <param name="onFinish">回収後に実行するアクション</param>
    private void StartDropItemCollectAnimation(GameObject target, Vector3 destPos, EventDelegate onFinish)
    {
        var animator = target.GetComponent<Animator>();
        // Turning off the Animator stops the drop controller from driving the object while the
        // collect tweens play.
        animator.enabled = false;

        float invokeInterval = Grader2AttackBtn.timeRate;

        var aTween = target.GetComponent<TweenAlpha>();
        aTween.ResetToBeginning();
        aTween.enabled = true;
        ScaleTweenTime(baseTweenTimes, aTween, invokeInterval);
        aTween.PlayForward();

        var pTween = target.GetComponent<TweenPosition>();
        pTween.ResetToBeginning();
        pTween.enabled = true;
        ScaleTweenTime(baseTweenTimes, pTween, invokeInterval);
        pTween.PlayForward();
        // onFinish hangs on the position tween, so the item counts as collected when its movement
        // ends, not its fade.
        pTween.SetOnFinished(onFinish);
    }

    /// <summary>
    /// 経験値とコインアニメーションを開始
    /// </summary>
    /// <param name="animTarget"></param>
    /// <param name="value"></param>
    private void StartAnimation(GameObject animTarget, long value)
    {
        float invokeInterval = Grader2AttackBtn.timeRate;
        // The true argument includes inactive children, so tweens and widgets under hidden objects
        // are reset as well.
        var pTweens = animTarget.GetComponentsInChildren<UITweener>(true);
        var widgets = animTarget.GetComponentsInChildren<UIWidget>(true);

        foreach (var pTween in pTweens)
        {
            pTween.ResetToBeginning();
            pTween.enabled = true;
            ScaleTweenTime(baseTweenTimes, pTween, invokeInterval);
            pTween.PlayForward();

            // Only a TweenPosition on an object named "icon" gets a finish callback, chosen by the
            // target object's name.
            if (pTween.name != "icon" || !(pTween is TweenPosition))
                continue;

            pTween.SetOnFinished(SelectTweenEndAction(animTarget.name, pTween.gameObject));
        }
        foreach (var widget in widgets)
        {
            // Every widget starts transparent; labels show the amount with a plus sign, so 250
            // reads "+250".
            widget.alpha = 0f;

            if (widget is UILabel)
            {
                (widget as UILabel).text = string.Format("+{0}", value);
            }
        }

        animTarget.SetActive(true);
        return;
    }

    /// <summary>
    /// tweenの元のduration/delayに時間倍率を掛けてセット
    /// </summary>
    internal static void ScaleTweenTime(Dictionary<UITweener, float[]> baseTweenTimes, UITweener tween, float rate)
    {
        float[] baseTimes;
        // A tween first seen with duration 0.5 and delay 0.2 becomes 1.0 and 0.4 at rate 2, and
        // returns to 0.5 and 0.2 at rate 1, because the stored values, not the current ones, are
        // multiplied. Entries are never removed.
        if (!baseTweenTimes.TryGetValue(tween, out baseTimes))
        {
            baseTimes = new float[] { tween.duration, tween.delay };
            baseTweenTimes[tween] = baseTimes;
        }
        tween.duration = baseTimes[0] * rate;
        tween.delay = baseTimes[1] * rate;
    }

    /// <summary>
    /// ドロップアイテムを再生させる
    /// </summary>
    /// <param name="target">参照オブジェクト</param>
    private void DropItem(GameObject target)
    {
        //どのドロップアイテムを再生させるか
        int dropItemIndex = UnityEngine.Random.Range(0, dropAnimations.Length);

        //再生するアイテムが決まるまでループ
        while (activatedDropAnimationIndex.Contains(dropItemIndex))
        {
            // Rerolls until the index is not yet in activatedDropAnimationIndex.
            dropItemIndex = UnityEngine.Random.Range(0, dropAnimations.Length);
        }

        //アニメーション再生
        var animator = target.GetComponent<Animator>();
        animator.enabled = true;
        animator.runtimeAnimatorController = dropAnimations[dropItemIndex];
        target.SetActive(true);
        // The collect fade is switched off and the sprite made opaque, so an item faded out by an
        // earlier collect shows fully.
        target.GetComponent<TweenAlpha>().enabled = false;
        target.GetComponent<UISprite>().alpha = 1f;

        //再生したアニメーション情報を登録
        activatedDropAnimationIndex.Add(dropItemIndex);
    }

    /// <summary>
    /// 落下アニメーションが決められた座標に着いたらコールバックされる。
    /// </summary>
    /// <param name="animObjectName">落下アニメーションを当てているゲームオブジェクト</param>
    /// <param name="iconObj"></param>
    /// <returns></returns>
    private EventDelegate SelectTweenEndAction(string animObjectName, GameObject iconObj)
    {
        switch (animObjectName)
        {
            case "gCoin":
                // Each delegate reads its callback field when it fires, so a handler assigned
                // after the tween started is the one used.
                return new EventDelegate(()=>
                    {
                        onGCoinTweenPosFinished();
                    });
            case "st":
                return new EventDelegate(()=>
                    {
                        onStTweenPosFinished();
                    });

            case "gOpal":
                return new EventDelegate(()=>
                    {
                        onGOpalTweenPosFinished();
                    });
        }
        // Any other name gets an empty delegate, so nothing runs when its icon stops.
        return new EventDelegate();
    }
}
