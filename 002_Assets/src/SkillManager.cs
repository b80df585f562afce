/*
 * Runs the battle's skill layer as a scene singleton. It registers the skill dialogs and tracks
 * skills whose effect is still running. It also stages each invocation as a chained sequence of
 * callbacks. Invoke darkens the screen, hides the header and other monsters, zooms twice toward
 * the owner and plays the effect and animation. It then zooms back, and only then applies the
 * skill to the four member lists. The skill's finish callback clears isOnSkill and restarts the
 * battle state check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Library_SpriteStudio;
using Ixvorio.GProject.Client.Models;
using System;

public class SkillManager : MonoBehaviour
{
    /// <summary>
    /// Values start at 1 and are compared with targetMaster.TargetParamType after an int cast, so
    /// member order fixes the numbers (ATK_UP = 1, CONST_DAMAGE = 26).
    /// </summary>
    public enum SKILL_PARAM_TYPE
    {
        ATK_UP = 1,
        ATK_DOWN,
        DEF_UP,
        DEF_DOWN,
        HEALTH_UP,
        HEALTH_DOWN,

        ATK_DEF_UP,
        ATK_DEF_DOWN,
        SPD_UP,
        SPD_DOWN,
        CRT_UP,
        CRT_DOWN,
        AVD_UP,
        AVD_DOWN,
        GWAVE_UP,
        GWAVE_DOWN,
        SKILL_STAMBY_TURN_UP,
        SKILL_STAMBY_TURN_DOWN,
        COMBO_RATE_UP,
        COMBO_RATE_DOWN,
        PRIZE_UP,
        PRIZE_DOWN,
        RARE_DROP_UP,
        RARE_DROP_DOWN,
        SWAP_FORBIDDANCE,
        CONST_DAMAGE
    }

    public enum CALC_TYPE
    {
        ADD_SUB = 0,
        MUL_DIV,
    }

    public enum COST_TYPE
    {
        NONE = 0,
        HEALTH_DOWN,
        ATK_DOWN,
        DEF_DOWN,
        SPD_DOWN,
    }

    public enum TRIGGER_TYPE
    {
        NONE = 0,
        HEALTH_PARCENT,
        PLAYER_NUM,
        ENEMY_NUM,
        ELAPSED_TURN,
        KAIJU_RANK,
        KAIJU_LV,
        USER_MONEY,
    }


    [SerializeField]
    private SkillDetailDialog detailDialog;

    [SerializeField]
    private SkillListDialog listDialog;

    [SerializeField]
    private MonsterController mController;

    [SerializeField]
    private BattleController battleController;

    [SerializeField]
    private Zoom zoomOnSkill;

    [SerializeField]
    private Zoom zoomOnSkill2;

    [SerializeField]
    private TweenRotation pinRot;

    [SerializeField]
    private BattleShaker shaker;

    [SerializeField]
    private GameObject blackBg;

    [SerializeField]
    private GameObject cutInUi;

    [SerializeField]
    private GameObject fireObj;

    [SerializeField]
    private UILabel skillNameLabel;

    [SerializeField]
    private UITweener[] headerTweens;

    [SerializeField]
    private GameObject[] sideObj;

    [SerializeField]
    private GameObject[] skillScreenEffects;

    [SerializeField]
    private GameObject[] skillTargetEffects;

    [SerializeField]
    private UILabel devLabel;

    [SerializeField]
    private DropInfoAnimation[] dropAnimations;

    /// <summary>
    /// Skills whose effect is still counting down: added in Invoke, pruned in DecEffectiveTurn.
    /// </summary>
    private List<Skill> activeSkillList = new List<Skill>();

    /// <summary>
    /// First-stage zoom targets indexed by the owner's IndexOnMonsterArray, so that index must be 0
    /// to 2.
    /// </summary>
    Vector3[] zoom1DestPosTable = new Vector3[]{
        new Vector3(150f, 0f, 0f),
        new Vector3(355f, -210f, 0f),
        new Vector3(350f, 205f, 0f),
    };

    /// <summary>
    /// Second-stage zoom targets, indexed the same way.
    /// </summary>
    Vector3[] zoom2DestPosTable = new Vector3[]{
        new Vector3(105f, -100f, 0f),
        new Vector3(415f, -430f, 0f),
        new Vector3(410f, 245f, 0f),
    };

    public static SkillManager instance;

    Dictionary<long, SkillMaster> skillMasterOnMission;
    Dictionary<long, SkillListMaster> skillListMasterOnMission;
    Dictionary<long, TargetElementMaster> targetElementMasterOnMission;
    Dictionary<long, UserKaijuSkillLevel> userKaijuSkillLevelOnMission;
    List<Skill> skillList;

    public bool isOnSkill;
    
    public void Awake()
    {
        isOnSkill = false;

        // The first instance wins; any later SkillManager destroys its whole GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.Log("SkillManager already have instance");
            Destroy(this.gameObject);
        }
    }

    public void Start()
    {
        DialogManager.AddDialog(detailDialog, false);
        DialogManager.AddDialog(listDialog, false);
    }

    public void Update()
    {
    }

    public void SetUp()
    {
        // Needs CommunicationDataController in the scene; until this runs GetUserKaijuSkillLevel
        // returns null.
        GameObject g = GameObject.Find("CommunicationDataController");
        CommunicationDataController c = g.GetComponent<CommunicationDataController>();
        userKaijuSkillLevelOnMission = c.UserKaijuSkillLevelOnMission;
    }

    public void GetSkillLevelMaster(long attributeId, int skillLevel, Action<SkillLevelMaster> onFinish)
    {
        // The result arrives through the cache callback, possibly later. The key is "12-3" for
        // attribute 12 at level 3.
        SceneManager.sceneManager.CacheMaster.GetSkillLevelMasterDictionary((level) =>
        {
            string key = GetSkillKey(attributeId, skillLevel);
            onFinish(level[key]);
        });
    }

    private static string GetSkillKey(long attributeId, int skillLevel)
    {
        return string.Format("{0}-{1}", attributeId, skillLevel);
    }

    public Ixvorio.GProject.Client.Models.UserKaijuSkillLevel GetUserKaijuSkillLevel(long userKaijuId)
    {
        // Null for ids of 0 or less, before SetUp has loaded the map, or when the id is absent.
        if (userKaijuId > 0 && userKaijuSkillLevelOnMission != null)
        {
            if (userKaijuSkillLevelOnMission.ContainsKey(userKaijuId))
            {
                return userKaijuSkillLevelOnMission[userKaijuId];
            }
        }

        return null;
    }

    public void DecEffectiveTurn()
    {
        if (activeSkillList.Count < 0)
        {
            return;
        }

        // ToList runs DecEffectiveTurnCounter once on every active skill. Collecting expired
        // skills first keeps the list from changing while it is enumerated.
        List<Skill> removeList
        = activeSkillList.Where(s => !s.DecEffectiveTurnCounter()).ToList();

        foreach (Skill s in removeList)
        {
            activeSkillList.Remove(s);
        }

        mController.RemoveDeactiveSkill();
    }

    public void Invoke(Skill skill)
    {
        if (skill == null)
        {
            return;
        }
        // The background fades to 0.7 now, the cut-in starts after 0.2 s and the fire after 0.5 s,
        // alongside the zoom chain.
        TweenAlpha t = TweenAlpha.Begin(blackBg, 0.2f, 0.7f);
        StartCoroutine(SetFireActive(true, 0.5f));
        StartCoroutine(StartCutInAnimation(skill.SkillName, 0.2f));
        // With ignoreTimeScale off, this fade follows Time.timeScale.
        t.ignoreTimeScale = false;
        // Added before the sequence runs, so the skill already counts as active during it.
        activeSkillList.Add(skill);

        HideHeader();

        Monster owner = skill.gameObject.GetComponent<Monster>();

        mController.HideNonFeatureMonsters(owner, null);
        owner.Ui.FadeOut();
        owner.HideSkillStandbyAura();
        // Drop info is moved far off screen for the sequence and put back once the skill has been
        // applied.
        dropAnimations[0].transform.parent.SetLocalPosition(10000f, 10000f, 0f);

        // Each stage starts in the previous stage's callback: zoom 1, zoom 2, effect plus owner
        // animation, then the zoom back.
        zoomOnSkill.ZoomStart(zoom1DestPosTable[owner.IndexOnMonsterArray], 0f, 100f, () =>
        {
            zoomOnSkill2.ZoomStart(zoom2DestPosTable[owner.IndexOnMonsterArray], 400f, 50f, () =>
            {

                EffectController.instance.StartEffects(skill.GetEffectmasterId(), skill.gameObject, (Action<float>)((float timing) => {
                }), null);

                owner.StartAnimation(skill.EffectMaster.CharacterAnimationName, 1, 0, 1f, (obj) =>
                {
                    ApearHeader();
                    owner.StartStandAnimation(obj);
                    t = TweenAlpha.Begin(blackBg, 0.5f, 0f);
                    fireObj.SetActive(false);
                    t.ignoreTimeScale = false;
                    zoomOnSkill.ReturnToOrigin(() =>
                    {
                        mController.AppearNonFeatureMonsters(owner, null);
                        owner.Ui.FadeIn();
                        cutInUi.SetActive(false);
                        // The skill is applied only once the camera is back, with
                        // DoActionOnSkillAnimationFinish as its finish callback.
                        skill.Invoke(mController.MainMembersPl
                        ,mController.MainMembersNonPl
                        ,mController.SubMembersPl
                        ,mController.SubMembersNonPl
                        ,SelectScreenEffect(skill.targetMaster.TargetParamType)
                        ,SelectTargetEffect(skill.targetMaster.TargetParamType)
                        ,this.gameObject.transform
                        ,DoActionOnSkillAnimationFinish);
                        owner.CheckSkillStandby();
                        dropAnimations[0].transform.parent.SetLocalPosition(-36.69f, -37.21f, 0f);
                    }, false);
                    return true;
                });
            });
        });
    }

    private void HideHeader()
    {
        foreach(UITweener t in headerTweens)
        {
            t.enabled = true;
            t.PlayReverse();
        }
    }

    private void ApearHeader()
    {
        foreach (UITweener t in headerTweens)
        {
            t.enabled = true;
            t.PlayForward();
        }
    }

    private IEnumerator<WaitForSeconds> StartCutInAnimation(string skillName, float delay)
    {
        yield return new WaitForSeconds(delay);

        cutInUi.SetActive(true);
        // Every tween under the cut-in, inactive children included, restarts from its first frame.
        UITweener[] tweens = cutInUi.GetComponentsInChildren<UITweener>(true);
        foreach (UITweener t in tweens)
        {
            t.ResetToBeginning();
            t.enabled = true;
            t.PlayForward();
            t.transform.localPosition = new Vector3(-1000f, -1000f, 0f);
        }

        skillNameLabel.text = skillName;
        // The sound plays 0.6 s after the cut-in appears.
        yield return new WaitForSeconds(0.6f);
        SoundManager.Instance.PlaySE("30025", null);
    }

    private IEnumerator<WaitForSeconds> SetFireActive(bool b, float delay)
    {
        yield return new WaitForSeconds(delay);

        fireObj.SetActive(b);
    }

    public void DoActionOnSkillAnimationFinish()
    {
        this.ChangeOnSkill(false);
        StartCoroutine(battleController.CheckStateCoroutine());
    }

    public void ChangeOnSkill(bool b)
    {
        // While a skill runs, the pin's rotation tween is paused, but only when the pin is
        // animating; otherwise its enabled state is left as it is.
        isOnSkill = b;

        Pin p = pinRot.gameObject.GetComponent<Pin>();

        if (p.IsOnAnimation)
        {
            pinRot.enabled = !b;
        }
    }

    public bool CheckSkillCanInvoke(Skill skill)
    {
        // Hands the current turn, user money and alive player and enemy counts to the skill's own
        // condition check.
        return skill.CheckCanInvoke(battleController.GetTurnOnBattle(),
                                    battleController.GetUserMoney(),
                                    mController.GetAlivePlayerNum(),
                                    mController.GetAliveEnemyNum());
    }

    public bool AddSkill(Skill skill)
    {
        // Duplicates are rejected via Contains and reported by returning false.
        if (skillList.Contains(skill))
        {
            Debug.Log("SkillManaget already have this skill");
            return false;
        }

        skillList.Add(skill);

        return true;
    }

    public Skill[] GetActiveSkill(int type)
    {
        // Skills aimed at the given parameter type that also report themselves active; an empty
        // array when none match.
        return skillList.Where(x => x.targetMaster.TargetParamType == type).Where(x => x.IsOnActive()).ToArray();
    }

    private GameObject SelectScreenEffect(int type)
    {
        // Debuffs and SKILL_STAMBY_TURN_UP share index 0. ATK_UP, DEF_UP, HEALTH_DOWN or
        // CONST_DAMAGE, and HEALTH_UP take 1 to 4. Any other type, e.g. SPD_UP, falls back to
        // index 5, so six entries are needed.
        switch((SKILL_PARAM_TYPE)type)
        {
            case SKILL_PARAM_TYPE.ATK_DOWN:
            case SKILL_PARAM_TYPE.DEF_DOWN:
            case SKILL_PARAM_TYPE.ATK_DEF_DOWN:
            case SKILL_PARAM_TYPE.SPD_DOWN:
            case SKILL_PARAM_TYPE.CRT_DOWN:
            case SKILL_PARAM_TYPE.AVD_DOWN:
            case SKILL_PARAM_TYPE.GWAVE_DOWN:
            case SKILL_PARAM_TYPE.SKILL_STAMBY_TURN_UP:
            case SKILL_PARAM_TYPE.COMBO_RATE_DOWN:
            {
                return skillScreenEffects[0];
            }

            case SKILL_PARAM_TYPE.ATK_UP:
            {
                return skillScreenEffects[1];
            }

            case SKILL_PARAM_TYPE.DEF_UP:
            {
                return skillScreenEffects[2];
            }
            case SKILL_PARAM_TYPE.HEALTH_DOWN:
            case SKILL_PARAM_TYPE.CONST_DAMAGE:
            {
                return skillScreenEffects[3];
            }
            case SKILL_PARAM_TYPE.HEALTH_UP:
            {
                return skillScreenEffects[4];
            }
        }

        return skillScreenEffects[5];
    }

    private GameObject SelectTargetEffect(int type)
    {
        // Same grouping without a health-loss case: HEALTH_UP takes 3, and every other type,
        // HEALTH_DOWN and CONST_DAMAGE included, falls back to index 4.
        switch ((SKILL_PARAM_TYPE)type)
        {
            case SKILL_PARAM_TYPE.ATK_DOWN:
            case SKILL_PARAM_TYPE.DEF_DOWN:
            case SKILL_PARAM_TYPE.ATK_DEF_DOWN:
            case SKILL_PARAM_TYPE.SPD_DOWN:
            case SKILL_PARAM_TYPE.CRT_DOWN:
            case SKILL_PARAM_TYPE.AVD_DOWN:
            case SKILL_PARAM_TYPE.GWAVE_DOWN:
            case SKILL_PARAM_TYPE.SKILL_STAMBY_TURN_UP:
            case SKILL_PARAM_TYPE.COMBO_RATE_DOWN:
                {
                    return skillTargetEffects[0];
                }

            case SKILL_PARAM_TYPE.ATK_UP:
                {
                    return skillTargetEffects[1];
                }

            case SKILL_PARAM_TYPE.DEF_UP:
                {
                    return skillTargetEffects[2];
                }
            case SKILL_PARAM_TYPE.HEALTH_UP:
                {
                    return skillTargetEffects[3];
                }
        }

        return skillTargetEffects[4];
    }
}
