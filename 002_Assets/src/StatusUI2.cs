/*
 * Drives the status panel that follows one monster in battle: element icon, level, rank sprite, HP
 * bar with a trailing damage bar, action bar, targeting mark, activation signs and a rotating icon
 * for active skill effects. Initialize must run before Update or ChangeSkillIcon, because it sets
 * owner, battleController and the skill-effect references those methods read. Each frame, Update
 * copies the monster's local x and y, pushes valueGaugeFill into the damage bar and, every two
 * seconds, cycles the skill icon. DamageAnimation snaps the HP bar to the new value while iTween
 * feeds SetValueGaugeFill, so the damage bar lags behind.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StatusUI2 : MonoBehaviour
{
    [SerializeField]
    private Color playerColor;
    
    [SerializeField]
    private Color nonPlayerColor;
    
    [SerializeField]
    private GameObject[] elementIconArray;
    
    [SerializeField]
    private GameObject activateSign;
    
    [SerializeField]
    private UISprite hpBar;
    
    [SerializeField]
    private UISprite damageBar;
    
    [SerializeField]
    private UISprite actionBar;
    
    [SerializeField]
    private UILabel levelLabel;
    
    [SerializeField]
    private UISprite rankSprite;
    
    [SerializeField]
    private DialogController dlgController;
    
    [SerializeField]
    private UIButton button;
    
    [SerializeField]
    private GameObject targettingMark;
    
    [SerializeField]
    private TweenScale targettingScaleTween;
    
    [SerializeField]
    private TweenScale targettingShineScaleTween;
    
    [SerializeField]
    private GameObject skillEffectObj1;
    
    [SerializeField]
    private UITexture skillEffectIcon1;
    
    [SerializeField]
    private UILabel skillTurnLabel1;
    
    [SerializeField]
    private GameObject waitIconObj;
    
    [SerializeField]
    private GameObject activateEffectObj;
    
    public GameObject skillActivateSign;
    
    public GameObject activateSignOnSkillActive;

    private BattleController battleController;
    
    private MonsterController mController;
    
    private Monster.ELEMENT element;
    
    private Transform monsterTransform;
    
    private Transform selfTransform;

    /// <summary>
    /// Fill target for damageBar, written by the iTween onupdate callback and copied to the bar in
    /// Update. Initialize and HpReflesh reset it to 1.
    /// </summary>
    private float valueGaugeFill = 1f;

    /// <summary>
    /// Built once in Awake. DamageAnimation overwrites only "from" and "to" before each ValueTo, so
    /// the delay, time, easing and callback name are shared by every damage animation.
    /// </summary>
    private Hashtable tweenTableForDamage;
    
    /// <summary>
    /// Filled on first use by FadeOut or FadeIn. The true argument includes inactive children, so
    /// sprites that are hidden at that moment still fade.
    /// </summary>
    private UISprite[] allSprite;
    
    private Monster owner;
    
    /// <summary>
    /// These point at the first skill-effect slot once Initialize runs and are null before then.
    /// Update, ChangeSkillIcon and ActivateSkillTurnObj all go through them.
    /// </summary>
    private GameObject skillEffectObjForUse;
    
    private UITexture skillEffectIconForUse;
    
    private UILabel skillTurnLabelForUse;
    
    /// <summary>
    /// Seconds left before the next skill icon change. Update counts it down and resets it to 2.
    /// </summary>
    private float timer = 2f;
    
    /// <summary>
    /// Position in skillParamTypeArray where the next icon search starts. It is kept between calls,
    /// so the icons rotate instead of always restarting at the first type.
    /// </summary>
    private int skillParamTypeIndex;
    
    /// <summary>
    /// Order in which active skill parameter types are shown. ChangeSkillIcon walks it cyclically
    /// and shows the first type found in the owner's ActiveSkillDic.
    /// </summary>
    private readonly SkillManager.SKILL_PARAM_TYPE[] skillParamTypeArray = new SkillManager.SKILL_PARAM_TYPE[21]
    {
        SkillManager.SKILL_PARAM_TYPE.ATK_DEF_DOWN,
        SkillManager.SKILL_PARAM_TYPE.ATK_DEF_UP,
        SkillManager.SKILL_PARAM_TYPE.ATK_DOWN,
        SkillManager.SKILL_PARAM_TYPE.ATK_UP,
        SkillManager.SKILL_PARAM_TYPE.AVD_DOWN,
        SkillManager.SKILL_PARAM_TYPE.AVD_UP,
        SkillManager.SKILL_PARAM_TYPE.COMBO_RATE_DOWN,
        SkillManager.SKILL_PARAM_TYPE.COMBO_RATE_UP,
        SkillManager.SKILL_PARAM_TYPE.CRT_DOWN,
        SkillManager.SKILL_PARAM_TYPE.CRT_UP,
        SkillManager.SKILL_PARAM_TYPE.DEF_DOWN,
        SkillManager.SKILL_PARAM_TYPE.DEF_UP,
        SkillManager.SKILL_PARAM_TYPE.GWAVE_DOWN,
        SkillManager.SKILL_PARAM_TYPE.GWAVE_UP,
        SkillManager.SKILL_PARAM_TYPE.HEALTH_DOWN,
        SkillManager.SKILL_PARAM_TYPE.HEALTH_UP,
        SkillManager.SKILL_PARAM_TYPE.SKILL_STAMBY_TURN_DOWN,
        SkillManager.SKILL_PARAM_TYPE.SKILL_STAMBY_TURN_UP,
        SkillManager.SKILL_PARAM_TYPE.SPD_DOWN,
        SkillManager.SKILL_PARAM_TYPE.SPD_UP,
        SkillManager.SKILL_PARAM_TYPE.CONST_DAMAGE
    };
    
    /// <summary>
    /// The skill whose icon is on screen, kept so UpdateSkillTurnDisp can refresh its turn count
    /// without searching again.
    /// </summary>
    private Skill currentDispSkill;
    
    public void Awake()
    {
        // Ontouch later uses this controller to set the enemy target.
        this.mController = GameObject.Find("Controller").GetComponent<MonsterController>();
        
        if(selfTransform == null)
        {
            this.selfTransform = this.gameObject.transform;
        }

        // After a 0.5 s delay, the value animates linearly over 0.5 s. iTween reports each step by
        // calling the method named in "onupdate" on this GameObject.
        tweenTableForDamage = iTween.Hash(new object[]
        {
            "delay", 0.5f,
            "from", 1,
            "to", 1,
            "time",0.5f,
            "easeType", iTween.EaseType.linear,
            "onupdate", "SetValueGaugeFill",
        });
    }

    public void Start()
    {
    }
    
    /// <summary>
    /// Fades the level label and every child sprite except those named "1", "3", "4" and
    /// "ActiveGlow" to alpha 0 over 0.5 s. Because ignoreTimeScale is false, the fade follows the
    /// game's time scale. When the label's tween finishes, Deactivate hides the whole panel.
    /// </summary>
    public void FadeOut() {
        if (this.allSprite == null) {
            this.allSprite = this.gameObject.GetComponentsInChildren<UISprite>(true);
        }

        foreach (var s in this.allSprite.Where(s =>
            s.name != "1" && s.name != "3" && s.name != "4" && s.name != "ActiveGlow")) {
            var tween = TweenAlpha.Begin(s.gameObject, 0.5f, 0f);
            tween.ignoreTimeScale = false;
        }
        var levelTween = TweenAlpha.Begin(levelLabel.gameObject, 0.5f, 0f);
        levelTween.ignoreTimeScale = false;
        
        EventDelegate.Set(levelTween.onFinished, Deactivate);
    }

    /// <summary>
    /// Activates the panel first so the tweens can run, then fades the same set of sprites and the
    /// label back to alpha 1.
    /// </summary>
    public void FadeIn() {
        if (this.allSprite == null) {
            this.allSprite = this.gameObject.GetComponentsInChildren<UISprite>(true);
        }

        this.gameObject.SetActive(true);

        foreach (var s in this.allSprite.Where(s =>
            s.name != "1" && s.name != "3" && s.name != "4" && s.name != "ActiveGlow")) {
            var tween = TweenAlpha.Begin(s.gameObject, 0.5f, 1f);
            tween.ignoreTimeScale = false;
        }

        var levelTween = TweenAlpha.Begin(levelLabel.gameObject, 0.5f, 1f);
        levelTween.ignoreTimeScale = false;

        // Takes away the Deactivate handler added by FadeOut, so the panel is not hidden again
        // when this fade-in finishes.
        EventDelegate.Remove(levelTween.onFinished, Deactivate);

    }

    private void Deactivate() {
        this.gameObject.SetActive(false);
    }
    
    public void Update()
    {
        // Only x and y follow the monster. The panel keeps its own z.
        if (this.monsterTransform != null && this.selfTransform != null) {
            this.selfTransform.SetLocalPositionX(this.monsterTransform.localPosition.x);
            this.selfTransform.SetLocalPositionY(this.monsterTransform.localPosition.y);
        }


        this.damageBar.fillAmount = this.valueGaugeFill;
        
        // With no active skills, the slot is hidden and the countdown pauses at its current value.
        if (this.owner.ActiveSkillDic.Count == 0)
        {
            this.skillEffectObjForUse.SetActive(false);
            return;
        }
        
        this.timer -= Time.deltaTime;
        if (this.timer <= 0f)
        {
            this.ChangeSkillIcon();
            this.timer = 2f;
        }
    }
    
    /// <summary>
    /// Starting at skillParamTypeIndex, checks each type against ActiveSkillDic. On the first match
    /// it sets the icon's uvRect from UvMap and shows the remaining turn count, then advances the
    /// index past the match. Example: ATK_UP (3) and SPD_UP (19) are active and the index is 0. The
    /// first call shows ATK_UP and leaves the index at 4. The next shows SPD_UP and leaves 20. The
    /// third wraps to 0 and shows ATK_UP again.
    /// </summary>
    private void ChangeSkillIcon()
    {
        // Without the atlas there is no texture or UvMap to show, so the icon is left as it is.
        if (this.battleController == null || this.battleController.Atlas == null)
        {
            return;
        }
        
        this.skillEffectIconForUse.mainTexture = this.battleController.Atlas;
        
        bool flag = false;
        while (!flag)
        {
            if (this.skillParamTypeIndex >= this.skillParamTypeArray.Length)
            {
                this.skillParamTypeIndex = 0;
            }
            
            var skillParamType = this.skillParamTypeArray[this.skillParamTypeIndex];

            // Checked on every pass, so an emptied dictionary ends the search.
            if (owner.ActiveSkillDic == null || owner.ActiveSkillDic.Count == 0)
            {
                return;
            }
            
            foreach(KeyValuePair<SkillManager.SKILL_PARAM_TYPE, Skill> act in owner.ActiveSkillDic)
            {
                if (act.Key != skillParamType)
                {
                    continue;
                }

                this.currentDispSkill = act.Value;
                
                this.skillEffectIconForUse.uvRect = this.battleController.UvMap[act.Value.IconName];
                this.skillTurnLabelForUse.text = act.Value.EffectiveTurnConter.ToString();
                flag = true;
                break;
            }
            this.skillParamTypeIndex++;
        }
    }
    
    /// <summary>
    /// Refreshes only the label for the skill already shown. The icon and rotation position are
    /// left alone.
    /// </summary>
    public void UpdateSkillTurnDisp () {
        if (this.currentDispSkill == null) {
            return;
        }

        this.skillTurnLabelForUse.text = this.currentDispSkill.EffectiveTurnConter.ToString();
    }
    
    /// <summary>
    /// Setting this makes Update start following the transform, and gives Ontouch the Monster
    /// component to act on.
    /// </summary>
    public Transform MonsterTransForm
    {
        set
        {
            this.monsterTransform = value;
        }
    }
    
    /// <summary>
    /// Initialize registers this as the button's click handler. Taps on dead monsters are ignored.
    /// Tapping an enemy makes it the MonsterController's target. Tapping a player monster outside
    /// auto mode shows the wait icon and queues an action that hides the icon and opens that
    /// monster's skill list.
    /// </summary>
    public void Ontouch()
    {
        Monster tmpMonster = this.monsterTransform.GetComponent<Monster>();
        
        if (!tmpMonster.IsAlive())
        {
            return;
        }
        
        if (tmpMonster is NonPlayerMonster)
        {
            this.mController.SetTargettingMonster(tmpMonster);
        }
        else
        {
            if(Grader2AttackBtn.IsAutoMode)
            {
                return;
            }

            UserActionController.instance.ChangeIconActive(waitIconObj);
            
            UserActionController.instance.SetAction(() => {
                waitIconObj.SetActive(false);
                ((PlayerMonster)tmpMonster).OpenSkillListDialog();});
        }
    }

    public void HideWaitIcon()
    {
        waitIconObj.SetActive(false);
    }

    public GameObject WaitIconObj
    {
        get
        {
            return this.waitIconObj;
        }
    }
    
    public GameObject ActivateSign
    {
        get
        {
            return this.activateSign;
        }
    }
    
    /// <summary>
    /// In both branches the targeting mark is hidden and the activation effect sprites are tinted
    /// with the side's color at alpha 0, so they stay invisible until their tweens raise them. The
    /// element icon shown is at index element minus 1; for example, element 2 shows
    /// elementIconArray[1]. Values larger than the array length fall back to slot 0.
    /// </summary>
    public void Initialize(Monster.ELEMENT el, int level, int rank, bool isPlayer, BattleController bCtlr, Monster owner)
    {
        this.owner = owner;
        this.battleController = bCtlr;
        
        if (isPlayer == true)
        {
            targettingMark.SetActive(false);
            
            foreach(var sp in this.activateEffectObj.GetComponentsInChildren<UISprite>(true))
            {
                sp.color = playerColor;
                sp.alpha = 0f;
            }
        }
        else
        {
            targettingMark.SetActive(false);

            foreach(var sp in this.activateEffectObj.GetComponentsInChildren<UISprite>(true))
            {
                sp.color = nonPlayerColor;
                sp.alpha = 0f;
            }
        }

        element = el;

        foreach(GameObject gameObject in elementIconArray)
        {
            gameObject.SetActive(false);
        }

        var index = (int) element;

        elementIconArray[index <= elementIconArray.Length ? index - 1 : 0].SetActive(true);
        levelLabel.text = string.Empty + level;

        hpBar.fillAmount = 1f;
        damageBar.fillAmount = 1f;
        valueGaugeFill = 1f;

        // EventDelegate.Set replaces existing click delegates, so calling Initialize again does
        // not stack Ontouch handlers.
        EventDelegate.Set(this.button.onClick, this.Ontouch);

        // Builds the sprite name from rank; for example, rank 3 gives "gauge_rare3". A sprite with
        // that name must exist in the panel's atlas.
        string spriteName = "gauge_rare" + rank;
        this.rankSprite.spriteName = spriteName;

        skillEffectObjForUse = skillEffectObj1;
        skillEffectIconForUse = skillEffectIcon1;
        skillTurnLabelForUse = skillTurnLabel1;
    }

    /// <summary>
    /// On show, both scale tweens restart from the beginning, so the mark animates every time it is
    /// shown, not only the first time.
    /// </summary>
    public void ActivateTargetMark(bool b)
    {
        if(targettingMark == null)
        {
            return;
        }

        targettingMark.SetActive(b);
        
        if(b == false)
        {
            return;
        }

        targettingScaleTween.ResetToBeginning();
        targettingScaleTween.enabled = true;
        targettingScaleTween.PlayForward();

        targettingShineScaleTween.ResetToBeginning();
        targettingShineScaleTween.enabled = true;
        targettingShineScaleTween.PlayForward();
    }

    /// <summary>
    /// Picks an icon right away instead of waiting up to two seconds for Update's timer.
    /// </summary>
    public void ActivateSkillTurnObj()
    {
        this.skillEffectObjForUse.SetActive(true);
        this.ChangeSkillIcon();
    }

    public void HpReflesh()
    {
        hpBar.fillAmount = 1f;
        damageBar.fillAmount = 1f;
        valueGaugeFill = 1f;
    }

    /// <summary>
    /// Example: the damage bar is at 0.8 and to is 0.5. The HP bar jumps to 0.5 at once; after 0.5
    /// s the gauge slides from 0.8 to 0.5 over 0.5 s. Reading from the damage bar's current fill
    /// lets an interrupted slide continue from where it stopped.
    /// </summary>
    public void DamageAnimation(float to)
    {
        iTween.Stop(gameObject); //これ忘れるとスキル発動するたびエラーが起こります

        float from = damageBar.fillAmount;
        hpBar.fillAmount = to;

        this.tweenTableForDamage["from"] = from;
        this.tweenTableForDamage["to"] = to;
        iTween.ValueTo(gameObject, this.tweenTableForDamage);
    }

    public void SetActionBarValue(float to)
    {
        actionBar.fillAmount = to;
    }

    /// <summary>
    /// For a player monster outside auto mode, b true shows activateSign if skillActivateSign is
    /// hidden, or activateSignOnSkillActive if it is showing, and plays a sound either way. The
    /// method returns early if the second sign is already up, which also skips the effect update
    /// below. In every other case both signs are hidden. For any owner, the activation effect then
    /// follows b, and on show every tweener under it and under both signs restarts.
    /// </summary>
    public void SetMonsterActivateSign(bool b)
    {
        if (owner is PlayerMonster)
        {
            if (b && !skillActivateSign.activeSelf && !Grader2AttackBtn.IsAutoMode)
            {
                SoundManager.Instance.PlaySE("30026", null);
                activateSign.SetActive(true);
                this.activateSignOnSkillActive.SetActive(false);
            }
            else if (b && this.skillActivateSign.activeSelf && !Grader2AttackBtn.IsAutoMode)
            {
                if (this.activateSignOnSkillActive.activeSelf)
                {
                    return;
                }
                SoundManager.Instance.PlaySE("30026", null);
                activateSign.SetActive(false);
                this.activateSignOnSkillActive.SetActive(true);
            }
            else
            {
                this.activateSignOnSkillActive.SetActive(false);
                activateSign.SetActive(false);
            }
        }
        
        activateEffectObj.SetActive(b);

        if (!b)
        {
            return;
        }
        
        foreach (UITweener tweener in this.activateEffectObj.GetComponentsInChildren<UITweener>(true))
        {
            tweener.ResetToBeginning();
            tweener.enabled = true;
            tweener.PlayForward();
        }

        foreach (UITweener tweener in this.activateSign.GetComponentsInChildren<UITweener>(true))
        {
            tweener.ResetToBeginning();
            tweener.enabled = true;
            tweener.PlayForward();
        }
        
        
        foreach (UITweener tweener in this.activateSignOnSkillActive.GetComponentsInChildren<UITweener>(true))
        {
            tweener.ResetToBeginning();
            tweener.enabled = true;
            tweener.PlayForward();
        }
    }
    
    /// <summary>
    /// Shows or hides the skill sign and restarts its tweens on show. Its active state decides
    /// which sign SetMonsterActivateSign shows.
    /// </summary>
    public void SetSkillActivateSighEnable(bool b)
    {
        this.skillActivateSign.SetActive(b);

        if (!b)
        {
            return;
        }
        
        foreach (UITweener tweener in this.skillActivateSign.GetComponentsInChildren<UITweener>(true))
        {
            tweener.ResetToBeginning();
            tweener.enabled = true;
            tweener.PlayForward();
        }
    }

    public void HideActivateEffwect()
    {
        activateEffectObj.SetActive(false);
    }

    /// <summary>
    /// The "onupdate" entry in tweenTableForDamage names this method, so its name and float
    /// parameter must keep matching that entry.
    /// </summary>
    public void SetValueGaugeFill(float value)
    {
        this.valueGaugeFill = value;
    }

    /// <summary>
    /// Halts the iTween-driven damage gauge; valueGaugeFill keeps its last value.
    /// </summary>
    public void StopTween()
    {
        iTween.Stop(gameObject);
    }

    /// <summary>
    /// Checks only activateSign, not activateSignOnSkillActive.
    /// </summary>
    public bool IsAlreadyAcitive()
    {
        return this.activateSign.activeSelf;
    }
}
