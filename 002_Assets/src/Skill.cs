/*
 * Holds one monster's skill. It is set up from server master records, reports whether it may fire
 * this turn, picks target monsters, registers itself on them, and plays the screen and target
 * effects. SetUp copies the masters, then waits on SkillManager for the level master; that
 * callback fills the standby counter, command rate, owner and effect before onFinish is called.
 * The battle side checks CheckCanInvoke, then calls Invoke, which chooses targets through
 * SelectTarget, SelectMonsters, SelectMonstersOnElement and ActivateSkill. Each turn it drives the
 * standby, cost and duration counters through the Dec methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ixvorio.GProject.Client.Models;
using System.Linq;
using Random = UnityEngine.Random;

// 敵、味方モンスターが持つスキルインスタンスを管理するクラス
public class Skill : MonoBehaviour
{
    /// <summary>
    /// These are master records from the server. CheckCanInvoke and Invoke stop early while any of
    /// these three is null.
    /// </summary>
    public Ixvorio.GProject.Client.Models.SkillTargetMaster targetMaster { get; private set; }
    public Ixvorio.GProject.Client.Models.SkillCalcMaster calcMaster { get; private set; }
    public Ixvorio.GProject.Client.Models.SkillStatusMaster statusMaster { get; private set; }

    /// <summary>
    /// Serialized so the value shows in the Unity Inspector; SetUp overwrites the name and the
    /// detail.
    /// </summary>
    [SerializeField]
    private string skillName = string.Empty;
    [SerializeField]
    private string detail = string.Empty;
    /// <summary>
    /// Counted down by DecCostTurnCounter; the cost stays enabled while this is zero or more.
    /// </summary>
    [SerializeField]
    private int costTurnCounter;
    /// <summary>
    /// Turns left before the skill may fire again, set from the level-adjusted StandbyTurn in SetUp
    /// and in Invoke; firing is allowed at zero or below.
    /// </summary>
    [SerializeField]
    private int standbyTurnCounter;
    /// <summary>
    /// Turns the effect lasts, set only by Invoke from the master Duration.
    /// </summary>
    [SerializeField]
    private int effectiveTurnCounter;
    /// <summary>
    /// The status master CommandRate, rescaled by the level master percentage in the SetUp
    /// callback.
    /// </summary>
    [SerializeField]
    private int commandRate;
    private EffectMaster effectMaster;

    private List<Monster> selectedMonsterList;

    private TargetElementMaster elementMaster;
    /// <summary>
    /// Null until SkillManager answers in SetUp; while it is null, Invoke falls back to the
    /// unscaled master values.
    /// </summary>
    private SkillLevelMaster levelMaster;

    public string IconName { get; private set; }
    
    /// <summary>
    /// Assigned only inside the SetUp callback, so every method that reads it needs that callback
    /// to have run.
    /// </summary>
    private Monster ownerMonster; //スキルを所有するモンスター

    public void Awake()
    {
        selectedMonsterList = new List<Monster>();
    }

    public void Start()
    {
    }

    public void Update()
    {
    }

    /// <summary>
    /// バトル中でも発動できるかどうかのフラグ
    /// </summary>
    /// <returns></returns>
    public bool IsOnActive()
    {
        // Returns true for every skill; no state is checked.
        return true;
    }

    /// <summary>
    /// Stores the masters, name, detail and icon at once and returns this, but the level-dependent
    /// values, owner and effect are set only when SkillManager calls back. So onFinish, not the
    /// return value, marks the skill as ready.
    /// </summary>
    public Skill SetUp(
        SkillTargetMaster targetMaster,
        SkillCalcMaster calcMaster,
        SkillStatusMaster statusMaster,
        TargetElementMaster elementMaster,
        string skillName,
        string skillDetail,
        int level,
        EffectMaster effect, Monster owner, string iconName, Action<Skill> onFinish)
    {

        this.elementMaster = elementMaster;
        this.skillName = skillName;
        this.detail = skillDetail;
        this.targetMaster = targetMaster;
        this.statusMaster = statusMaster;
        this.calcMaster = calcMaster;
        this.IconName = iconName;

        SkillManager.instance.GetSkillLevelMaster(statusMaster.SkillAttributeId, level, levelMaster =>
        {
            this.levelMaster = levelMaster;
            // Standby is shortened by the level percentage and truncated toward zero: StandbyTurn
            // 10 with StanbyTurn 20 gives 10 - (int)(10 * 0.2) = 8.
            standbyTurnCounter = statusMaster.StandbyTurn - (int)(statusMaster.StandbyTurn * (levelMaster.StanbyTurn / 100f));
            commandRate = statusMaster.CommandRate;
            // The rate is rescaled, not reduced: CommandRate 80 with CommandRateParam 50 gives
            // (int)(80 * 0.5) = 40, and a parameter of 100 leaves it unchanged.
            commandRate = (int)(commandRate * levelMaster.CommandRateParam / 100f);
            
            ownerMonster = owner;
            this.effectMaster = effect;
            // Called after owner and effect are set, so the receiver gets a fully prepared skill.
            onFinish(this);
        });
      
        return this;
    }

    public void DoActionOnEachTurn()
    {
    }

    public EffectMaster EffectMaster
    {
        get { return effectMaster; }
    }

    public Int64 GetEffectmasterId()
    {
        return effectMaster.EffectMasterId;
    }

    /// <summary>
    /// Combines three gates: the trigger condition chosen by GetTriggerType and compared with
    /// TriggerParam, an expired standby counter, and the battle tutorial not being enabled.
    /// </summary>
    public bool CheckCanInvoke(int turnOnBattle, Int64 userMoney, int alivePlayerNum, int aliveEnemyNum)
    {
        bool canInvoke = false;
        if (targetMaster == null || calcMaster == null || statusMaster == null)
        {
            //渡し間違いや試験的なサーバーのバグを考慮して、ロードできていなかったら絶対に発動しない
            return canInvoke;
        }

        // Every trigger compares with >=, so the parameter is a minimum: ELAPSED_TURN with param 3
        // is false on turn 2 and true from turn 3.
        int param = statusMaster.TriggerParam;
        switch (GetTriggerType())
        {
            // NONE and any value not named below impose no condition.
            case SkillManager.TRIGGER_TYPE.NONE:
            default:
            canInvoke = true;
            break;
            case SkillManager.TRIGGER_TYPE.ELAPSED_TURN:
            canInvoke = (turnOnBattle >= param) ? true : false;
            break;
            case SkillManager.TRIGGER_TYPE.ENEMY_NUM:
            canInvoke = (aliveEnemyNum >= param) ? true : false;
            break;
            case SkillManager.TRIGGER_TYPE.HEALTH_PARCENT:
            // The health, level and rank triggers read ownerMonster, so they need SetUp's callback
            // to have run.
            canInvoke = (ownerMonster.CurrentHealthPercent >= param) ? true : false;
            break;
            case SkillManager.TRIGGER_TYPE.KAIJU_LV:
             canInvoke = (ownerMonster.Level >= param) ? true : false;
             break;
            case SkillManager.TRIGGER_TYPE.KAIJU_RANK:
             canInvoke = (ownerMonster.Rank >= param) ? true : false;
             break;
            case SkillManager.TRIGGER_TYPE.PLAYER_NUM:
            canInvoke = (alivePlayerNum >= param) ? true : false;
            break;
            case SkillManager.TRIGGER_TYPE.USER_MONEY:
            canInvoke = (userMoney >= param) ? true : false;
            break;
        }

        return (canInvoke && CheckStandBy() && !BattleTutorialController.CheckTutrialEnable()) ? true : false;
    }

    /// <summary>
    /// Maps the five element master flags, in the order listed, to element numbers 1 to 5, and
    /// keeps monsters whose Element equals a number with a non-zero flag. Example: Berserk 0,
    /// Carefully 1 and the rest 0 keeps only element 2. The result is grouped by element in that
    /// order, keeps input order within a group, and is empty when every flag is zero.
    /// </summary>
    private List<Monster> SelectMonstersOnElement(IEnumerable<Monster> monsters)
    {
        if (elementMaster == null)
        {
            // Throws rather than returning an empty list, so a missing element master stops target
            // selection with an exception.
            throw new NullReferenceException("elementMaster is null");
        }
        List<Monster> selectedMonstersOnElements = new List<Monster>();

        sbyte[] elem = new sbyte[]
        {
            elementMaster.Berserk,
            elementMaster.Carefully,
            elementMaster.Cunning,
            elementMaster.Wild,
            elementMaster.Noble
        };

        int elemIdx = 1;
        foreach (var e in elem)
        {
            if (e == 0)
            {
                // elemIdx must also advance on skipped flags, or every later flag would map to the
                // wrong element.
                elemIdx++;
                continue;
            }

            selectedMonstersOnElements.AddRange(monsters.Where(x => (int)x.Element == elemIdx));
            elemIdx++;
        }

        return selectedMonstersOnElements;
    }

    //ステータスアップスキル
    private List<GameObject> SelectMonsters(List<PlayerMonster> monsters, int num, SkillManager.SKILL_PARAM_TYPE paramType)
    {
        // The Cast lets player and non-player lists share the Monster overload.
        var l = monsters.Cast<Monster>().ToList();
        return SelectMonsters(l, num, paramType);
    }

    private List<GameObject> SelectMonsters(List<NonPlayerMonster> monsters, int num, SkillManager.SKILL_PARAM_TYPE paramType)
    {
        var l = monsters.Cast<Monster>().ToList();
        return SelectMonsters(l, num, paramType);
    }

    /// <summary>
    /// Returns null, not an empty list, when no live monster is present or none matches the element
    /// flags; Invoke's callback checks for null before using the targets.
    /// </summary>
    private List<GameObject> SelectMonsters(List<Monster> monsters, int num, SkillManager.SKILL_PARAM_TYPE paramType)
    {
        var alives = monsters.Where(x => x.IsAlive());
        if (!alives.Any())
        {
            return null;
        }

        var selectedMonstersOnElements = SelectMonstersOnElement(alives);
        if (selectedMonstersOnElements.Count == 0)
        {
            return null;
        }

        return ActivateSkill(num, paramType, selectedMonstersOnElements);
    }

    /// <summary>
    /// Sorts the candidates by the stat the skill affects, then takes up to num from the front. It
    /// calls AddActiveSkill on each and returns their GameObjects; fewer are taken when the list is
    /// shorter. The list passed in is sorted, or emptied, in place.
    /// </summary>
    private List<GameObject> ActivateSkill(int num, SkillManager.SKILL_PARAM_TYPE paramType, List<Monster> selectedMonstersOnElement)
    {
        var targets = new List<GameObject>();
        // Monster の各種paramでソートする
        switch (paramType)
        {
            case SkillManager.SKILL_PARAM_TYPE.ATK_UP:
            case SkillManager.SKILL_PARAM_TYPE.ATK_DOWN:
            case SkillManager.SKILL_PARAM_TYPE.ATK_DEF_UP:
            case SkillManager.SKILL_PARAM_TYPE.ATK_DEF_DOWN:
            case SkillManager.SKILL_PARAM_TYPE.COMBO_RATE_UP:
            case SkillManager.SKILL_PARAM_TYPE.COMBO_RATE_DOWN:
            // Descending by AttackParam, so the strongest attackers come first: with attacks 50,
            // 80 and 30 and num 2, the 80 and 50 monsters are picked.
            selectedMonstersOnElement.Sort((m1, m2) => m2.AttackParam - m1.AttackParam);

            for (int i = 0; i < num; ++i)
            {
                if (i >= selectedMonstersOnElement.Count)
                    return targets;

                selectedMonstersOnElement[i].AddActiveSkill(this);
                targets.Add(selectedMonstersOnElement[i].gameObject);
            }
            break;
            case SkillManager.SKILL_PARAM_TYPE.DEF_UP:
            case SkillManager.SKILL_PARAM_TYPE.DEF_DOWN:
            selectedMonstersOnElement.Sort((m1, m2) => m2.DefenceParam - m1.DefenceParam);
            for (int i = 0; i < num; ++i)
            {
                if (i >= selectedMonstersOnElement.Count)
                    return targets;

                selectedMonstersOnElement[i].AddActiveSkill(this);
                targets.Add(selectedMonstersOnElement[i].gameObject);
            }
            break;
            case SkillManager.SKILL_PARAM_TYPE.SPD_UP:
            case SkillManager.SKILL_PARAM_TYPE.SPD_DOWN:
            selectedMonstersOnElement.Sort((m1, m2) => m2.SpeedParam - m1.SpeedParam);
            for (int i = 0; i < num; ++i)
            {
                if (i >= selectedMonstersOnElement.Count)
                    break;

                selectedMonstersOnElement[i].AddActiveSkill(this);
                targets.Add(selectedMonstersOnElement[i].gameObject);
            }
            break;
            case SkillManager.SKILL_PARAM_TYPE.CRT_UP:
            case SkillManager.SKILL_PARAM_TYPE.CRT_DOWN:
            selectedMonstersOnElement.Sort((m1, m2) => m2.CriticalParam - m1.CriticalParam);
            for (int i = 0; i < num; ++i)
            {
                if (i >= selectedMonstersOnElement.Count)
                    break;
                selectedMonstersOnElement[i].AddActiveSkill(this);
                targets.Add(selectedMonstersOnElement[i].gameObject);
            }
            break;
            case SkillManager.SKILL_PARAM_TYPE.AVD_UP:
            case SkillManager.SKILL_PARAM_TYPE.AVD_DOWN:
            selectedMonstersOnElement.Sort((m1, m2) => m2.AvoidParam - m1.AvoidParam);
            for (int i = 0; i < num; ++i)
            {
                if (i >= selectedMonstersOnElement.Count)
                    break;
                selectedMonstersOnElement[i].AddActiveSkill(this);
                targets.Add(selectedMonstersOnElement[i].gameObject);
            }
            break;
            case SkillManager.SKILL_PARAM_TYPE.GWAVE_UP:
            case SkillManager.SKILL_PARAM_TYPE.GWAVE_DOWN:
            selectedMonstersOnElement.Sort((m1, m2) => m2.GWaveRate - m1.GWaveRate);
            for (int i = 0; i < num; ++i)
            {
                if (i >= selectedMonstersOnElement.Count)
                    break;
                selectedMonstersOnElement[i].AddActiveSkill(this);
                targets.Add(selectedMonstersOnElement[i].gameObject);
            }
            break;
            case SkillManager.SKILL_PARAM_TYPE.SKILL_STAMBY_TURN_UP:
            case SkillManager.SKILL_PARAM_TYPE.SKILL_STAMBY_TURN_DOWN:
            selectedMonstersOnElement.Sort((m1, m2) => m2.TurnCountrForSkill - m1.TurnCountrForSkill);
            for (int i = 0; i < num; ++i)
            {
                if (i >= selectedMonstersOnElement.Count)
                    break;
                selectedMonstersOnElement[i].AddActiveSkill(this);
                targets.Add(selectedMonstersOnElement[i].gameObject);
            }
            break;
            case SkillManager.SKILL_PARAM_TYPE.HEALTH_UP:
            // Ascending by health percent, so the most wounded monsters are picked first, the
            // opposite of the descending sorts above.
            selectedMonstersOnElement.Sort((m1, m2) => m1.CurrentHealthPercent - m2.CurrentHealthPercent);
            for (int i = 0; i < num; ++i)
            {
                if (i >= selectedMonstersOnElement.Count)
                    break;
                selectedMonstersOnElement[i].AddActiveSkill(this);
                targets.Add(selectedMonstersOnElement[i].gameObject);
            }
            break;
            case SkillManager.SKILL_PARAM_TYPE.HEALTH_DOWN:
            case SkillManager.SKILL_PARAM_TYPE.CONST_DAMAGE:
            // Descending by health percent, so damage and health-down skills pick the healthiest
            // monsters first.
            selectedMonstersOnElement.Sort((m1, m2) => m2.CurrentHealthPercent - m1.CurrentHealthPercent);
            for (int i = 0; i < num; ++i)
            {
                if (i >= selectedMonstersOnElement.Count)
                    break;
                selectedMonstersOnElement[i].AddActiveSkill(this);
                targets.Add(selectedMonstersOnElement[i].gameObject);
            }
            break;
            // Any other type picks at random without repeats. Each pick is removed, so a num
            // larger than the list takes every monster once and stops.
            default:
            for (int i = 0; i < num; ++i)
            {
                if (selectedMonstersOnElement.Count == 0)
                    break;
                var idx = UnityEngine.Random.Range(0, selectedMonstersOnElement.Count);
                selectedMonstersOnElement[idx].AddActiveSkill(this);
                targets.Add(selectedMonstersOnElement[idx].gameObject);
                selectedMonstersOnElement.RemoveAt(idx);
            }
            break;
        }
        return targets;

    }

    /// <summary>
    /// スキルを発動
    /// </summary>
    public void Invoke(PlayerMonster[] mainMembersPl, NonPlayerMonster[] mainMembersNonPl, PlayerMonster[] subMembersPl, NonPlayerMonster[] subMembersNonPl, GameObject screenEffectObj, GameObject targetEffectObj, Transform effectRoot, Action onFinish) 
    {
        // Returns without choosing targets or calling onFinish while any master is missing.
        if (targetMaster == null || calcMaster == null || statusMaster == null)
        {
            return;
        }

        // Each firing restarts both counters. Example: StandbyTurn 10 with level StanbyTurn 20
        // gives 8, and Duration 4 with level Duration 50 gives 4 + (int)(4 * 0.5) = 6.
        if (levelMaster != null)
        {
            standbyTurnCounter = statusMaster.StandbyTurn - (int)(statusMaster.StandbyTurn * (levelMaster.StanbyTurn / 100f));
            effectiveTurnCounter = statusMaster.Duration;
            effectiveTurnCounter += (int)(effectiveTurnCounter * (levelMaster.Duration / 100f));
        }
        else
        {
            // Without a level master, the raw master turn values are used.
            standbyTurnCounter = statusMaster.StandbyTurn;
            effectiveTurnCounter = statusMaster.Duration;
        }

        // TargetScale becomes the num passed down to ActivateSkill, and TargetSelectType picks the
        // group in SelectTarget.
        int target = calcMaster.TargetScale;
        int targetType = calcMaster.TargetSelectType;

        SkillManager.SKILL_PARAM_TYPE paramType = GetTargetParamType();

        // ダメージ計算にかかるものであって、ステータスアップのみだった場合は
        // 伝播しない
        switch (statusMaster.CostType)
        {
            // A CostType of 0 registers no cost on the owner; every other value does.
            case 0:
            break;
            default:
            ownerMonster.AddActiveCost(this);
            break;
        }

        //ターゲットモンスターをリスト化
        var targets = SelectTarget(mainMembersPl, mainMembersNonPl, subMembersPl, subMembersNonPl, target, targetType, paramType);

        //エフェクト再生
        StartCoroutine(StartAnimation(screenEffectObj, targetEffectObj, effectRoot, targets, 5f, () => {

            // targets can be null from SelectMonsters, and then the UI marking is skipped;
            // onFinish still runs.
            if (targets != null && targets.Count >= 1)
            {
                foreach (var t in targets)
                {
                    t.GetComponent<Monster>().Ui.ActivateSkillTurnObj();
                }
            }
            onFinish();
        }));

    }

    //ターゲットまでのエフェクトに演出時間
    private IEnumerator<WaitForSeconds> StartAnimation(GameObject screenEffect, GameObject targetEffect, Transform root, List<GameObject> targetKaiju, float finishDelay, Action onFinish)
    {     
        //スクリーンエフェクト再生
        var ef = (GameObject)Instantiate(screenEffect);
        // The local position is read before reparenting and written back after, so the effect
        // keeps its prefab offset under root.
        var pos = ef.transform.localPosition;
        ef.transform.parent = root;
        ef.transform.localPosition = pos;
        ef.transform.localScale = GameConst.VEC3_ONE;
        NcAutoDestruct autoDeath = ef.AddComponent<NcAutoDestruct>();
        // The screen effect destroys itself after 5 seconds, independent of this coroutine.
        autoDeath.m_fLifeTime = 5f;

        //SE再生
        string seName = SelectSeFileName(targetMaster.TargetParamType);
        SoundManager.Instance.PlaySE(seName);

        // Three seconds pass before any target effect starts.
        yield return new WaitForSeconds(3f);
        
        // For param types 6 and 26 the coroutine ends here, so no per-target effect plays and
        // onFinish runs after 3 seconds.
        if (targetMaster.TargetParamType == 6 || targetMaster.TargetParamType == 26)
        {
            onFinish();
            yield break;
        }

        //対象怪獣に再生
        if (targetKaiju != null && targetKaiju.Count >= 1)
        {
            foreach (var o in targetKaiju)
            {
                // Back-row targets still count as targets but get no visible effect.
                if (!o.GetComponent<Monster>().IsOnFront)
                {
                    continue;
                }

                var tEf = (GameObject)Instantiate(targetEffect);
                tEf.transform.parent = o.transform;
                tEf.transform.localScale = GameConst.VEC3_ONE;
                tEf.transform.localPosition = GameConst.VEC3_ZERO;

                NcAutoDestruct autoDeathT = tEf.AddComponent<NcAutoDestruct>();
                autoDeathT.m_fLifeTime = 3f;
            }
            // This second wait runs only when there were targets, so the sequence takes about 6
            // seconds with targets and about 3 without.
            yield return new WaitForSeconds(3f);
        }
        onFinish();
    }

    /// <summary>
    /// Maps the skill's param type to a sound effect name. The lowering types and
    /// SKILL_STAMBY_TURN_UP share one name; ATK_UP, DEF_UP, HEALTH_UP and the damage types each
    /// have their own; any other type falls to the default.
    /// </summary>
    private string SelectSeFileName(int type)
    {
        switch ((SkillManager.SKILL_PARAM_TYPE)type)
        {
            case SkillManager.SKILL_PARAM_TYPE.ATK_DOWN:
            case SkillManager.SKILL_PARAM_TYPE.DEF_DOWN:
            case SkillManager.SKILL_PARAM_TYPE.ATK_DEF_DOWN:
            case SkillManager.SKILL_PARAM_TYPE.SPD_DOWN:
            case SkillManager.SKILL_PARAM_TYPE.CRT_DOWN:
            case SkillManager.SKILL_PARAM_TYPE.AVD_DOWN:
            case SkillManager.SKILL_PARAM_TYPE.GWAVE_DOWN:
            case SkillManager.SKILL_PARAM_TYPE.SKILL_STAMBY_TURN_UP:
            case SkillManager.SKILL_PARAM_TYPE.COMBO_RATE_DOWN:
            return "30024";

            case SkillManager.SKILL_PARAM_TYPE.ATK_UP:
            return "30019";

            case SkillManager.SKILL_PARAM_TYPE.DEF_UP:
            return "30020";

            case SkillManager.SKILL_PARAM_TYPE.HEALTH_DOWN:
            case SkillManager.SKILL_PARAM_TYPE.CONST_DAMAGE:
            return "30023";

            case SkillManager.SKILL_PARAM_TYPE.HEALTH_UP:
            return "30021";

            default:
            return "30022";
        }
    }
    //ターゲットタイプ(0=自分自身、1=味方全体、2=敵全体、3=味方最前列、4= 味方最後列、5=敵最前列、6=敵最後列、7＝主人公とサブ全員）と数を渡すと
    //該当するモンスターのリストが返却される
    private List<GameObject> SelectTarget(PlayerMonster[] mainMembersPl, NonPlayerMonster[] mainMembersNonPl, PlayerMonster[] subMembersPl, NonPlayerMonster[] subMembersNonPl, int targetScale, int targetType, SkillManager.SKILL_PARAM_TYPE paramType)
    {
        // Type 0 registers the skill on the owner directly and ignores scale and param type. Types
        // 1 to 6 merge the main and sub members of one side, filtered by front or back row where
        // needed, before SelectMonsters. Type 7 and any unknown value merge all four arrays from
        // both sides.
        switch (targetType)
        {
            case 0:
            ownerMonster.AddActiveSkill(this);
            var ls = new List<GameObject>()
            {
                ownerMonster.gameObject
            };
            return ls;

            case 1:
            var ownList = new List<PlayerMonster>(mainMembersPl);
            ownList.AddRange(subMembersPl);
            return SelectMonsters(ownList, targetScale, paramType);

            case 2:
            var enemyList = new List<NonPlayerMonster>(mainMembersNonPl);
            enemyList.AddRange(subMembersNonPl);
            return SelectMonsters(enemyList, targetScale, paramType);
            case 3:
            var ownFaceFrontList = new List<PlayerMonster>(mainMembersPl.Where(x => x.IsOnFront));
            ownFaceFrontList.AddRange(subMembersPl.Where(x => x.IsOnFront));
            return SelectMonsters(ownFaceFrontList, targetScale, paramType);

            case 4:
            var ownFaceBackList = new List<PlayerMonster>(mainMembersPl.Where(x => !x.IsOnFront));
            ownFaceBackList.AddRange(subMembersPl.Where(x => !x.IsOnFront));
            return SelectMonsters(ownFaceBackList, targetScale, paramType);

            case 5:
            var enemyFrontList = new List<NonPlayerMonster>(mainMembersNonPl.Where(x => x.IsOnFront));
            enemyFrontList.AddRange(subMembersNonPl.Where(x => x.IsOnFront));
            return SelectMonsters(enemyFrontList, targetScale, paramType);

            case 6:
            var enemyFaceBackList = new List<NonPlayerMonster>(mainMembersNonPl.Where(x => !x.IsOnFront));
            enemyFaceBackList.AddRange(subMembersNonPl.Where(x => !x.IsOnFront));
            return SelectMonsters(enemyFaceBackList, targetScale, paramType);

            case 7:
            default:
            var allOwnList = new List<Monster>(mainMembersPl);
            allOwnList.AddRange(mainMembersNonPl);
            allOwnList.AddRange(subMembersPl);
            allOwnList.AddRange(subMembersNonPl);
            return SelectMonsters(allOwnList, targetScale, paramType);
        }
    }

    // スキルの沈黙期間を１ターン分へらす
    // NOTE: 各turnでスキルを打つかの判定に使っているっぽい
    public bool DecStandByTurnCounter()
    {
        // The counter keeps going below zero; CheckStandBy treats every value at or below zero as
        // ready.
        standbyTurnCounter--;
        Debug.Log(string.Empty + skillName + "dec turn : current = " + standbyTurnCounter);

        return CheckStandBy();
    }
    public bool DecCostTurnCounter()
    {
        costTurnCounter--;

        return CheckCostEnable();
    }
    // スキルの沈黙時間が0以下の場合は、発動可能
    public bool CheckStandBy()
    {
        return (standbyTurnCounter <= 0);
    }

    public bool CheckCostEnable()
    {
        // Zero still counts as enabled: from 1, one decrement gives 0 and true, and the next gives
        // -1 and false.
        return (costTurnCounter >= 0);
    }

    public int GetEffectParam()
    {
        // スキルの効果量を計算
        // NOTE: スキル効果量 = スキル効果量 * 能力コア補正値乗算 + 能力コア補正値加算
        int param = (int)(calcMaster.EffectParam * ownerMonster.SkillBonusMul + ownerMonster.SkillBonusAdd);
        // Also writes the breakdown to a static debug string on BattleController on every call.
        BattleController.debugForSkillCheck = string.Format("スキル最終効果量{0}\nスキルベース効果量{1}\n能力コア補正値乗算{2}\n能力コア補正値加算{3}"
        , param, calcMaster.EffectParam, ownerMonster.SkillBonusMul, ownerMonster.SkillBonusAdd);
        return param;
    }

    public bool DecEffectiveTurnCounter()
    {
        effectiveTurnCounter--;

        return CheckSkillEnable();
    }

    public bool CheckSkillEnable()
    {
        // Zero counts as active, so with a Duration of 2, successive decrements return true, true,
        // then false.
        return (effectiveTurnCounter >= 0);
    }

    public int GetCostParam()
    {
        // Returns 0 once the cost counter has gone negative, so callers see no cost after the cost
        // period ends.
        if (!CheckCostEnable())
        {
            return 0;
        }
        int cost = statusMaster.CostParam;
        return cost;
    }

    public int GetTriggerParam()
    {
        int param = statusMaster.TriggerParam;
        return param;
    }

    public SkillManager.SKILL_PARAM_TYPE GetTargetParamType()
    {
        return (SkillManager.SKILL_PARAM_TYPE)targetMaster.TargetParamType;
    }

    public SkillManager.COST_TYPE GetCostType()
    {

        int costType = statusMaster.CostType;
        // Values above 4 fall back to 1; values of 4 and below, negatives included, are cast
        // unchanged.
        return (SkillManager.COST_TYPE)((costType <= 4) ? costType : 1);
    }

    public SkillManager.TRIGGER_TYPE GetTriggerType()
    {
        int triggerType = statusMaster.TriggerType;

        // Values above 7 fall back to 0, which CheckCanInvoke treats as no condition.
        return (SkillManager.TRIGGER_TYPE)((triggerType <= 7) ? triggerType : 0);
    }

    public int GetStandbyTurn()
    {
        // Same formula as in SetUp, but it reads levelMaster directly, so it needs the SetUp
        // callback to have run.
        int standByTurn = statusMaster.StandbyTurn - (int)(statusMaster.StandbyTurn * (levelMaster.StanbyTurn / 100f));
        return standByTurn;
    }

    public string GetDetail()
    {
        return detail;
    }

    public bool IsMultiple()
    {
        // Only 1 means multiple; every other value reads as false.
        return (calcMaster.IsMultiple == 1);
    }

    public string SkillName
    {
        get { return skillName; }
    }

    public string Detail
    {
        get { return detail; }
    }

    public int StandbyTurnCounter
    {
        get { return standbyTurnCounter; }
        // The setter lets callers overwrite the counter directly, outside the level formula.
        set { standbyTurnCounter = value; }
    }

    public int CommandRate
    {
        get { return commandRate; }
    }

    public int EffectiveTurnConter
    {
        get { return effectiveTurnCounter; }
    }
}
