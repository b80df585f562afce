/*
 * Holds one battle monster's stats and turns them into attack, defence and damage numbers. It also
 * drives the monster's SpriteStudio animations, shadow tweens and status UI. Stats come from the
 * Inspector or CopyParam. Initialize then derives the per-turn gauge increment from speed and
 * skill command rates, fills the gauge and clears the skill and cost dictionaries created in
 * Awake. Skills enter through AddActiveSkill and AddActiveCost, which fire any immediate effect,
 * and the bonus and cost helpers read those dictionaries whenever attack, defence, speed,
 * critical, avoid or standby values are computed. Damage lowers health, clamps it at zero and
 * hands off to DoDamageAnimation, which chains the knockout that asks the MonsterController to
 * swap.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using System;
using System.Collections.Generic;

public abstract class Monster : MonoBehaviour
{

    /// <summary>
    /// Copied by CopyParam and passed to the status UI in Initialize.
    /// </summary>
    [SerializeField]
    private int rank = 1;
    /// <summary>
    /// Caps the damage of a normal attack in DamageOnNormalAttack. Skill and cost damage are not
    /// capped by it.
    /// </summary>
    public const int DAMAGE_LIMIT = 999999;

    /// <summary>
    /// IsActive is true once activateTimer reaches this value, and the action bar shows
    /// activateTimer * 0.5, capped at 1, so a full bar means exactly this value.
    /// </summary>
    public const float VALUE_ACTIVATE = 2; //アクティブになる貯まり
    
    /// <summary>
    /// Grows by the per-turn increment in AddActivateTimer and by 0.1 on every damage path. It can
    /// also be overwritten with SetActivateTimer.
    /// </summary>
    [SerializeField]
    private float activateTimer; //蓄積値

    [SerializeField]
    private int currentHealthParam; //体力 
    /// <summary>
    /// Integer percent from 0 to 100, refreshed only by CalcCurrentHealthPercent. Writing
    /// CurrentHealthParam directly leaves it stale until that method runs.
    /// </summary>
    private int currentHealthPercent = 100; //現在の体力(％表示) 
    [SerializeField]
    private int maxHealthParam; //最大体力
    [SerializeField]
    private int attackParam; //攻撃力
    [SerializeField]
    private int defenceParam; //防御力
    [SerializeField]
    private int speedParam;
    [SerializeField]
    private int avoidParam;  //回避率
    [SerializeField]
    private int criticalParam; //クリティカル率
    [SerializeField]
    private int numTurnForSkill;    //スキルが使えるまでのターン数
    [SerializeField]
    private string monsterName;

    [SerializeField]
    private ELEMENT element = ELEMENT.OTHER; //属性

    /// <summary>
    /// Set to speedParam / 60 in CalcActivateTimeAddOneTurn. It scales the command-rate part of the
    /// increment and is added once to the starting gauge in Initialize.
    /// </summary>
    private float baseTime;

    [SerializeField]
    public float[] commandRate;

    private float currentRate; //行動順の値

    /// <summary>
    /// Gauge amount added each turn before cost and skill modifiers, computed by
    /// CalcActivateTimeAddOneTurn.
    /// </summary>
    [SerializeField]
    private float activateTimeAddOneTurn;

    /// <summary>
    /// //スキルの待機ターンを数えるカウンター
    /// </summary>
    [SerializeField]
    private int turnCountrForSkill;
    /// <summary>
    /// The four rate tables are indexed by the integer value of a Grader2AttackBtn.GOOD_NESS. They
    /// have five slots each, so an index outside 0 to 4 throws.
    /// </summary>
    private float[] catchRatesForAttack = new float[] { 0.9f, 1.0f, 1.2f, 1.5f, 0 };
    private float[] releaseRatesForAttack = new float[] { 0, 1.0f, 1.5f, 2.0f, 0 };
    private float[] catchRatesForDefence = new float[] { 0, 0.01f, 0.03f, 0.05f, 0 };
    private float[] releaseRatesForDefence = new float[] { 0, 0.01f, 0.02f, 0.05f, 0 };
    private Monster counterTarget = null;

    /// <summary>
    /// Assigned through the DamageNum setter. Damage, recovery and Avoid all call it, so it must be
    /// set before any of them run.
    /// </summary>
    private DamageNumAnimation damageNum;
    protected StatusUI2 ui;
    private GameObject statusBar;
    private Vector3 orgPos;
    public GameObject SsObject { get; set; }
    private Script_SpriteStudio_PartsRoot sSRoot;
    /// <summary>
    /// Maps each ANIMATION_INDEX to the SpriteStudio animation index. An entry of -1 is treated by
    /// StartAnimation as an animation the sprite does not have.
    /// </summary>
    private int[] animationNumArray;

    protected KaijuMaster kaijuMaster;
    protected UserKaijuSkillLevel userKaijuSkillLevel;

    protected MonsterController monsterController;
    [SerializeField]
    private UISprite shadowSprite;
    private KaijuGwaveMaster gWaveMaster;
    private int gWaveRate;
    [SerializeField]
    private AutoPositionAdjuster skillStandbyAutoAdjuster;
    [SerializeField]
    private bool isOnFront = true;

    /// <summary>
    /// Set from outside before a hit lands. DamageOnNormalAttack reads it for the critical sound
    /// and number, then resets it to false.
    /// </summary>
    private bool damageIsCritical = false;
    
    [SerializeField]
    private GRAW_TYPE grawType = GRAW_TYPE.OTHER;

    protected int elemStatus;

    [SerializeField]
    private int level;

    #region アクティブなスキル/コストを管理する
    /// <summary>
    /// Cleared by CompleteAction when the return move started in MoveToOriginalPos finishes.
    /// </summary>
    private bool onAction;
    /// <summary>
    /// Created in Awake and cleared in Initialize. Because the dictionaries are keyed by type, at
    /// most one skill or cost per type is in effect at a time.
    /// </summary>
    protected Dictionary<SkillManager.SKILL_PARAM_TYPE, Skill> activeSkillDic;
    protected Dictionary<SkillManager.COST_TYPE, Skill> activeCostDic;
    #endregion

    /// <summary>
    /// スキル効果で変化する予定のパラメータ
    /// </summary>
    private int skillBonusAdd = 0;
    private float skillBonusMul = 0;

    /// <summary>
    /// Fixed four slots. Every loop over it skips null entries, so empty slots are allowed.
    /// </summary>
    protected Skill[] skillArray = new Skill[NUM_SKILL_MAX];

    #region 定数
    public enum ACTION_ID
    {
        ATTACK = 0,
        SKILL_1,
        SKILL_2,
        SKILL_3,
        SKILL_4,
        WAIT,
    }
    /// <summary>
    /// Values start at 1. OTHER is the default and is returned by both element lookups for any
    /// element they do not list.
    /// </summary>
    public enum ELEMENT
    {
        BERSERK = 1,
        CAREFULLY,
        CUNNING,
        WILD,
        NOBLE,
        OTHER,
    }
    /// <summary>
    /// The order must match the animNames array in SetUpAnimationNumberArray, because the enum
    /// value is used as an index into the names looked up there.
    /// </summary>
    public enum ANIMATION_INDEX
    {
        STAND = 0,
        ATTACK_1,
        ATTACK_2,
        ATTACK_3,
        DAMAGE,
        FADE_IN,
        FADE_OUT,
        KNOCK_OUT,
        SP_1,
        SP_2,
        SP_3,
        SP_4,
    }

    public enum GRAW_TYPE
    {
        EARLY,
        NORMAL,
        SLOW,
        OTHER,
    }
    private delegate void OnFinish();
    /// <summary>
    /// Added to the attack multiplier on a critical hit, so a critical adds half of the adjusted
    /// attack.
    /// </summary>
    protected const float CRITICAL_ATTACK_RATE = 0.5f;
    /// <summary>
    /// Per-combo share of the attack multiplier before combo skills adjust it. For example, 5
    /// combos with no skill add 5 * 0.02 = 0.1.
    /// </summary>
    private const float COMBO_ATTACK_RATE = 0.02f;
    private const int NUM_SKILL_MAX = 4;
    /// <summary>
    /// Stays -1 until it is set through the property or copied by CopyParam.
    /// </summary>
    private long characterId = -1;
    /// <summary>
    /// Set by Initialize and passed back to MonsterController.SwapOnKnockOut so the controller
    /// knows which slot was knocked out.
    /// </summary>
    protected int indexOnMonsterArray = -1;
    #endregion

    #region プロパティー
    public long CharacrterId
    {
        get { return characterId; }
        set { characterId = value; }
    }
    /// <summary>
    /// The setter does not recompute currentHealthPercent, so callers that change health this way
    /// must call CalcCurrentHealthPercent themselves.
    /// </summary>
    public int CurrentHealthParam
    {
        get { return currentHealthParam; }
        set { currentHealthParam = value; }
    }
    public int SpeedParam
    {
        get { return speedParam; }
        set { speedParam = value; }
    }
    public float CurrentRate
    {
        get { return currentRate; }
        set { currentRate = value; }
    }
    public int MaxHealthParam
    {
        get { return maxHealthParam; }
        set { maxHealthParam = value; }
    }
    public int CurrentHealthPercent
    {
        get { return currentHealthPercent; }
        set { currentHealthPercent = value; }
    }
    public int CriticalParam
    {
        get { return criticalParam; }
        set { criticalParam = value; }
    }
    public int AttackParam
    {
        get { return attackParam; }
        set { attackParam = value; }
    }
    public int DefenceParam
    {
        get { return defenceParam; }
        set { defenceParam = value; }
    }
    public int AvoidParam
    {
        get { return avoidParam; }
        set { avoidParam = value; }
    }
    public ELEMENT Element
    {
        get { return element; }
        set { element = value; }
    }
    public int NumTurnForSkill
    {
        get { return numTurnForSkill; }
        set { numTurnForSkill = value; }
    }
    public int TurnCountrForSkill
    {
        get { return turnCountrForSkill; }
        set { turnCountrForSkill = value; }
    }
    public Monster CounterTarget
    {
        get { return counterTarget; }
        set { counterTarget = value; }
    }
    public GameObject StatusBar
    {
        get { return statusBar; }
    }
    public Vector3 OrgPos
    {
        get { return orgPos; }
        set { orgPos = value; }
    }
    public bool DamageIsCritical
    {
        get { return damageIsCritical; }
        set { damageIsCritical = value; }
    }
    /// <summary>
    /// Write-only. It supplies the number animation used by the damage, recovery and Avoid paths.
    /// </summary>
    public DamageNumAnimation DamageNum
    {
        set { damageNum = value; }
    }

    public int Level
    {
        get { return level; }
        set { level = value; }
    }

    public bool OnAction
    {
        get { return onAction; }
        set { onAction = value; }
    }
    public int Rank
    {
        get { return rank; }
        set { rank = value; }
    }
    public int SkillBonusAdd
    {
        get { return skillBonusAdd; }
        set { skillBonusAdd = value; }
    }
    public float SkillBonusMul
    {
        get { return skillBonusMul; }
        set { skillBonusMul = value; }
    }
    public GRAW_TYPE GrawType
    {
        get { return grawType; }
        set { grawType = value; }
    }
    public KaijuMaster KaijuMaster
    {
        get { return kaijuMaster; }
        set { kaijuMaster = value; }
    }
    public string MonsterName
    {
        get { return monsterName; }
        set { monsterName = value; }
    }
    public Skill[] SkillArray
    {
        get { return skillArray; }
    }
    /// <summary>
    /// Incremented by both Attack overloads, whether or not the attack deals damage.
    /// </summary>
    public int NumAttackCount { get; private set; }
    public int GWaveRate
    {
        get { return gWaveRate; }
    }
    public int IndexOnMonsterArray
    {
        get { return indexOnMonsterArray; }
    }
    public bool IsOnFront
    {
        get { return isOnFront; }
        set { isOnFront = value; }
    }
    public UISprite ShadowSprite
    {
        get { return shadowSprite; }
    }
    public KaijuGwaveMaster GWaveMaster
    {
        get { return gWaveMaster; }
    }
    /// <summary>
    /// Returns the live array, and CheckCatchBonusRate writes into it in place. Any monster that
    /// received the same array through CopyParam sees those changes too.
    /// </summary>
    public float[] CatchRatesForAttack
    {
        get { return catchRatesForAttack; }
        set { catchRatesForAttack = value; }
    }
    public float[] ReleaseRatesForAttack
    {
        get { return releaseRatesForAttack; }
        set { releaseRatesForAttack = value; }
    }

    public StatusUI2 Ui
    {
        get { return ui; }
    }
    public Dictionary<SkillManager.SKILL_PARAM_TYPE, Skill> ActiveSkillDic
    {
        get { return activeSkillDic; }
    }
    public Dictionary<SkillManager.COST_TYPE, Skill> ActiveCostDic
    {
        get { return activeCostDic; }
    }

    public CharacterMaster characterMaster { get; set; }
    #endregion

    /// <summary>
    /// Creates the active skill and cost dictionaries. Initialize calls Clear on them and
    /// AddActiveSkill uses them without a null check, so Awake must have run first.
    /// </summary>
    public void Awake()
    {
        activeSkillDic = new Dictionary<SkillManager.SKILL_PARAM_TYPE, Skill>();
        activeCostDic = new Dictionary<SkillManager.COST_TYPE, Skill>();
        NumAttackCount = 0;
    }
    public virtual void Start() { }
    public virtual void Update() { }
    /// <summary>
    /// Must be called before Initialize, Reflesh or AddActivateTimer, since all of them use
    /// statusBar or ui without null checks.
    /// </summary>
    public void SetUpStatusBar(GameObject bar)
    {
        statusBar = bar;
        ui = statusBar.GetComponent<StatusUI2>();
    }

    /// <summary>
    /// Registers a skill under its target parameter type and applies its immediate effect through
    /// SkillActionOnInvoke. A skill whose EffectiveTurnConter is 0 still fires its effect once but
    /// is not kept, unless it fills a slot whose stored value is null.
    /// </summary>
    public void AddActiveSkill(Skill s)
    {
        var skillParam = s.GetTargetParamType();

        if (activeSkillDic.ContainsKey(skillParam))
        {
            if (activeSkillDic[skillParam] != null)
            {
                // A multiplicative skill replaces an additive one of the same type regardless of
                // the size of either effect value.
                if (!activeSkillDic[skillParam].IsMultiple() && s.IsMultiple())
                {
                    if (s.EffectiveTurnConter != 0)
                    {
                        activeSkillDic[skillParam] = s;
                    }
                    SkillActionOnInvoke(skillParam, s);
                    return;
                }
                // A strictly larger stored value keeps the old skill, and the new one's effect is
                // not applied at all. On a tie the new skill wins. For example, a stored additive
                // ATK_UP of 10 ignores a new 5 and is replaced by a new 10.
                if (activeSkillDic[skillParam].GetEffectParam() > s.GetEffectParam())
                {
                    return;
                }
                else
                {
                    if (s.EffectiveTurnConter != 0)
                    {
                        activeSkillDic[skillParam] = s;
                    }
                    SkillActionOnInvoke(skillParam, s);
                    return;
                }
            }
            else
            {
                // A key present with a null value is filled even when the new skill has no
                // remaining turns.
                activeSkillDic[skillParam] = s;
                SkillActionOnInvoke(skillParam, s);
                return;
            }
        }
        else
        {
            if (s.EffectiveTurnConter != 0)
            {
                activeSkillDic[skillParam] = s;
            }
            SkillActionOnInvoke(skillParam, s);
            return;
        }
    }
    /// <summary>
    /// Uses the same priority rules as AddActiveSkill, but stores every accepted cost regardless of
    /// its turn counter. Each accepted cost also triggers CostActionOnInvoke, which ticks down
    /// every active cost, including the one just added.
    /// </summary>
    public void AddActiveCost(Skill s)
    {
        var cost = s.GetCostType();
        if (activeCostDic == null)
            return;
        if (activeCostDic.ContainsKey(cost))
        {
            if (activeCostDic[cost] != null)
            {
                if (!activeCostDic[cost].IsMultiple() && s.IsMultiple())
                {
                    activeCostDic[cost] = s;
                    CostActionOnInvoke(cost);
                    return;
                }
                if (activeCostDic[cost].GetEffectParam() > s.GetEffectParam())
                {
                    return;
                }
                else
                {
                    activeCostDic[cost] = s;
                    CostActionOnInvoke(cost);
                    return;
                }
            }
            else
            {
                activeCostDic[cost] = s;
                CostActionOnInvoke(cost);
                return;
            }
        }
        else
        {
            activeCostDic[cost] = s;
            CostActionOnInvoke(cost);
            return;
        }
    }

    /// <summary>
    /// Applies the one-time part of a skill as it is added. Parameter types not listed here have no
    /// immediate effect and only change results later through the bonus helpers. Both standby cases
    /// run the same method, which adds the skill's EffectParam to every counter.
    /// </summary>
    protected virtual void SkillActionOnInvoke(SkillManager.SKILL_PARAM_TYPE paramType, Skill skill)
    {
        switch (paramType)
        {
            case SkillManager.SKILL_PARAM_TYPE.HEALTH_UP:
                RecoverHelthOnSkill(skill);
                break;
            case SkillManager.SKILL_PARAM_TYPE.HEALTH_DOWN:
                DamageOnSkill(skill);
                break;
            case SkillManager.SKILL_PARAM_TYPE.SKILL_STAMBY_TURN_UP:
            case SkillManager.SKILL_PARAM_TYPE.SKILL_STAMBY_TURN_DOWN:
                ChangeSkillStandbyTurnOnSkillInvoke(skill);
                break;
            case SkillManager.SKILL_PARAM_TYPE.CONST_DAMAGE:
                DamageConstOnSkill(skill);
                break;
        }
    }
    /// <summary>
    /// HEALTH_DOWN costs deal their damage first, and then all active cost counters are
    /// decremented.
    /// </summary>
    private void CostActionOnInvoke(SkillManager.COST_TYPE costType)
    {
        if (costType == SkillManager.COST_TYPE.HEALTH_DOWN)
        {
            DamageOnCost();
        }
        DecTurnAtActiveCost();
    }
    /// <summary>
    /// Drops every skill whose CheckSkillEnable returns false. Keys are collected first because
    /// removing entries while enumerating Keys would throw.
    /// </summary>
    public void RemoveDeactiveSkill()
    {
        if (activeSkillDic == null || activeSkillDic.Count <= 0)
        {
            return;
        }
        var keyList = new List<SkillManager.SKILL_PARAM_TYPE>();
        foreach (var key in activeSkillDic.Keys)
        {
            if (!activeSkillDic[key].CheckSkillEnable())
            {
                keyList.Add(key);
            }
        }
        foreach (var key in keyList)
        {
            activeSkillDic.Remove(key);
        }
    }

    /// <summary>
    /// Removes each cost whose DecCostTurnCounter returns false, after decrementing all of them.
    /// </summary>
    public void DecTurnAtActiveCost()
    {
        if (activeCostDic == null || activeCostDic.Count <= 0)
        {
            return;
        }
        var keyList = new List<SkillManager.COST_TYPE>();
        foreach (var key in activeCostDic.Keys)
        {
            if (!activeCostDic[key].DecCostTurnCounter())
            {
                keyList.Add(key);
            }
        }
        foreach (var key in keyList)
        {
            activeCostDic.Remove(key);
        }
    }
    /// <summary>
    /// Decrements the standby counter of every equipped skill by calling DecStandByTurnCounter on
    /// each.
    /// </summary>
    public void DecSkillStandbyTurn()
    {
        if (skillArray == null || skillArray.Length <= 0)
        {
            return;
        }

        foreach (var s in skillArray)
        {
            if (s == null)
            {
                continue;
            }
            s.DecStandByTurnCounter();
        }
    }


    /// <summary>
    /// Copies stats and tables only; skills, active dictionaries, UI and animation lookups are left
    /// as they are. The two rate arrays are copied by reference, so both monsters share them
    /// afterwards. SsObject is replaced only when the source has one.
    /// </summary>
    public void CopyParam(Monster m)
    {
        monsterName = m.monsterName;
        speedParam = m.speedParam;
        currentHealthParam = m.currentHealthParam;
        maxHealthParam = m.maxHealthParam;
        CalcCurrentHealthPercent();
        currentRate = m.currentRate;
        attackParam = m.attackParam;
        defenceParam = m.defenceParam;
        criticalParam = m.criticalParam;
        avoidParam = m.avoidParam;
        element = m.element;
        characterId = m.characterId;
        level = m.level;
        rank = m.rank;
        grawType = m.grawType;
        gWaveRate = m.gWaveRate;
        catchRatesForAttack = m.catchRatesForAttack;
        releaseRatesForAttack = m.releaseRatesForAttack;
        SkillBonusAdd = m.SkillBonusAdd;
        SkillBonusMul = m.SkillBonusMul;
        if (m.SsObject != null)
        {
            SsObject = m.SsObject;
        }
    }

    /// <summary>
    /// Reactivates the sprite object and, if this monster is in front, its objects with a fade-in,
    /// then sets health back to its maximum and refreshes the HP display.
    /// </summary>
    public void Reflesh()
    {
        if (SsObject != null)
        {
            SsObject.SetActive(true);
        }
        if (IsOnFront)
        {
            SetObjectsActiveSelf(true);
            FadeIn();
        }
        // Health is restored only after the objects are turned back on.
        currentHealthParam = maxHealthParam;
        CalcCurrentHealthPercent();
        ui.HpReflesh();
    }

    /// <summary>
    /// When the fade-in animation ends, the idle loop starts and then onFinish runs. The shadow
    /// fades to half alpha over 0.5 s, and because ignoreTimeScale is false the tween follows
    /// Time.timeScale. If no sprite root was found, StartAnimation returns early and onFinish is
    /// never called.
    /// </summary>
    public void FadeIn(Action onFinish = null)
    {
        SetObjectsActiveSelf(true);
        shadowSprite.gameObject.SetActive(true);
        StartAnimation(ANIMATION_INDEX.FADE_IN, 1, 0, 1, (go) =>
        {
            StartStandAnimation(go);
            if (onFinish != null)
            {
                onFinish();
            }
            return true;
        });
        var tween = TweenAlpha.Begin(shadowSprite.gameObject, 0.5f, 0.5f);
        tween.ignoreTimeScale = false;
        ui.FadeIn();
    }

    /// <summary>
    /// Fades the shadow to zero and deactivates this GameObject when the fade-out animation reports
    /// its end.
    /// </summary>
    public void FadeOut()
    {
        var tween = TweenAlpha.Begin(shadowSprite.gameObject, 0.5f, 0);
        tween.ignoreTimeScale = false;
        StartAnimation(ANIMATION_INDEX.FADE_OUT, 1, 0, 1, (go) =>
        {
            gameObject.SetActive(false);
            return true;
        });
        ui.FadeOut();
    }

    /// <summary>
    /// Plays the knockout effect, whose timing callback does nothing, starts the screen shake and
    /// fades the shadow out.
    /// </summary>
    public virtual void KnockOut()
    {
        var tween = TweenAlpha.Begin(shadowSprite.gameObject, 0.5f, 0);
        tween.ignoreTimeScale = false;

        EffectController.instance.StartEffects(characterMaster.KnockoutEffectMasterId, SsObject, (float timing) =>
        {
            return;
        }, null);

        KnockOutEathShake();

        // The callback below hides the objects when the knockout animation ends, and also asks
        // the controller to swap in a replacement.
        StartAnimation(ANIMATION_INDEX.KNOCK_OUT, 1, 0, 1, (sSObj) =>
        {
            SsObject.SetActive(false);
            gameObject.SetActive(false);
            monsterController.SwapOnKnockOut(this, indexOnMonsterArray);
            return true;
        });
        ui.FadeOut();
    }

    /// <summary>
    /// Reads the knockout effect's EffectTimming0 as hundredths of a second. A value of 150 gives
    /// 1.5, which is passed to the shaker and used as the Invoke delay for the shake sound. A
    /// missing entry or timing falls back to 1.
    /// </summary>
    private void KnockOutEathShake()
    {
        SceneManager.sceneManager.CacheMaster.GetEffectMasterDictionary((effect) =>
            {
                float rate = effect[characterMaster.KnockoutEffectMasterId] != null && effect[characterMaster.KnockoutEffectMasterId].EffectTimming0.HasValue ?
                    effect[characterMaster.KnockoutEffectMasterId].EffectTimming0.Value / 100f :
                    1;

                BattleShaker.instance.StartOnKnockOut(rate);
                Invoke("PlayEathShakeSE", rate);
            });
    }

    /// <summary>
    /// Called by name through Invoke in KnockOutEathShake, so renaming it breaks that call.
    /// </summary>
    private void PlayEathShakeSE()
    {
        SoundManager.Instance.PlaySE("30007", null);
    }


    /// <summary>
    /// Integer division truncates. For example, 333 of 1000 gives 33, and 1 of 1000 shows 0 while
    /// the monster is still alive. A zero maximum gives 0 instead of dividing by zero.
    /// </summary>
    public void CalcCurrentHealthPercent()
    {
        currentHealthPercent = (currentHealthParam != 0 && maxHealthParam != 0) ?
        (100 * currentHealthParam) / maxHealthParam : 0;
    }

    /// <summary>
    /// The SPD_DOWN cost is applied first, then SPD_UP and SPD_DOWN skill bonuses, and the result
    /// is added to the gauge. For example, an increment of 0.7 on a gauge of 1.6 gives 2.3, which
    /// fills the bar and makes IsActive true.
    /// </summary>
    public void AddActivateTimer()
    {
        float val;

        val = GetParamWithCost(activateTimeAddOneTurn, SkillManager.COST_TYPE.SPD_DOWN);
        val = GetParamWithBonus(val, SkillManager.SKILL_PARAM_TYPE.SPD_UP, SkillManager.SKILL_PARAM_TYPE.SPD_DOWN);

        activateTimer += val;

        float tmp = (activateTimer < VALUE_ACTIVATE) ? (activateTimer * 0.5f) : 1;

        ui.SetActionBarValue(tmp);
    }

    /// <summary>
    /// Unlike most UI calls here, this one tolerates a missing status UI.
    /// </summary>
    public void SetActiveSignEnable(bool b) 
    {
        if (ui == null)
            return;
        ui.SetMonsterActivateSign(b);
    }
    public bool IsActive()
    {
        return (activateTimer >= VALUE_ACTIVATE);
    }

    public bool IsAlive()
    {
        return (currentHealthParam > 0);
    }

    /// <summary>
    /// True once the turn counter has reached the required count. The counter itself is only raised
    /// by AddTurnCounterForSkill or the property.
    /// </summary>
    public bool CanUseSkill()
    {
        return (turnCountrForSkill >= numTurnForSkill);
    }

    public void AddTurnCounterForSkill()
    {
        turnCountrForSkill++;
    }

    #region コマンド選択
    /// <summary>
    /// The base class picks no target. Subclasses override this to choose one.
    /// </summary>
    public virtual Monster SelectTarget(List<Monster> monsters)
    {
        return null;
    }

    /// <summary>
    /// Counts the attack before computing its value, so a zero-damage attack still increments
    /// NumAttackCount.
    /// </summary>
    public int Attack(Grader2AttackBtn.GOOD_NESS catchGoodness, Grader2AttackBtn.GOOD_NESS[] releaseGoodness, int numCombo, bool isCritical, int elem)
    {
        NumAttackCount++;
        return CalcAttackValue(catchGoodness, releaseGoodness, numCombo, isCritical, elem);
    }

    #endregion
    #region アニメーション

    /// <summary>
    /// Builds the animation lookup lazily on first use. With no sprite root it returns without
    /// calling onFinish. Otherwise a missing animation or a failed play calls onFinish at once with
    /// this GameObject. Playback runs twice as fast when Grader2AttackBtn.timeRate is 0.5 or less,
    /// and an offset of 0 or less becomes -1 as the initial frame.
    /// </summary>
    public void StartAnimation(ANIMATION_INDEX animNumber, int playNum, int offset, float timeRate, Library_SpriteStudio.FunctionCallBackPlayEnd onFinish)
    {
        if (animationNumArray == null)
        {
            SetUpAnimationNumberArray();
        }

        if (sSRoot == null)
        {
            return;
        }

        bool r = false;
        if (animationNumArray != null && animationNumArray[(int)animNumber] != -1)
        {
            int o = (offset <= 0) ? -1 : offset;
            int rate = (Grader2AttackBtn.timeRate <= 0.5f) ? 2 : 1;
            r = sSRoot.AnimationPlay(
                animationNumArray[(int)animNumber],
                playNum, -1, timeRate * rate,
                Script_SpriteStudio_PartsRoot.PlayStyle.NORMAL, "", int.MinValue, "", int.MaxValue);
            sSRoot.FrameNoInitial = o;
        }

        if (r)
        {
            sSRoot.FunctionPlayEnd = onFinish;
        }
        else
        {
            onFinish(gameObject);
        }

    }


    /// <summary>
    /// Same as the enum overload, but looks up the animation by name on every call and skips the -1
    /// check, so the index goes straight to AnimationPlay.
    /// </summary>
    public void StartAnimation(string animName, int playNum, int offset, float timeRate, Library_SpriteStudio.FunctionCallBackPlayEnd onFinish)
    {
        if (animationNumArray == null)
        {
            SetUpAnimationNumberArray();
        }

        if (sSRoot == null)
        {
            return;
        }

        bool r = false;
        int o = (offset <= 0) ? -1 : offset;
        int rate = (Grader2AttackBtn.timeRate <= 0.5f) ? 2 : 1;
        int index = sSRoot.AnimationGetIndexNo(animName);

        r = sSRoot.AnimationPlay(
                index,
                playNum, -1, timeRate * rate,
                Script_SpriteStudio_PartsRoot.PlayStyle.NORMAL, "", int.MinValue, "", int.MaxValue);

        sSRoot.FrameNoInitial = o;

        if (r)
        {
            sSRoot.FunctionPlayEnd = onFinish;
        }
        else
        {
            onFinish(gameObject);
        }

    }

    /// <summary>
    /// The base version counts the attack and deals nothing. Subclasses override it.
    /// </summary>
    public virtual int Attack(bool isCritical, int elem)
    {
        NumAttackCount++;
        return 0;
    }
    /// <summary>
    /// Resets to the stand animation and tweens back to orgPos in local space over 0.5 * timeRate
    /// seconds. iTween then calls CompleteAction on this GameObject by name. It returns true in
    /// every case.
    /// </summary>
    public bool MoveToOriginalPos()
    {
        var target = orgPos;
        StartAnimation(ANIMATION_INDEX.STAND, 0, 0, 1, null);

        PlayMoveSe();

        iTween.MoveTo(gameObject, iTween.Hash("x", target.x, "y", target.y, "time", 0.5f * Grader2AttackBtn.timeRate, "islocal", true, "oncomplete", "CompleteAction", "oncompletetarget", gameObject));

        return true;
    }

    /// <summary>
    /// Chooses the movement sound effect id from characterMaster.MoveType: type 0 has its own id,
    /// and every other value shares one.
    /// </summary>
    public void PlayMoveSe()
    {
        int id = characterMaster.MoveType;
        switch (id)
        {
            case 0:
                SoundManager.Instance.PlaySE("30005", null);
                break;
            default:
                SoundManager.Instance.PlaySE("30006", null);
                break;

        }
    }

    #endregion

    /// <summary>
    /// Invoked by iTween through the "oncomplete" string in MoveToOriginalPos, so the name must
    /// stay in step with that hash.
    /// </summary>
    public void CompleteAction()
    {
        onAction = false;
    }
    private int CalcAttackValue(Grader2AttackBtn.GOOD_NESS catchGoodness, Grader2AttackBtn.GOOD_NESS[] releaseGoodness, int numCombo, bool isCritical, int elem)
    {
        bool goodOrGreat = false;
        // Returns 0 unless at least one release result is above MISS and DEFAULT. An empty array
        // therefore also gives 0.
        foreach (var g in from g in releaseGoodness where g != Grader2AttackBtn.GOOD_NESS.MISS && g != Grader2AttackBtn.GOOD_NESS.DEFAULT select g)
        {
            goodOrGreat = true;
        }
        if (!goodOrGreat)
        {
            return 0;
        }

        bool autoMode = Grader2AttackBtn.IsAutoMode;

        // In auto mode both timing tables are ignored. Otherwise release rates are summed over
        // every entry, including MISS ones.
        float cRate = autoMode ? 0 : catchRatesForAttack[(int)catchGoodness];
        float rRate = autoMode ? 0 : releaseGoodness.Sum(g => releaseRatesForAttack[(int)g]);

        float critical = isCritical ? CRITICAL_ATTACK_RATE : 0;
        float combo = numCombo * GetParamWithBonus(COMBO_ATTACK_RATE, SkillManager.SKILL_PARAM_TYPE.COMBO_RATE_UP, SkillManager.SKILL_PARAM_TYPE.COMBO_RATE_DOWN);
        // Each unit of elem adds 10% to the multiplier.
        float elemRate = elem * 0.1f;

        int attackBonusAdd = 0;
        float attackBonusMul = 0.0f;

        List<Skill> skillList = new List<Skill>();
        List<Skill> skillListDown = new List<Skill>();
        // ATK_UP and ATK_DEF_UP both raise attack, and ATK_DOWN and ATK_DEF_DOWN both lower it.
        // Multiplicative effect values are percentages.
        AddSkillToWorkList(skillList, GetSkillInActiveSkill(SkillManager.SKILL_PARAM_TYPE.ATK_UP));
        AddSkillToWorkList(skillList, GetSkillInActiveSkill(SkillManager.SKILL_PARAM_TYPE.ATK_DEF_UP));
        AddSkillToWorkList(skillListDown, GetSkillInActiveSkill(SkillManager.SKILL_PARAM_TYPE.ATK_DOWN));
        AddSkillToWorkList(skillListDown, GetSkillInActiveSkill(SkillManager.SKILL_PARAM_TYPE.ATK_DEF_DOWN));

        foreach (var s in skillList)
        {
            if (s)
            {
                if (s.IsMultiple())
                {
                    attackBonusMul += s.GetEffectParam() * 0.01f;
                }
                else
                {
                    attackBonusAdd += s.GetEffectParam();
                }
            }
        }
        foreach (var s in skillListDown)
        {
            if (s)
            {
                if (s.IsMultiple())
                {
                    attackBonusMul -= s.GetEffectParam() * 0.01f;
                }
                else
                {
                    attackBonusAdd -= s.GetEffectParam();
                }
            }
        }

        int atk = GetParamWithCost(attackParam, SkillManager.COST_TYPE.ATK_DOWN);
        int p = atk + attackBonusAdd;
        // Worked example with attack 100 and no skills or cost: catch 0.2, release 1.5, critical
        // 0.5, 3 combos (0.06) and elem 2 (0.2) give a multiplier of 3.46, about 346 after the int
        // cast.
        float a = p * (1f + cRate + rRate + critical + combo + elemRate + attackBonusMul);
        Debug.Log(string.Format("Skill: {0} AttackBonus   additive[{1}]  maltiple[{2}]", MonsterName, attackBonusAdd, attackBonusMul));
        return (int)a;
    }

    #region ディフェンス
    /// <summary>
    /// Skill-aware defence with random spread. The overload below uses only timing tables.
    /// </summary>
    public int Defend()
    {
        return CalcDefenceValue();
    }

    #endregion

    /// <summary>
    /// 指定されたタイプのアクティブスキルが見つかれば返す
    /// </summary>
    /// <param name="type">見つけたいスキルのタイプ</param>
    /// <returns>見つかればアクティブスキル</returns>
    protected Skill GetSkillInActiveSkill(SkillManager.SKILL_PARAM_TYPE type)
    {
        if (activeSkillDic == null || activeSkillDic.Count <= 0)
        {
            return null;
        }

        return activeSkillDic.ContainsKey(type) ? activeSkillDic[type] : null;
    }
    /// <summary>
    /// Returns the stored cost for the type, or null when the dictionary is empty or has no such
    /// key.
    /// </summary>
    protected Skill GetSkillInActiveCost(SkillManager.COST_TYPE type)
    {
        if (activeCostDic == null || activeCostDic.Count <= 0)
        {
            return null;
        }
        if (activeCostDic.ContainsKey(type))
        {
            return activeCostDic[type];
        }
        else
        {
            return null;
        }
    }

    protected void AddSkillToWorkList(List<Skill> list, Skill skill)
    {
        if(skill != null)
        {
            list.Add(skill);
        }
    }
    
    /// <summary>
    /// 防御値を計算し、整数値で返す
    /// </summary>
    /// <returns>防御値</returns>
    public int CalcDefenceValue()
    {
        float error = UnityEngine.Random.Range(0.9f, 1);
        int defenceBonusAdd = 0;
        float defenceBonusMul = 0;
        List<Skill> skillList = new List<Skill>();
        List<Skill> skillListDown = new List<Skill>();

        #region add to workSkill
        AddSkillToWorkList(skillList, GetSkillInActiveSkill(SkillManager.SKILL_PARAM_TYPE.DEF_UP));
        AddSkillToWorkList(skillList, GetSkillInActiveSkill(SkillManager.SKILL_PARAM_TYPE.ATK_DEF_UP));

        AddSkillToWorkList(skillListDown, GetSkillInActiveSkill(SkillManager.SKILL_PARAM_TYPE.DEF_DOWN));
        AddSkillToWorkList(skillListDown, GetSkillInActiveSkill(SkillManager.SKILL_PARAM_TYPE.ATK_DEF_DOWN));
        #endregion

        foreach (var s in skillList)
        {
            if (s)
            {
                if (s.IsMultiple())
                {
                    defenceBonusMul += s.GetEffectParam() * 0.01f;
                }
                else
                {
                    defenceBonusAdd += s.GetEffectParam();
                }
            }
        }

        foreach (var s in skillListDown)
        {
            if (s)
            {
                if (s.IsMultiple())
                {
                    defenceBonusMul -= s.GetEffectParam() * 0.01f;
                }
                else
                {
                    defenceBonusAdd -= s.GetEffectParam();
                }
            }
        }

        float defence = GetParamWithCost(defenceParam * 0.5f, SkillManager.COST_TYPE.DEF_DOWN);

        float d = (defence + defenceBonusAdd) * (1f + defenceBonusMul) * error;
        Debug.Log(string.Format("Skill: {0} DefenceBonus   additive[{1}]  maltiple[{2}]", MonsterName, defenceBonusAdd, defenceBonusMul));
        return (int)d;
    }

    public int Defend(Grader2AttackBtn.GOOD_NESS catchGoodness, Grader2AttackBtn.GOOD_NESS releaseGoodness)
    {
        return CalcDefenceValue(catchGoodness, releaseGoodness);
    }

    /// <summary>
    /// Uses no skills, no halving and no randomness. For example, defence 200 with table values
    /// 0.03 and 0.02 gives 200 + 200 * 0.05 = 210.
    /// </summary>
    public int CalcDefenceValue(Grader2AttackBtn.GOOD_NESS catchGoodness, Grader2AttackBtn.GOOD_NESS releaseGoodness)
    {
        float cRate = catchRatesForDefence[(int)catchGoodness];
        float rRate = releaseRatesForDefence[(int)releaseGoodness];
        float defense = defenceParam + (defenceParam * (cRate + rRate));
        return (int)defense;
    }

    /// <summary>
    /// STANDアニメーション開始
    /// </summary>
    /// <param name="o">コールバック用GameObject</param>
    /// <returns>if true 繰り返し</returns>
    public bool StartStandAnimation(GameObject o)
    {
        // A random start frame from 0 to 29 keeps idle loops of several monsters out of step. The
        // method returns true so it can serve as an animation end callback.
        int offset = UnityEngine.Random.Range(0, 30);
        StartAnimation(ANIMATION_INDEX.STAND, 0, offset, 1, null);
        return true;
    }

    /// <summary>
    /// KOアニメーション開始
    /// </summary>
    /// <param name="o">コールバック用</param>
    private bool StartKoAnimation(GameObject o)
    {
        KnockOut();
        return true;
    }
    /// <summary>
    /// 画面から消す
    /// </summary>
    private bool Ko(GameObject o)
    {
        ui.StopTween();
        statusBar.SetActive(false);
        gameObject.SetActive(false);
        SsObject.SetActive(false);
        return true;
    }

    /// <summary>
    /// Coroutine that waits deray seconds before applying the hit. Damage never falls below 20% of
    /// the attacker's raw attack param. For example, with attacker param 100, attack value 150 and
    /// defence 140, the difference of 10 is at most 20, so this is a guard and deals 20. The
    /// displayed base uses the same floor on param minus defence.
    /// </summary>
    public IEnumerator DamageOnNormalAttack(int attackersAttackParam, int attackValue, int defenceValue, int elem, float deray)
    {
        yield return new WaitForSeconds(deray);
        bool isGuard = false;
        int baseForDisp = (attackersAttackParam - defenceValue >= (int)(attackersAttackParam * 0.2f)) ? attackersAttackParam - defenceValue : (int)(attackersAttackParam * 0.2f);
        int damage = attackValue - defenceValue;

        if (attackValue - defenceValue <= (int)(attackersAttackParam * 0.2f))
        {
            isGuard = true;
            damage = (int)(attackersAttackParam * 0.2f);
        }

        // The cap applies after the guard floor. Health then clamps at zero, and each hit adds 0.1
        // to the gauge.
        damage = (DAMAGE_LIMIT < damage) ? DAMAGE_LIMIT : damage;
        currentHealthParam -= damage;
        currentHealthParam = currentHealthParam < 0 ? 0 : currentHealthParam;
        CalcCurrentHealthPercent();
        DoDamageAnimation(baseForDisp, damage, elem, damageIsCritical, isGuard);
        damageIsCritical = false;
        activateTimer += 0.1f;
    }

    /// <summary>
    /// The sound is critical first, guard second, normal otherwise. At zero health it sets the
    /// static MonsterController.isOnSwap and chains the damage animation into KnockOut. Swap's
    /// fade-in callback clears that flag.
    /// </summary>
    private void DoDamageAnimation(int baseDamage, int finalDamage, int elemState, bool isCritical, bool isGuard)
    {
        string se = "30004";

        if (isCritical)
        {
            se = "30014";
        }
        else if (isGuard)
        {
            se = "30015";
        }

        SoundManager.Instance.PlaySE(se, null);
        damageNum.StartAnimation(baseDamage, finalDamage, isCritical, elemState, isGuard);
        float per = CurrentHealthPercent * 0.01f;
        ui.DamageAnimation(per);
        if (currentHealthParam <= 0)
        {
            MonsterController.isOnSwap = true;
            StartAnimation(ANIMATION_INDEX.DAMAGE, 1, 0, 1, StartKoAnimation);
        }
        else
        {
            StartAnimation(ANIMATION_INDEX.DAMAGE, 1, 0, 1, StartStandAnimation);
        }
    }

    public void SetActivateTimer(float val)
    {
        activateTimer = val;
    }

    #region GWave成功判定関連
    public float CalcGWaveSuccessValueMnual()
    {
        var sucRate = 0;
        
        return sucRate;
    }
    public float CalcGWaveSuccessValueAute(int aiLevel = 0)
    {
        var sucRate = 0;
        
        return sucRate;
    }
    #endregion

    /// <summary>
    /// Players dodge 70 units left and enemies 70 units right, both 30 down, in 0.1 s. iTween then
    /// calls ReturnPosition by name with the starting x and y. The number animation receives -1
    /// values for the dodge.
    /// </summary>
    public void Avoid()
    {
        int isPlayer = (this is PlayerMonster) ? -1 : 1;
        var p = gameObject.transform.localPosition;
        var dest = new Vector3(p.x + 70 * isPlayer, p.y - 30, p.z);

        iTween.MoveTo(gameObject, iTween.Hash(
            "x", dest.x, "y", dest.y, "time", 0.1f,
            "islocal", true, "easetype", iTween.EaseType.easeOutQuart,
            "oncompletetarget", gameObject, "oncomplete", "ReturnPosition", "oncompleteparams", new float[] { p.x, p.y }));
        damageNum.StartAnimation(-1, -1, false, 0, false);
    }
    /// <summary>
    /// Moves back to the given local x and y after a 0.4 s delay. It is reached only through
    /// Avoid's iTween callback.
    /// </summary>
    public void ReturnPosition(float[] pos)
    {
        iTween.MoveTo(gameObject, iTween.Hash(
            "x", pos[0], "y", pos[1], "time", 0.1f, "delay", 0.4f,
            "islocal", true, "easetype", iTween.EaseType.easeOutQuart));
    }

    /// <summary>
    /// The increment is speed / 300 plus the sum of skill CommandRate / 1000 scaled by speed / 60.
    /// For example, speed 120 with command rates 100 and 50 gives 0.4 + 0.15 * 2 = 0.7.
    /// </summary>
    private void CalcActivateTimeAddOneTurn()
    {
        baseTime = speedParam / 60f;

        var addBySpd = speedParam / 300f;

        var addByCom = 0f;

        if (skillArray != null && skillArray.Length >= 1)
        {
            foreach (var s in skillArray)
            {
                if (s == null)
                {
                    continue;
                }

                addByCom += s.CommandRate / 1000f;
            }
        }
        addByCom *= baseTime;

        activateTimeAddOneTurn = addBySpd + addByCom;
    }

    /// <summary>
    /// The increment must be derived before the gauge is filled, because the starting gauge is
    /// baseTime plus that increment. With the speed 120 example that is 2 + 0.7 = 2.7, so the
    /// monster starts already active. The status bar must be set up first, and all active skills
    /// and costs are cleared at the end.
    /// </summary>
    virtual public void Initialize(bool isPlayer, bool isFront, int index, MonsterController mController, BattleController bController)
    {
        animationNumArray = null;
        CalcActivateTimeAddOneTurn();
        indexOnMonsterArray = index;
        monsterController = mController;
        activateTimer = baseTime + activateTimeAddOneTurn;
        gameObject.SetActive(true);
        statusBar.SetActive(true);
        float tmp = (activateTimer < VALUE_ACTIVATE) ? (activateTimer * 0.5f) : 1;

        ui.SetActionBarValue(tmp);
        if (SsObject != null)
        {

            SsObject.SetActive(true);
            SetUpAnimationNumberArray();
            shadowSprite.transform.localScale = SsObject.transform.localScale;
            if (skillStandbyAutoAdjuster != null)
            {
                skillStandbyAutoAdjuster.SetTransform(SsObject.transform);
            }
        }

        ui.Initialize(element, level, rank, isPlayer, bController, this);
        IsOnFront = isFront;
        activeSkillDic.Clear();
        activeCostDic.Clear();
    }

    /// <summary>
    /// Stores the master data and then runs the shared initialisation.
    /// </summary>
    public void Initialize(bool isPlayer, bool isFront, int index, MonsterController mController, KaijuMaster kMaster, KaijuGwaveMaster gWaveMaster, BattleController bController)
    {
        kaijuMaster = kMaster;
        this.gWaveMaster = gWaveMaster;
        Initialize(isPlayer, isFront, index, mController, bController);
    }

    /// <summary>
    /// Overwrites the middle three catch slots in place according to typeId, paired 1-2, 3-4 and
    /// 5-6, and sets them to zero for any other id. Slots 0 and 4 are always zero afterwards, which
    /// replaces the field's initial values.
    /// </summary>
    public void CheckCatchBonusRate(int typeId)
    {
        switch (typeId)
        {
            case 1:
            case 2:
                catchRatesForAttack[1] = 0.03f;
                catchRatesForAttack[2] = 0.06f;
                catchRatesForAttack[3] = 0.1f;
                break;
            case 3:
            case 4:
                catchRatesForAttack[1] = 0.06f;
                catchRatesForAttack[2] = 0.12f;
                catchRatesForAttack[3] = 0.19f;
                break;
            case 5:
            case 6:
                catchRatesForAttack[1] = 0.1f;
                catchRatesForAttack[2] = 0.2f;
                catchRatesForAttack[3] = 0.32f;
                break;
            default:
                catchRatesForAttack[1] = 0.00f;
                catchRatesForAttack[2] = 0.00f;
                catchRatesForAttack[3] = 0.00f;
                break;
        }
        catchRatesForAttack[0] = 0.00f;
        catchRatesForAttack[4] = 0.00f;
    }
    /// <summary>
    /// Same pattern as CheckCatchBonusRate for the release table, with its own rates per typeId
    /// pair.
    /// </summary>
    public void CheckReleaseBonusRate(int typeId)
    {
        switch (typeId)
        {
            case 1:
            case 2:
                releaseRatesForAttack[0] = 0.00f;
                releaseRatesForAttack[1] = 0.03f;
                releaseRatesForAttack[2] = 0.06f;
                releaseRatesForAttack[3] = 0.1f;
                break;
            case 3:
            case 4:
                releaseRatesForAttack[1] = 0.04f;
                releaseRatesForAttack[2] = 0.08f;
                releaseRatesForAttack[3] = 0.13f;
                break;
            case 5:
            case 6:
                releaseRatesForAttack[1] = 0.06f;
                releaseRatesForAttack[2] = 0.12f;
                releaseRatesForAttack[3] = 0.18f;
                break;
            default:
                releaseRatesForAttack[1] = 0.00f;
                releaseRatesForAttack[2] = 0.00f;
                releaseRatesForAttack[3] = 0.00f;
                break;
        }
        releaseRatesForAttack[0] = 0.00f;
        releaseRatesForAttack[4] = 0.00f;
    }

    /// <summary>
    /// Finds the first SpriteStudio parts root under SsObject and resolves each name in
    /// ANIMATION_INDEX order. If none is found, animationNumArray stays null and StartAnimation
    /// tries again on every call.
    /// </summary>
    private void SetUpAnimationNumberArray()
    {
        if (SsObject == null)
        {
            return;
        }

        sSRoot = SsObject.transform.GetComponentInChildren<Script_SpriteStudio_PartsRoot>();

        if (sSRoot == null)
        {
            return;
        }
        string[] animNames = { "0stand", "attack1", "attack2", "attack3", 
        "damage", "fade_in", "fade_out", "knockout","attack_sp1",
        "attack_sp2", "attack_sp3", "attack_sp4"};
        animationNumArray = new int[animNames.Length];
        for (int i = 0; i < animationNumArray.Length; i++)
        {
            int nu = sSRoot.AnimationGetIndexNo(animNames[i]);
            animationNumArray[i] = nu;
        }
    }


    /// <summary>
    /// 得意属性を計算し、得意属性のEnumを返す
    /// </summary>
    /// <returns>得意属性のEnum</returns>
    public ELEMENT CheckForteElement()
    {
        // The first three elements form a cycle BERSERK to CAREFULLY to CUNNING and back to
        // BERSERK. WILD and NOBLE map to each other.
        switch (element)
        {
            case ELEMENT.BERSERK: return ELEMENT.CAREFULLY;
            case ELEMENT.CUNNING: return ELEMENT.BERSERK;
            case ELEMENT.CAREFULLY: return ELEMENT.CUNNING;
            case ELEMENT.WILD: return ELEMENT.NOBLE;
            case ELEMENT.NOBLE: return ELEMENT.WILD;
        }
        return ELEMENT.OTHER;
    }
    /// <summary>
    /// 苦手属性を計算し、苦手属性のEnumを返す
    /// </summary>
    /// <returns>苦手属性のEnum</returns>
    public ELEMENT CheckWeekElement()
    {
        // The first three elements use the reverse of the forte cycle. WILD and NOBLE map to each
        // other here too.
        switch (element)
        {
            case ELEMENT.BERSERK: return ELEMENT.CUNNING;
            case ELEMENT.CUNNING: return ELEMENT.CAREFULLY;
            case ELEMENT.CAREFULLY: return ELEMENT.BERSERK;
            case ELEMENT.WILD: return ELEMENT.NOBLE;
            case ELEMENT.NOBLE: return ELEMENT.WILD;
        }
        return ELEMENT.OTHER;
    }

    public int GetGWaveParamWithBonus()
    {
        // G-wave starts from a fixed base of 20 before GWAVE_UP and GWAVE_DOWN bonuses.
        int val = 20;
        return GetParamWithBonus(val, SkillManager.SKILL_PARAM_TYPE.GWAVE_UP, SkillManager.SKILL_PARAM_TYPE.GWAVE_DOWN);
    }

    public int GetCriticalParamWithBonus()
    {
        int val = criticalParam;
        return GetParamWithBonus(val, SkillManager.SKILL_PARAM_TYPE.CRT_UP, SkillManager.SKILL_PARAM_TYPE.CRT_DOWN);
    }

    /// <summary>
    /// Sums every present skill for each list of types, skipping nulls. For example, param 50 with
    /// +10 additive and +20% up, and -5 additive down, gives (50 + 10 - 5) * 1.2 = 66.
    /// </summary>
    protected int GetParamWithBonus(int param, SkillManager.SKILL_PARAM_TYPE[] paramTypesUp, SkillManager.SKILL_PARAM_TYPE[] paramTypesDown)
    {
        var addVal = 0;
        var mulVal = 0f;
        var addValDown = 0;
        var mulValDown = 0f;

        var skillList = paramTypesUp.Where((type) => { return activeSkillDic.ContainsKey(type); }).Select((type) => { return activeSkillDic[type]; }).ToList();
        var skillListDown = paramTypesDown.Where((type) => { return activeSkillDic.ContainsKey(type); }).Select((type) => { return activeSkillDic[type]; }).ToList();

        if (skillList.Count <= 0 && skillListDown.Count <= 0)
        {
            return param;
        }
        foreach (var s in skillList)
        {
            if (s == null)
            {
                continue;
            }
            if (s.IsMultiple())
            {
                mulVal += s.GetEffectParam() * 0.01f;
            }
            else
            {
                addVal += s.GetEffectParam();
            }
        }
        foreach (var s in (skillListDown.Where((s) => { return s != null; })))
        {
            if (s.IsMultiple())
            {
                mulValDown += s.GetEffectParam() * 0.01f;
            }
            else
            {
                addValDown += s.GetEffectParam();
            }
        }

        return (int)((param + addVal - addValDown) * (1.0f + mulVal - mulValDown));
    }

    /// <summary>
    /// スキル効果に応じて各スキルの待機ターンを変化させる
    /// </summary>
    public void ChangeSkillStandbyTurnOnSkill()
    {
        foreach (var s in skillArray)
        {
            if (s == null)
            {
                continue;
            }
            int addTurn = GetParamWithBonus(s.StandbyTurnCounter, SkillManager.SKILL_PARAM_TYPE.SKILL_STAMBY_TURN_UP, SkillManager.SKILL_PARAM_TYPE.SKILL_STAMBY_TURN_DOWN);
            s.StandbyTurnCounter = addTurn;
        }
    }

    /// <summary>
    /// Adds the invoking skill's raw EffectParam to every equipped skill's standby counter, without
    /// the bonus formula.
    /// </summary>
    public void ChangeSkillStandbyTurnOnSkillInvoke(Skill skill)
    {
        foreach (var s in skillArray)
        {
            if (s == null)
            {
                continue;
            }
            s.StandbyTurnCounter += skill.calcMaster.EffectParam;
        }
    }
    /// <summary>
    /// スキルコマンドを入力可能状態かどうか判定し、アイコンを変える
    /// </summary>
    public void CheckSkillStandby()
    {
        if (skillArray.Where(s => s != null).Any(s => SkillManager.instance.CheckSkillCanInvoke(s)))
        {
            if (Ui.skillActivateSign.activeSelf)
            {
                return;
            }
            Ui.SetSkillActivateSighEnable(true);
            if (IsActive())
            {
                Ui.SetMonsterActivateSign(false);
            }
        }
        else
        {
            Ui.SetSkillActivateSighEnable(false);
            if (IsActive() && !Ui.ActivateSign.activeSelf)
            {
                Ui.SetMonsterActivateSign(true);
            }
        }
    }
    public void HideSkillStandbyAura()
    {
        Ui.SetSkillActivateSighEnable(false);
    }
    /// <summary>
    /// Adds GetCostParam unchanged when a matching cost is present and enabled; no subtraction
    /// happens here.
    /// </summary>
    protected int GetParamWithCost(int param, SkillManager.COST_TYPE costType)
    {
        var returnParam = param;

        Skill costSkill = GetSkillInActiveCost(costType);
        if (costSkill == null || !costSkill.CheckCostEnable())
        {
            return returnParam;
        }
        int addVal = costSkill.GetCostParam();
        returnParam += addVal;

        return returnParam;
    }

    protected float GetParamWithCost(float param, SkillManager.COST_TYPE costType)
    {
        var returnParam = param;

        Skill costSkill = GetSkillInActiveCost(costType);
        if (costSkill == null || !costSkill.CheckCostEnable())
        {
            return returnParam;
        }
        int addVal = costSkill.GetCostParam();
        returnParam += addVal;

        return returnParam;
    }
    /// <summary>
    /// Handles at most one up skill and one down skill. The result is (param + add - addDown) * (1
    /// + mul - mulDown), truncated to int. For example, criticalParam 10 with an additive CRT_UP of
    /// 5 and a 20% CRT_DOWN gives 15 * 0.8 = 12.
    /// </summary>
    protected int GetParamWithBonus(int param, SkillManager.SKILL_PARAM_TYPE paramTypeUp, SkillManager.SKILL_PARAM_TYPE paramTypeDown)
    {
        int addVal = 0;
        float mulVal = 0;
        int addValDown = 0;
        float mulValDown = 0;
        Skill s = null;
        Skill sd = null;

        if (activeSkillDic == null)
        {
            return param;
        }

        if (activeSkillDic.ContainsKey(paramTypeUp))
        {
            s = activeSkillDic[paramTypeUp];
        }
        if (activeSkillDic.ContainsKey(paramTypeDown))
        {
            sd = activeSkillDic[paramTypeDown];
        }
        if (s == null && sd == null)
        {
            return param;
        }
        if (s != null && s.IsMultiple())
        {
            mulVal += s.GetEffectParam() * 0.01f;
        }
        else if (s != null)
        {
            addVal += s.GetEffectParam();
        }
        if (sd != null && sd.IsMultiple())
        {
            mulValDown += sd.GetEffectParam() * 0.01f;
        }
        else if (sd != null)
        {
            addValDown += sd.GetEffectParam();
        }
        
        Debug.Log(string.Format("Skill: {0} ParamBonus  type[{1}]  additive[{2}]  maltiple[{3}]", MonsterName, paramTypeUp, addVal, mulVal));
        Debug.Log(string.Format("Skill: {0} ParamBonus  type[{1}]  subtract[{2}]  divide[{3}]", MonsterName, paramTypeDown, addValDown, mulValDown));
        return (int)((param + addVal - addValDown) * (1.0f + mulVal - mulValDown));
    }
    /// <summary>
    /// Same formula as the int version, but the float result is not truncated.
    /// </summary>
    protected float GetParamWithBonus(float param, SkillManager.SKILL_PARAM_TYPE paramTypeUp, SkillManager.SKILL_PARAM_TYPE paramTypeDown)
    {
        int addVal = 0;
        float mulVal = 0;
        int addValDown = 0;
        float mulValDown = 0;
        Skill s = null;
        Skill sd = null;

        if (activeSkillDic.ContainsKey(paramTypeUp))
        {
            s = activeSkillDic[paramTypeUp];
        }
        if (activeSkillDic.ContainsKey(paramTypeDown))
        {
            sd = activeSkillDic[paramTypeDown];
        }

        if (s == null && sd == null)
        {
            return param;
        }

        if (s != null)
        {
            if (s.IsMultiple())
            {
                mulVal += s.GetEffectParam() * 0.01f;
            }
            else
            {
                addVal += s.GetEffectParam();
            }
        }
        if (sd != null)
        {
            if (sd.IsMultiple())
            {
                mulValDown += sd.GetEffectParam() * 0.01f;
            }
            else
            {
                addValDown += sd.GetEffectParam();
            }
        }
        return (param + addVal - addValDown) * (1f + mulVal - mulValDown);
    }

    public int GetAvoidParamWithBonus()
    {
        int val = avoidParam;
        return GetParamWithBonus(val, SkillManager.SKILL_PARAM_TYPE.AVD_UP, SkillManager.SKILL_PARAM_TYPE.AVD_DOWN);
    }

    /// <summary>
    /// A multiplicative skill raises current health by its percent, and an additive one adds that
    /// percent of the maximum. The amount is measured before clamping to the maximum, so at 900 of
    /// 1000 an additive 30 reports and shows 300. A null skill returns -1 and changes nothing.
    /// </summary>
    public int RecoverHelthOnSkill(Skill skill)
    {
        if (skill == null)
        {
            return -1;
        }
        int val = skill.GetEffectParam();
        var ret = 0;
        if (skill.IsMultiple())
        {
            int bef = currentHealthParam;
            currentHealthParam = (int)(currentHealthParam * (1 + val * 0.01f));
            ret = currentHealthParam - bef;
        }
        else
        {
            ret = (int)(maxHealthParam * (val * 0.01f));
            currentHealthParam += ret;
        }
        currentHealthParam = currentHealthParam < maxHealthParam ? currentHealthParam : maxHealthParam;
        CalcCurrentHealthPercent();
        DoRecoverAnimation(ret);

        return ret;
    }
    public int RecoverHelthOnSkill()
    {
        Skill skill = GetSkillInActiveSkill(SkillManager.SKILL_PARAM_TYPE.HEALTH_UP);
        return RecoverHelthOnSkill(skill);
    }
    private void DoRecoverAnimation(int value)
    {
        // Passes 10 as the element state for the recovery number.
        damageNum.StartAnimation(value, value, false, 10, false);
        
        float per = CurrentHealthPercent * 0.01f;
            ui.DamageAnimation(per);
    }

    /// <summary>
    /// A multiplicative skill leaves val% of current health: 800 with val 25 drops to 200, for 600
    /// damage. An additive one removes val% of the maximum. Each path adds 0.1 to the gauge and may
    /// trigger the knockout chain.
    /// </summary>
    public int DamageOnSkill(Skill skill)
    {
        if (skill == null)
        {
            return -1;
        }
        int damage;
        int val = skill.GetEffectParam();
        if (skill.IsMultiple())
        {
            int bef = currentHealthParam;
            currentHealthParam = (int)(currentHealthParam * (val * 0.01f));
            damage = bef - currentHealthParam;
        }
        else
        {
            damage = (int)(maxHealthParam * (val * 0.01f));
            currentHealthParam -= damage;
        }
        currentHealthParam = currentHealthParam > 0 ? currentHealthParam : 0;
        CalcCurrentHealthPercent();
        DoDamageAnimation(damage, damage, 0, false, false);
        damageIsCritical = false;
        activateTimer += 0.1f;

        return damage;
    }

    /// <summary>
    /// An additive skill deals its effect value directly. A multiplicative one first subtracts a
    /// fresh CalcDefenceValue roll and deals nothing if that goes negative; for example, 300
    /// against a rolled 120 deals 180.
    /// </summary>
    public int DamageConstOnSkill(Skill skill)
    {
        if (skill == null)
        {
            return -1;
        }
        var damage = skill.GetEffectParam();
        if (!skill.IsMultiple())
        {
            CurrentHealthParam -= damage;
        }
        else
        {
            damage -= CalcDefenceValue();
            currentHealthParam -= (damage >= 0) ? damage : 0;
        }
        currentHealthParam = currentHealthParam > 0 ? currentHealthParam : 0;
        CalcCurrentHealthPercent();
        DoDamageAnimation(damage, damage, 0, false, false);
        damageIsCritical = false;
        activateTimer += 0.1f;

        return damage;
    }

    public int DamageOnSkill()
    {
        Skill skill = GetSkillInActiveSkill(SkillManager.SKILL_PARAM_TYPE.HEALTH_DOWN);
        return DamageOnSkill(skill);
    }

    public int DamageConstOnSkill()
    {
        Skill skill = GetSkillInActiveSkill(SkillManager.SKILL_PARAM_TYPE.CONST_DAMAGE);
        return DamageConstOnSkill(skill);
    }

    /// <summary>
    /// Deals the HEALTH_DOWN cost as a percent of maximum health. For example, a cost of 10 on 1000
    /// max takes 100. It returns 0 when the cost is absent or disabled.
    /// </summary>
    public int DamageOnCost()
    {
        Skill cost = GetSkillInActiveCost(SkillManager.COST_TYPE.HEALTH_DOWN);
        if (cost == null || !cost.CheckCostEnable())
        {
            return 0;
        }
        int damage;
        int val = cost.GetCostParam();
        damage = (int)(maxHealthParam * (val * 0.01f));
        currentHealthParam -= damage;
        currentHealthParam = currentHealthParam > 0 ? currentHealthParam : 0;
        CalcCurrentHealthPercent();
        DoDamageAnimation(damage, damage, 0, false, false);
        damageIsCritical = false;
        activateTimer += 0.1f;

        return damage;
    }

    /// <summary>
    /// An active monster leaves the front, fading out unless the swap is caused by a knockout, in
    /// which case KnockOut has already hidden it. An inactive but living monster comes forward and
    /// clears MonsterController.isOnSwap when its fade-in ends. A defeated inactive one stays in
    /// back.
    /// </summary>
    public void Swap(bool onKnockOut = false)
    {

        if (gameObject.activeSelf)
        {
            IsOnFront = false;
            if (!onKnockOut)
            {
                StartAnimation(ANIMATION_INDEX.FADE_OUT, 1, 0, 1, (go) =>
                {
                    SetObjectsActiveSelf(false);
                    return true;
                });
            }
        }
        else if (IsAlive())
        {
            IsOnFront = true;
            SsObject.SetActive(true);
            SsObject.GetComponent<KaijuPositionAdjuster>().ReAdjustPosition();
            FadeIn(() =>
            {
                MonsterController.isOnSwap = false;
            });
        }
        else
        {
            IsOnFront = false;
        }
    }

    /// <summary>
    /// Swapping is blocked while a non-null SWAP_FORBIDDANCE skill is active.
    /// </summary>
    public bool CanSwap()
    {
        if (activeSkillDic.ContainsKey(SkillManager.SKILL_PARAM_TYPE.SWAP_FORBIDDANCE))
        {
            var fb = activeSkillDic[SkillManager.SKILL_PARAM_TYPE.SWAP_FORBIDDANCE];
            if (fb != null)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Toggles this GameObject together with its status UI object, so the two stay visible or
    /// hidden as a pair.
    /// </summary>
    public void SetObjectsActiveSelf(bool act)
    {
        gameObject.SetActive(act);
        ui.gameObject.SetActive(act);
    }
}
