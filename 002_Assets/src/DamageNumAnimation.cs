/*
 * Shows one floating damage popup built from per-digit sprites, plus optional critical, guard and
 * avoid sprites. StartAnimation stores the base and final damage and writes the base value into
 * the digit sprites through SetDamageNumSprite. It then uses Invoke to schedule the critical,
 * guard and number reveals, each delay scaled by Grader2AttackBtn.timeRate. When the final damage
 * differs, StartDamageNumAnimation moves and scales the digit group, and CountDamage drives
 * SetDamageNumOnCount through iTween, which rewrites the digits with each intermediate value.
 * fadeOutDamage is called from outside to fade the digits and okuSprite, and every tween time
 * passes through DropInfoAnimation.ScaleTweenTime with this component's own baseTweenTimes.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageNumAnimation : MonoBehaviour
{
    [SerializeField]
    private UISprite criticalSprite;            //クリティカルのスプライト
    [SerializeField]
    private UISprite guardSprite;               //ガードスプライト
    [SerializeField]
    private UISprite avoidSprite;               //回避スプライト
    [SerializeField]
    private UISprite[] numberSprites;           //ダメージ表示用のダメージ数値デジット
    [SerializeField]
    private UISprite okuSprite;                 //万単位のスプライト
    [SerializeField]
    private GameObject objectsParent;           //表示するオブジェクトを格納する親

    [SerializeField]
    private Color plTopColor;                   //プレイヤー与えたダメージの数値の上側のグラデーションの色
    [SerializeField]
    private Color plBtmColor;                   //プレイヤー与えたダメージの数値の下側のグラデーションの色
    [SerializeField]
    private Color plOutlineColor;               //プレイヤー与えたダメージの数値の周りの色

    [SerializeField]
    private Color nonPlTopColor;                //プレイヤーが与えられていないダメージの数値の上側のグラデーションの色
    [SerializeField]
    private Color nonPlBtmColor;                //プレイヤーが与えられていないダメージの数値の下側のグラデーションの色
    [SerializeField]
    private Color nonPlOutlineColor;            //プレイヤーが与えられていないダメージの数値の周りの色

    [SerializeField]
    private AnimationCurve damageNumTweenPosCurve;  //ダメージ数値のポジションのアニメーション用のカーブ

    private int elementState;           //属性判定の値
    private TweenAlpha alphaTween;      //フェードアウト用のtween
    /// <summary>
    /// Written by SetDamageNumSprite and read by StartDamageNumAnimation to know how many digit
    /// sprites to reveal; it follows the last value written, counted values included.
    /// </summary>
    private int currentDisit;           //現在の数値の桁数
    private int baseDamage;             //変化前のダメージ数値
    private int finalDamage;            //変化後のダメージ数値
    private bool isCritical;            //クリティカルヒットかどうか
    private float countAnimationTimer;  //ダメージ数値を変化させるアニメーション時に用いるタイマー
    private bool ownerIsPlayer;
    /// <summary>
    /// Keyed by tween instance; the first ScaleTweenTime call for a tween stores its duration and
    /// delay here, and later calls scale from those stored values.
    /// </summary>
    private Dictionary<UITweener, float[]> baseTweenTimes = new Dictionary<UITweener, float[]>();  //tweenの元のduration/delay

    public void Awake()
    {
    }

    /// <summary>
    /// プレイヤーとモンスターを判定し、数値の色を変更する
    /// </summary>
    /// <param name="isPlayer">味方かどうか</param>
    public void SetColor(bool isPlayer)
    {
        // Each digit sprite and okuSprite is tinted with the bottom gradient color of the chosen
        // side.
        ownerIsPlayer = isPlayer;

        if (isPlayer)
        {
            foreach (var sprite in numberSprites)
            {
                sprite.color = plBtmColor;
            }

            okuSprite.color = plBtmColor;
        }
        else
        {
            foreach (var sprite in numberSprites)
            {
                sprite.color = nonPlBtmColor;
            }

            okuSprite.color = nonPlBtmColor;
        }

        return;
    }

    public void Start()
    {
    }

    public void Update()
    {
    }

    /// <summary>
    /// ダメージ発生アニメーションを開始させる
    /// </summary>
    /// <param name="baseDamage">ステータスのダメージ値</param>
    /// <param name="finalDamage">エフェクトが当たった時のダメージ値</param>
    /// <param name="isCritical">クリティカルかどうか</param>
    /// <param name="elementState">属性状態</param>
    /// <param name="isGuard">防いだかどうか</param>
    public void StartAnimation(int baseDamage, int finalDamage, bool isCritical, int elementState, bool isGuard)
    {
        countAnimationTimer = 0f;
        gameObject.SetActive(true);
        this.elementState = elementState;
        this.isCritical = isCritical;
        this.baseDamage = baseDamage;
        this.finalDamage = finalDamage;


        // Multiplier for every delay and duration below; at timeRate 2 a guard reveal that follows
        // a critical starts after 1 second instead of 0.5.
        var invokeInterval = Grader2AttackBtn.timeRate;

        //ダメージがある場合
        if (baseDamage >= 1)
        {
            // Counts reveal steps in half-second units before scaling: with critical and guard,
            // the critical starts at 0, the guard at 0.5 and the number at 1.0; with neither, the
            // number starts at once.
            float invokeTime = 0f;

            //クリティカルヒットの場合
            if (isCritical)
            {
                Invoke("StartCriticalAnimation", invokeTime  * invokeInterval);
                invokeTime += 0.5f;
            }

            //防御した場合
            if (isGuard)
            {
                Invoke("StartGuardAnimation", invokeTime  * invokeInterval);
                invokeTime += 0.5f;
            }

            // Every digit and okuSprite is hidden first, so nothing shows until
            // StartDamageNumAnimation reveals the digits SetDamageNumSprite filled for this value.
            foreach (var sprite in numberSprites)
            {
                sprite.gameObject.SetActive(false);
            }

            okuSprite.gameObject.SetActive(false);
            SetDamageNumSprite(baseDamage);
            Invoke("StartDamageNumAnimation", invokeTime  * invokeInterval);
        }
        else if (baseDamage == -1)
        {
            // A base damage of -1 shows only the avoid sprite; zero or other negative values show
            // nothing, although the object stays active.
            StartAvoidAnimation();
        }
    }

    /// <summary>
    /// クリティカルの演出を開始
    /// </summary>
    private void StartCriticalAnimation()
    {
        // Restarts every tween on the critical sprite from its beginning at the current timeRate;
        // the guard and avoid methods below repeat these steps for their own sprites.
        criticalSprite.gameObject.SetActive(true);
        UITweener[] tweens = criticalSprite.gameObject.GetComponents<UITweener>();
        float invokeInterval = Grader2AttackBtn.timeRate;
        foreach (var tween in tweens)
        {
            tween.ResetToBeginning();
            tween.enabled = true;
            // Durations and delays are scaled from the values of the first play, so replays do not
            // compound timeRate.
            DropInfoAnimation.ScaleTweenTime(baseTweenTimes, tween, invokeInterval);
            tween.PlayForward();
        }
    }

    /// <summary>
    /// ガードの演出を開始
    /// </summary>
    private void StartGuardAnimation()
    {
        guardSprite.gameObject.SetActive(true);
        UITweener[] tweens = guardSprite.gameObject.GetComponents<UITweener>();
        float invokeInterval = Grader2AttackBtn.timeRate;
        foreach (var tween in tweens)
        {
            tween.ResetToBeginning();
            tween.enabled = true;
            DropInfoAnimation.ScaleTweenTime(baseTweenTimes, tween, invokeInterval);
            tween.PlayForward();
        }
    }

    /// <summary>
    /// 回避の演出を開始
    /// </summary>
    private void StartAvoidAnimation()
    {
        avoidSprite.gameObject.SetActive(true);
        UITweener[] tweens = avoidSprite.gameObject.GetComponents<UITweener>();
        float invokeInterval = Grader2AttackBtn.timeRate;
        foreach (var tween in tweens)
        {
            tween.ResetToBeginning();
            tween.enabled = true;
            DropInfoAnimation.ScaleTweenTime(baseTweenTimes, tween, invokeInterval);
            tween.PlayForward();
        }
    }

    /// <summary>
    /// ダメージ数値のスプライトを決められた座標に置く
    /// </summary>
    /// <param name="damage">ダメージ</param>
    private void SetDamageNumSprite(int damage)
    {
        // Zero leaves the sprites and currentDisit as they were, which also covers a count passing
        // through zero.
        if (damage == 0)
            return;

        //1の位から各桁の数値をspriteにセットしていく
        int keta;
        // The digit count comes from the decimal string, so 305 gives 3 and only sprites 0 to 2
        // are written.
        currentDisit = keta = damage.ToString().Length;
        // Splits the value into digits from the ones place up; 305 yields {5, 0, 3, 0, 0, 0}. The
        // sixth entry is the whole quotient by 100000, not a single digit.
        int[] damages = new int[6]
        {
            damage % 10,
            ((damage / 10) != 0) ? (damage / 10) % 10 : 0,
            ((damage / 100) != 0) ? (damage / 100) % 10 : 0,
            ((damage / 1000) != 0) ? (damage / 1000) % 10 : 0,
            ((damage / 10000) != 0) ? (damage / 10000) % 10 : 0,
            damage / 100000
        };

        for (int i = 0; i < keta; i++)
        {
            // The sprite name is built from the digit value, so a damages entry of 5 selects
            // "battle_number_5" from the atlas.
            var spr_name = "battle_number_" + damages[i];
            numberSprites[i].spriteName = spr_name;

            // The atlas entry of the sprite just chosen supplies the width and height applied
            // below.
            UISpriteData spr_data = numberSprites[i].GetAtlasSprite();
            UIRect rect = numberSprites[i].GetComponent<UIRect>();
            Vector3 pos = rect.transform.localPosition;
            //表示％の幅によっても、表示座標がずれてしまうため、各数値表示時に、位置合わせを行うためスプライトのサイズを更新する。
            //  但し、それによって各数値の位置がずれるのは不可なため、各数値表示位置を保存しておき、スプライトのサイズ更新後に復帰する。
            rect.SetRect(0, 0, spr_data.width, spr_data.height);
            rect.transform.localPosition = pos;
        }

        return;
    }

    /// <summary>
    /// フェードアウトさせる
    /// </summary>
    public void fadeOutDamage()
    {
        var invokeInterval = Grader2AttackBtn.timeRate;
        // The digits wait 0.4 units when the value is unchanged and 1.0 when it changes;
        // StartDamageNumAnimation starts the count after 0.4 units and runs it for 0.3. At
        // timeRate 1 with a changed value, the fade waits 1 second and lasts 0.1.
        float duration = (baseDamage == finalDamage) ? 0.4f : 1.0f;
        duration *= invokeInterval;

        foreach (var sprite in numberSprites)
        {
            var fadeTween = TweenAlpha.Begin(sprite.gameObject, 0.1f * invokeInterval, 0f);
            // Clearing ignoreTimeScale makes these fades follow Time.timeScale.
            fadeTween.ignoreTimeScale = false;
            fadeTween.delay = duration;
        }

        var okuFadeTween = TweenAlpha.Begin(okuSprite.gameObject, 0.1f * invokeInterval, 0f);
        okuFadeTween.ignoreTimeScale = false;
        okuFadeTween.delay = duration;

        return;
    }

    /// <summary>
    /// ダメージ数値の表示を開始
    /// </summary>
    private void StartDamageNumAnimation()
    {
        var invokeInterval = Grader2AttackBtn.timeRate;
        // Stagger step: digit i waits (currentDisit - 1 - i) steps, so a three-digit value at
        // timeRate 1 shows the hundreds at 0, the tens at 0.05 and the ones at 0.1 seconds.
        float duration = 0.05f * invokeInterval;
        float delay = 0f;
        for (int i = currentDisit - 1; i >= 0; i--)
        {
            numberSprites[i].gameObject.SetActive(true);
            // Alpha starts at zero, so the digit stays invisible until its fade-in tween below
            // reaches it.
            numberSprites[i].alpha = 0f;
            UITweener[] tweens = numberSprites[i].gameObject.GetComponents<UITweener>();
            foreach (var tween in tweens)
            {
                tween.ResetToBeginning();
                tween.enabled = true;
                // The duration is scaled from the first play's, so replays do not compound timeRate.
                DropInfoAnimation.ScaleTweenTime(baseTweenTimes, tween, invokeInterval);
                // The stagger replaces the delay set by ScaleTweenTime, while the scaled duration
                // is kept.
                tween.delay = (currentDisit - 1 - i) * duration;
                // After the loop this holds the ones digit's stagger, the last one revealed, which
                // okuSprite's tweens build on.
                delay = (currentDisit - 1 - i) * duration;
                tween.PlayForward();
            }

            var fadeInTween = TweenAlpha.Begin(numberSprites[i].gameObject, 0.05f * invokeInterval, 1f);
            fadeInTween.ignoreTimeScale = false;
            fadeInTween.delay = delay;
        }

        okuSprite.gameObject.SetActive(true);
        okuSprite.alpha = 0f;
        TweenAlpha.Begin(okuSprite.gameObject, 0.05f * invokeInterval, 1f);
        UITweener[] okuTweens = okuSprite.gameObject.GetComponents<UITweener>();
        foreach (var tween in okuTweens)
        {
            tween.ResetToBeginning();
            tween.enabled = true;
            DropInfoAnimation.ScaleTweenTime(baseTweenTimes, tween, invokeInterval);
            // okuSprite's tweens start one stagger step after the ones digit.
            tween.delay = delay + duration;
            tween.PlayForward();
        }

        //ポジションを数値分シフトさせる
        var obj = numberSprites[0].transform.parent.gameObject;
        // The digit group is reset to zero and then x = 50 on each play, so the shift tweens below
        // always start from the same point rather than where the previous play ended.
        obj.transform.localPosition = GameConst.VEC3_ZERO;
        var xOffset = 50f;
        obj.transform.SetLocalPositionX(xOffset);

        //ダメージ変化アニメーション
        if (finalDamage > baseDamage)
        {
            //アップさせる。
            var posTween = TweenPosition.Begin(obj, 0.5f * invokeInterval, new Vector3(xOffset + 50, 70, 0));
            // A rising value moves the group 50 right and 70 up along damageNumTweenPosCurve and
            // grows it to 1.25, both after 0.4 units, the same delay the count uses.
            posTween.delay = 0.4f * invokeInterval;
            posTween.ignoreTimeScale = false;
            posTween.animationCurve = damageNumTweenPosCurve;
            var scaleTween = TweenScale.Begin(obj, 0.3f * invokeInterval, new Vector3(1.25f, 1.25f, 1f));
            scaleTween.delay = 0.4f * invokeInterval;
            scaleTween.ignoreTimeScale = false;
        }
        else if (finalDamage < baseDamage)
        {
            //ダウンさせる。
            var posTween = TweenPosition.Begin(obj, 0.5f * invokeInterval, new Vector3(xOffset - 50, -70, 0));
            // A falling value mirrors this: 50 left, 70 down, shrinking to 0.75.
            posTween.delay = 0.4f * invokeInterval;
            posTween.ignoreTimeScale = false;
            posTween.animationCurve = damageNumTweenPosCurve;
            var scaleTween = TweenScale.Begin(obj, 0.3f * invokeInterval, new Vector3(0.75f, 0.75f, 1f));
            scaleTween.delay = 0.4f * invokeInterval;
            scaleTween.ignoreTimeScale = false;
        }

        //数値のアニメーション開始
        if (baseDamage != finalDamage)
            CountDamage(baseDamage, finalDamage, 0.3f * invokeInterval, 0.4f * invokeInterval);
    }

    /// <summary>
    /// ダメージ数値を変化させるアニメーション
    /// </summary>
    /// <param name="from">変化前のダメージ数値</param>
    /// <param name="to">変化後のダメージ数値</param>
    /// <param name="time">了までの時間</param>
    /// <param name="delay">開始までの遅延時間</param>
    private void CountDamage(int from, int to, float time, float delay)
    {
        // Uses the target value's length, so counting from 95 to 120 wakes digit sprite 2, which
        // SetDamageNumSprite left hidden, at alpha 0.
        int keta = to.ToString().Length;

        for (int i = 0; i < keta; i++)
        {
            var sprite = numberSprites[i].gameObject;

            // Digits already shown keep their state and alpha.
            if (sprite.activeSelf)
                continue;

            sprite.SetActive(true);
            numberSprites[i].alpha = 0f;
        }

        countAnimationTimer += Time.deltaTime;
        // iTween interpolates linearly from from to to after the delay and calls
        // SetDamageNumOnCount on this object by name with each value.
        iTween.ValueTo(gameObject, iTween.Hash
		(
            "time", time,
            "from", from,
            "to", to,
            "delay", delay,
            "easetype", iTween.EaseType.linear,
            "onUpdate", "SetDamageNumOnCount"
        ));
    }

    /// <summary>
    /// カウントアップダメージアニメーション中にダメージ数値を随時更新
    /// </summary>
    /// <param name="value">ダメージ数値</param>
    private void SetDamageNumOnCount(int value)
    {
        // The alpha check acts as a "first shown" marker. Each digit gets its pop tweens stopped
        // and its scale reset only once, but its alpha tweens keep running so the later fade-out
        // still works. Digits above the counted value's length, left from a longer base value when
        // counting down, are made transparent.
        int keta = value.ToString().Length;
        // Counting down from 1200 to 800, a value of 950 has 3 digits, so sprite 3, the thousands,
        // turns transparent.
        for (int i = keta; i < numberSprites.Length; i++)
        {
            numberSprites[i].alpha = 0f;
        }
        for (int i = 0; i < keta; i++)
        {
            var sprite = numberSprites[i].gameObject;

            if (numberSprites[i].alpha >= 1f)
                continue;

            numberSprites[i].alpha = 1f;
            sprite.transform.localScale = GameConst.VEC3_ONE;
            // Includes tweens on child objects; disabling them stops the pop-in motion so the
            // digit stays at scale one while its number changes.
            UITweener[] tweens = sprite.GetComponentsInChildren<UITweener>();
            foreach (var tween in tweens)
            {
                if (tween is TweenAlpha)
                    continue;
                tween.enabled = false;
            }
        }

        // Rewriting the sprites also sets currentDisit to the counted value's length.
        SetDamageNumSprite(value);
    }

    public void SetPosition(Vector3 pos)
    {
        // Only x and y are taken; z is set to zero.
        gameObject.transform.SetLocalPosition(pos.x, pos.y, 0);
    }

    private Vector3 AddPos(Vector3 pos1, Vector3 pos2)
    {
        // Adds the two vectors component by component.
        return new Vector3(pos1.x + pos2.x, pos1.y + pos2.y, pos1.z + pos2.z);
    }
}
