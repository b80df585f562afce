/*
 * Runs one battle scene, either a mission or a PvP match, as a per-frame state machine stored in
 * the static battleState. Start loads masters and registers dialogs, and StartMission waits for
 * them. It then has MakeTex build a texture atlas, SetBattleTexture apply it and SetUpData hand
 * party and enemy data to MonsterController. That controller's callback,
 * AfterMonsterControllerInit, prepares the clear animation, fever mode and effects, then confirms
 * the battle with the server. Each turn moves TIME_COUNT_FOR_TURN → AdvanceTurn → ATTACK →
 * WAITING_MONSTER_ANIMATION → DAMAGE, and CheckState sends play back to counting, to CLEAR_WAVE or
 * to GAME_OVER. End, retire, continue and PvP results go through server calls whose failure
 * dialogs retry with the same arguments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.lib;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using UnityEngine;
using Debug = Assets.Scripts.lib.Debug;

public class BattleController : MonoBehaviour
{
    /// <summary>
    /// Empty; setup runs in Start and Initialize, which Unity calls on the component rather than
    /// through this constructor.
    /// </summary>
    public BattleController()
    {
    }

    // battle state
    public enum BATTLE_STATE
    {
        /// <summary>
        /// Update moves straight to WAITING and starts the StartMission coroutine, so this state is
        /// handled exactly once per Initialize.
        /// </summary>
        START_MISSION,
        /// <summary>
        /// Entered from ChangeBattleStateToNaviComment or StateChangeOnWaveClear; Update lays out
        /// the current wave's monsters, starts the wave or boss intro and moves on to SET_UP in the
        /// same frame.
        /// </summary>
        NAVI_COMMENT,
        /// <summary>
        /// Idle state: Update does nothing here until StartBattle switches to TIME_COUNT_FOR_TURN.
        /// </summary>
        SET_UP,
        /// <summary>
        /// Update advances TurnController's frame counter while every monster is on standby, and
        /// AdvanceTurn picks the next actor when a turn changes.
        /// </summary>
        TIME_COUNT_FOR_TURN,
        /// <summary>
        /// Handled by WaitUserAction; this class never assigns it, and CheckState leaves it
        /// unchanged instead of dropping back to turn counting.
        /// </summary>
        WAITING_GWAVE_USER_ACTION,
        /// <summary>
        /// While set, CheckBattleStop returns true and Update does nothing; the iTween completion
        /// in ChangeToDamageState or the wave-clear Invoke moves it on.
        /// </summary>
        WAITING_MONSTER_ANIMATION,
        /// <summary>
        /// Update calls Attack every frame until an attacker and target are found.
        /// </summary>
        ATTACK,
        SKILL,
        /// <summary>
        /// Update calls DamageAndCheckMonsterStatus every frame until CheckState leaves this state,
        /// and hides both turn markers each time.
        /// </summary>
        DAMAGE,
        /// <summary>
        /// Mission play waits for all player mains to deactivate and then offers a continue; PvP
        /// plays the losing cut-in.
        /// </summary>
        GAME_OVER,
        /// <summary>
        /// Update waits for every enemy main to deactivate, then collects drops and later calls
        /// StateChangeOnWaveClear.
        /// </summary>
        CLEAR_WAVE,
        /// <summary>
        /// Only counts down the fever timer once the fever intro object has deactivated.
        /// </summary>
        FEVER_MODE,
        /// <summary>
        /// Leads to the fever finish, the PvP win cut-in or the clear animation, then parks in
        /// WAITING.
        /// </summary>
        CLEAR_MISSION,
        /// <summary>
        /// No-op state used while callbacks, cut-ins or dialogs decide what happens next.
        /// </summary>
        WAITING
    }

    /// <summary>
    /// Bundles the arguments of the end-mission request so that CallEndMissionApi can resend
    /// exactly the same values when the player chooses to retry after a failure.
    /// </summary>
    private class EndMissionInfo
    {
        /// <summary>
        /// False selects the losing branch in EndMission, which replaces the kaiju experience with
        /// MonsterController.GetExpOnLose for the current wave.
        /// </summary>
        public bool isMissionCleared;
        public List<long> kaijuIds;
        /// <summary>
        /// Built by MonsterController.CreateWaveMonsterDeadAlive and passed to the server
        /// unchanged.
        /// </summary>
        public string enemyIsDead;
        public bool isDestroyCleared;
        /// <summary>
        /// Seconds reported for destroy mode; the callers fall back to 40 when fever mode has no
        /// destroy info.
        /// </summary>
        public int destroyTime;
        public int destroyDamage;
        /// <summary>
        /// Receives the mission and destroy result dictionaries from the server response.
        /// </summary>
        public Action<Dictionary<string, long>, Dictionary<string, long>> onFinish;
    }

    /// <summary>
    /// Arguments of the end-PvP request, kept together so a retry resends the same win flag and HP
    /// sum.
    /// </summary>
    private class EndPvpInfo
    {
        /// <summary>
        /// Sent to the server as 1 or 0; LoseOnPvp leaves it false.
        /// </summary>
        public bool isPvpWin;
        /// <summary>
        /// Sum of the remaining enemy HP, taken from MonsterController.GetAllEnemyHpSum when the
        /// match ends.
        /// </summary>
        public int kaijuHpSum;
        public Action<EndPvpResult> onFinish;
    }

    /// <summary>
    /// Static so other components and the static CheckBattleStop can read it; because it survives
    /// scene reloads, Initialize resets it to START_MISSION.
    /// </summary>
    public static BATTLE_STATE battleState;
    /// <summary>
    /// Kept in step with Time.timeScale by SetPause and ReleasePause; while true Update does
    /// nothing.
    /// </summary>
    public static bool isOnPause;

    [SerializeField] private MonsterController mController;
    [SerializeField] private FeverModeController feverController;
    [SerializeField] private WaveStartAnimation waveStartAnimation;
    [SerializeField] private BattleStartAnimation battleStartAnimation;
    [SerializeField] private Grader2AttackBtn gRader;
    [SerializeField] private GameObject backGround;
    [SerializeField] private GameObject turnMarkPl;
    [SerializeField] private GameObject turnMarkNonPl;
    [SerializeField] private GameObject commonDamageNonPlPrefab;
    [SerializeField] private GameObject commonDamagePlPrefab;
    [SerializeField] private GameObject bossAnimObj;
    [SerializeField] private MissionClearAnimation clearAnim;
    [SerializeField] private GameObject guiObjects;
    [SerializeField] private GameObject feverInAnimObj;
    [SerializeField] private GameObject feverGUIObj;
    [SerializeField] private GateAnimation gateAnimation;
    [SerializeField] private UILabel waveMaxLabel;
    [SerializeField] private WaveNumAnimation waveNumAnimation;
    [SerializeField] private Dialog2 continueDialog;
    [SerializeField] private Dialog2 retireDialog;
    [SerializeField] private Dialog2 pauseDialog;
    [SerializeField] private Dialog2 optionDialog;
    [SerializeField] private DestroyRewardDialog feverResultDialog;
    [SerializeField] private UILabel comboLabel;
    [SerializeField] private BattleTutorialController tutrialController;
    [SerializeField] private Dialog2 paymentDialog;

    [SerializeField] private UIButton clrearButton;
    [SerializeField] private GameObject retireButton;
    [SerializeField] private UITexture autoBtnTex;
    [SerializeField] private UITexture fastBtnTex;
    [SerializeField] private UITexture pauseBtnTex;
    [SerializeField] private UITexture maskPartTex;
    [SerializeField] private UITexture coverPartTex;
    [SerializeField] private UITexture attBtnTex;
    [SerializeField] private UITexture basePartTex;
    [SerializeField] private UITexture pinTex;
    [SerializeField] private UITexture gaugeTex;
    [SerializeField] private UITexture comboBgTex;
    [SerializeField] private GameObject tutrialGuideObj;
    [SerializeField] private GameObject loadObjForInit;
    [SerializeField] private Dialog2 continueDialogForTutrial;
    [SerializeField] private PvpCutinAnimation pvpCutinAnimation;

    /// <summary>
    /// Optional; when null, GetNaviComment skips the comment and calls its callback at once.
    /// </summary>
    public NaviComment naviComment;

    //atlas
    private Texture2D atlas;

    /// <summary>
    /// Normalized rectangles inside atlas, keyed by download ids; filled by the MakeTex callback
    /// before SetBattleTexture reads it.
    /// </summary>
    private Dictionary<string, Rect> uvMap;
    /// <summary>
    /// Added in Start; Update returns early until it exists.
    /// </summary>
    private TurnController turnController;

    /// <summary>
    /// The monster taking the current action; null means the next Attack or WaitUserAction call
    /// must choose one.
    /// </summary>
    public Monster currentActiveMonster { get; set; }

    /// <summary>
    /// Static combo count shown in comboLabel and passed into player damage; Initialize resets it
    /// for each battle.
    /// </summary>
    public static int numCombo;
    /// <summary>
    /// Target of the current attack; the damage and avoid coroutines read it after their delay and
    /// then set it to null, which lets CheckState run.
    /// </summary>
    private Monster currentTargetMonster;
    /// <summary>
    /// Set by Continue from MonsterController.Continue; the GAME_OVER branch consumes it to resume
    /// turn counting.
    /// </summary>
    private bool isContinue;
    private CommunicationDataController comDataController;

    /// <summary>
    /// Static drop totals for the battle, reset in Initialize; Retire pays out 20% of the money
    /// total and 5% of the experience total.
    /// </summary>
    public static int dropMoneyPointSum;
    public static int dropKaijuExpPointSum;
    public static int dropGoldPointCurrentSum;
    public static int dropSTCurrentSum;

    /// <summary>
    /// Static, reset to 0 in Initialize.
    /// </summary>
    public static int rareDropBonus = 0;

    /// <summary>
    /// Elemental modifiers; Attack writes the same values as literals into currentElemStatus (4 for
    /// the forte element, -4 for the weak one, 0 otherwise).
    /// </summary>
    public const int ELEM_WEEK_RATE = -4;
    public const int ELEM_NOR_RATE = 0;
    public const int ELEM_FORTE_RATE = 4;

    public const int NUM_COMBO_MAX = 30;

    /// <summary>
    /// Sentinel meaning no attack result is pending. Other values of currentDamage: 0 or more is
    /// damage dealt, -1 is a miss, -2 is a player attack with no final release input.
    /// </summary>
    private const int CURRENT_DAMAGE_DEFAULT = -10;
    private int currentDamage = CURRENT_DAMAGE_DEFAULT;
    /// <summary>
    /// One-based wave index; CheckCanContinue sends it to the server minus one.
    /// </summary>
    private int numCurrentWave = 1;
    /// <summary>
    /// Serialized default; SetUpData replaces it with the mission's wave count but keeps this value
    /// in PvP.
    /// </summary>
    [SerializeField] private int numWaveMax = 1;
    /// <summary>
    /// Elemental modifier of the current attack: 4, -4 or 0, passed to the Attack and damage calls.
    /// </summary>
    private int currentElemStatus;
    /// <summary>
    /// Makes GAME_OVER show the continue dialog only once until a continue resets it.
    /// </summary>
    private bool alreadyShowedContinue;
    /// <summary>
    /// Records that the retire dialog was opened from the continue flow, so CancelRetire returns to
    /// the continue dialog instead of the pause dialog.
    /// </summary>
    private bool fromContinue;
    /// <summary>
    /// Delay in seconds before the common damage effect, damage numbers or avoid start; set to the
    /// attack effect's first timing plus 0.5.
    /// </summary>
    private float currentCommonEffectTiming;
    private GameApi gameApi;
    /// <summary>
    /// True from StartBattle until the wave is cleared; only then may Update run queued user
    /// actions.
    /// </summary>
    private bool isWaveInitialized;

    [SerializeField] private UILabel devLabel;
    private string devStr;
    /// <summary>
    /// Static; Initialize sets it from the scene change parameter and the end-PvP success and
    /// cancel paths clear it.
    /// </summary>
    public static bool isPvpMode = false;
    /// <summary>
    /// Attacker's attack value captured in Attack, because currentActiveMonster may be cleared
    /// before the damage coroutine uses it.
    /// </summary>
    private int currentAttackersAttackParam;
    public static string debugForSkillCheck;
    /// <summary>
    /// Opponent history fetched before PvP confirmation and used by the PvP start cut-in.
    /// </summary>
    private UserPvpHistoryData pvpDataEnemy;

    public GameObject scrollObj;
    public ScrollList[] scrollList;
    /// <summary>
    /// Year*10000 + month*100 + day as returned by the server or entered in OnClickBirthDay;
    /// OpenAgeDialog starts it at -1 to mean "not loaded yet".
    /// </summary>
    private int birthday;
    private int userAge;
    /// <summary>
    /// Monthly spending value passed to PaymentItems; -1 until GetCoinMonthly answers.
    /// </summary>
    private long useMonthly;

    public void Awake()
    {
    }

    /// <summary>
    /// Chooses the intro and loop tracks by wave count; it reads comDataController, so it needs
    /// Start to have assigned that by the time the fade-out callback runs.
    /// </summary>
    private void PlayBattleBGM()
    {
        if (SoundManager.Instance)
        {
            if (comDataController.numWaveMax != 1)
            {
                SoundManager.Instance.PlayBGMWithIntroAndLoop("bgm_0020", "bgm_0021", -0.25f);
            }
            else
            {
                SoundManager.Instance.PlayBGMWithIntroAndLoop("bgm_0030", "bgm_0031", -0.15f);
            }
        }
    }

    // set up
    private void Initialize()
    {
        // Loading overlay shown until CallConfirmMission or CallConfirmPvp reports success or
        // failure.
        loadObjForInit.SetActive(true);
        // A scene change parameter equal to "pvp" selects PvP mode, which also hides the retire
        // button; any other value, including null, means a normal mission.
        var key = SceneManager.sceneManager.ChangeParam;
        if (!string.IsNullOrEmpty(key) && string.Compare(key, "pvp") == 0)
        {
            BattleController.isPvpMode = true;
            retireButton.SetActive(false);
        }
        else
        {
            BattleController.isPvpMode = false;
            retireButton.SetActive(true);
        }

        // Constructed only for its side effects; the instance is not kept here, and Update reads
        // UserActionController.instance later.
        new UserActionController(null);
        // These statics outlive the scene, so every battle starts them from zero.
        BattleController.rareDropBonus = 0;
        dropMoneyPointSum = 0;
        dropKaijuExpPointSum = 0;
        numCombo = 0;
        dropGoldPointCurrentSum = 0;
        dropSTCurrentSum = 0;
        battleState = BATTLE_STATE.START_MISSION;
        if (SoundManager.Instance)
        {
            // The current BGM fades out and PlayBattleBGM starts the battle tracks as its
            // callback.
            SoundManager.Instance.StopBGMFadeout(1f, PlayBattleBGM);
        }

        // Groups the clear-background materials by name minus its last four characters, so several
        // materials that differ only in that suffix share one downloaded texture; null entries are
        // skipped.
        var sounds =
            (from mat in clearAnim.MissionClearBGRoot.TableMaterial
                where (mat != null)
                select new { mat, name = mat.name.Remove(mat.name.Length - 4) }).ToArray()
            .ToLookup(x => x.name)
            .ToDictionary(x => x.Key, x => x.ToArray());
        var nameList = sounds.Keys;
        var bundleDownloader = GetComponentInParent<AssetBundleDownloader>();

        // For each name that the download list contains, fetches the texture asynchronously and
        // assigns it to every material in that group; names not in the list keep their current
        // texture.
        SceneManager.ComManager.GetDownLoadList(download =>
        {
            foreach (var name in nameList)
            {
                if (!download.ContainsKey(name)) continue;
                var materials = sounds[name];
                Assets.Scripts.lib.Debug.Log("Loading:" + name);
                // Copied into a local so the completion log names this iteration's entry even with
                // compilers that share one foreach variable across closures.
                var n1 = name;
                bundleDownloader.GetTextureSS(download[name], res =>
                {
                    Assets.Scripts.lib.Debug.Log("Loading:" + n1 + " done.");
                    foreach (var t in materials)
                    {
                        t.mat.mainTexture = res;
                    }
                });
            }
        });

        //演出で指定したモンスターを使用するためクリアアニメが呼ばれる前にマスタ読み込みを行う
        SceneManager.ComManager.GetAllMissionList();

        // Makes sure a pause left over from an earlier scene does not freeze this battle.
        ReleasePause();
    }

    // Use this for initialization
    public void Start()
    {
        Assets.Scripts.lib.Debug.Log("batteleTime:start");
        // Initialize runs before the CommunicationDataController lookup, so anything it starts
        // must not need comDataController synchronously.
        Initialize();
        Assets.Scripts.lib.Debug.Log("batteleTime:check1");

        // Master loads are requested only when this object exists; StartMission then polls
        // Cache.IsPrepared for the same seven master names before continuing.
        GameObject comObj = GameObject.Find("CommunicationDataController");
        if (comObj)
        {
            comDataController = comObj.GetComponent<CommunicationDataController>();
            gameApi = SceneManager.ComManager.GameApi;
            Cache.ResetLoading();
            SceneManager.sceneManager.Comon.LoadMaster<KaijuGwaveMaster>("kaiju_gwave_master");
            SceneManager.sceneManager.Comon.LoadMaster<CharacterMaster>("character_master");
            SceneManager.sceneManager.Comon.LoadMaster<EffectMaster>("effect_master");
            SceneManager.sceneManager.Comon.LoadMaster<PowerCoreMaster>("power_core_master");
            SceneManager.sceneManager.Comon.LoadMaster<PowerCoreBonusPatternMaster>("power_core_bonus_pattern_master");
            SceneManager.sceneManager.Comon.LoadMaster<DownloadList2Master>("download_list_2_master");
            SceneManager.sceneManager.Comon.LoadMaster<SkillLevelMaster>("skill_level_master");
        }

        Debug.Log("batteleTime:check2");

        AddDialogs();

        Debug.Log("batteleTime:check3");

        // Added last; until it exists Update returns at once, so no state runs before this setup
        // is done.
        turnController = gameObject.AddComponent<TurnController>();
        Debug.Log("batteleTime:check4");
    }

    /// <summary>
    /// Registers every battle dialog hidden (false), so later ShowDialogAtName and
    /// CloseDialogAtName calls can find them by name.
    /// </summary>
    private void AddDialogs()
    {
        DialogManager.AddDialog(continueDialog, false);
        DialogManager.AddDialog(retireDialog, false);
        DialogManager.AddDialog(pauseDialog, false);
        DialogManager.AddDialog(optionDialog, false);
        DialogManager.AddDialog(feverResultDialog, false);
        DialogManager.AddDialog(paymentDialog, false);

        DialogManager.AddDialog(continueDialogForTutrial, false);
    }

    /// <summary>
    /// Applies the packed atlas to the background and the ten UI textures; it needs atlas and uvMap
    /// from MakeTex, and StartMission calls it only inside MakeTex's callback.
    /// </summary>
    private void SetBattleTexture()
    {
        UITexture backTex = backGround.transform.GetComponent<UITexture>();
        backTex.mainTexture = atlas;
        if (isPvpMode)
            backTex.uvRect = uvMap.ContainsKey("area_20001") ? uvMap["area_20001"] : new Rect();
        else
            backTex.uvRect = uvMap.ContainsKey(comDataController.PointMaster.BgFileName)
                ? uvMap[comDataController.PointMaster.BgFileName]
                : new Rect();

        var uiDic = new Dictionary<string, UITexture>
        {
            //auto
            {"btn_auto", autoBtnTex},
            //fast
            {"btn_fast", fastBtnTex},
            //pause
            {"btn_pause", pauseBtnTex},
            //mask
            {"mask_new", maskPartTex},
            //cover
            {"cover", coverPartTex},
            //attack
            {"attack_nomal", attBtnTex},
            //bese
            {"bese", basePartTex},
            //pin
            {"pin", pinTex},
            //gauge
            {"gauge_circle", gaugeTex},
            //combobg
            {"combo_gauge_bg", comboBgTex}
        };
        // The UI entries are read with the indexer, so each of the ten keys must be in uvMap;
        // MakeTex only packs names that the download master knows.
        foreach (var item in uiDic)
        {
            item.Value.mainTexture = atlas;
            item.Value.uvRect = uvMap[item.Key];
        }
    }

    /// <summary>
    /// Runs once per TIME_COUNT_FOR_TURN frame; when TurnController reports a turn change,
    /// AdvanceTurn picks the actor and usually moves to ATTACK.
    /// </summary>
    private void CountTimeForTurn()
    {
        turnController.AddFrameCounterForTurn();
        if (turnController.CheckChangingTurn())
        {
            AdvanceTurn();
        }
    }

    /// <summary>
    /// Called every frame in WAITING_GWAVE_USER_ACTION. The first call only picks the acting
    /// monster and returns. Later calls count the grader inputs that are not DEFAULT. A player
    /// monster needs ReleaseNum + 1 of them (ReleaseNum 2 needs 3 inputs) before the grader resets
    /// and the state moves on.
    /// </summary>
    private void WaitUserAction()
    {
        if (currentActiveMonster == null)
        {
            currentActiveMonster = mController.SelectActionMonster();
            return;
        }

        if (currentActiveMonster == null)
        {
            return;
        }

        Grader2AttackBtn.GOOD_NESS[] catchGood = gRader.GetGoodnessArray();

        string[] sss = new string[catchGood.Length];

        int next = 0;
        int count = 0;

        foreach (Grader2AttackBtn.GOOD_NESS tutt in catchGood)
        {
            sss[next] = "" + tutt;
            next++;

            if (tutt != Grader2AttackBtn.GOOD_NESS.DEFAULT)
            {
                count++;
            }
        }
        // A non-player monster has no G-wave master, so it continues without waiting for input.
        var ddd = currentActiveMonster as PlayerMonster;
        if (ddd != null && count < ddd.GWaveMaster.ReleaseNum + 1)
            return;

        gRader.ChangeToFirstAction();

        // With no pending result the attack is computed next; a pending one goes straight to
        // damage resolution.
        battleState = currentDamage == CURRENT_DAMAGE_DEFAULT ? BATTLE_STATE.ATTACK : BATTLE_STATE.DAMAGE;

        return;
    }

    /// <summary>
    /// Resolves one attack into currentDamage, then starts the dash animation or goes directly to
    /// DAMAGE. An empty attacker or target leaves the state at ATTACK, so the next frame tries
    /// again.
    /// </summary>
    private void Attack()
    {
        if (currentActiveMonster == null)
        {
            // In auto mode the attacker comes from the general selection; otherwise only enemy
            // monsters are chosen here.
            currentActiveMonster = Grader2AttackBtn.IsAutoMode
                ? mController.SelectActionMonster()
                : mController.SelectActionMonsterFromEnemy();
        }

        if (currentActiveMonster == null)
        {
            return;
        }

        bool isAttackersMonsterIsPl = currentActiveMonster is PlayerMonster;

        currentTargetMonster = mController.SelectTargetMonster(currentActiveMonster, isAttackersMonsterIsPl);
        if (currentTargetMonster == null)
            return;


        currentAttackersAttackParam = currentActiveMonster.AttackParam;
        currentElemStatus = 0;

        // The forte element is checked first, so an attacker whose forte and weak elements both
        // match the target gets +4.
        if (currentActiveMonster.CheckForteElement() == currentTargetMonster.Element)
        {
            currentElemStatus = 4;
        }
        else if (currentActiveMonster.CheckWeekElement() == currentTargetMonster.Element)
        {
            currentElemStatus = -4;
        }


        bool isCritical;
        float animPt;
        if (isAttackersMonsterIsPl)
        {
            // For player attacks, the catch grade and the last release grade give a penalty that
            // scales the target's avoid value, truncated to an int; for example avoid 30 and
            // penalty 0.5 give 15. A hit status of 1 or more is critical, 0 or more is a hit, and
            // below 0 is a miss.
            Grader2AttackBtn.GOOD_NESS catchGood = gRader.GetCatchGoodness();
            var relaseGood = gRader.GetReleaseGoodness();

            var penalty = mController.CheckAvoidPenalty(catchGood, relaseGood[relaseGood.Length - 1]);
            var avoidWithPenalty = (int) (currentTargetMonster.AvoidParam*penalty);
            var hitStatus = mController.CheckHitStatus(currentActiveMonster.GetCriticalParamWithBonus(), avoidWithPenalty);
            isCritical = hitStatus >= 1;
            if (isCritical)
            {
                Assets.Scripts.lib.Debug.Log("crt");
            }
            // Critical hits pass 0.2 to SetActivateTimer at the end of the attack.
            animPt = isCritical ? 0.2f : 0f;
            
            // The last release grade decides before the hit roll: DEFAULT always gives -2, even
            // when the roll hit. Otherwise a hit computes damage from the grades and combo, and a
            // miss gives -1.
            if (hitStatus >= 0 && relaseGood[relaseGood.Length - 1] != Grader2AttackBtn.GOOD_NESS.DEFAULT)
            {
                currentDamage = currentActiveMonster.Attack(catchGood, relaseGood, numCombo, isCritical, currentElemStatus);
            }
            else if(relaseGood[relaseGood.Length - 1] == Grader2AttackBtn.GOOD_NESS.DEFAULT)
            {
                currentDamage = -2;
            }
            else
            {
                currentDamage = -1;                
            }


            Debug.Log("___________________avoidParam = " + currentTargetMonster.AvoidParam);
            Debug.Log("___________________penalty = " + penalty);
            Debug.Log("___________________avoidWithPenalty = " + avoidWithPenalty);

        }
        else
        {
            // Enemy attacks use the target's unmodified avoid value and no grader input.
            var hitStatus = mController.CheckHitStatus(currentActiveMonster.GetCriticalParamWithBonus(),                currentTargetMonster.AvoidParam);
            isCritical = hitStatus >= 1;
            if (isCritical)
            {
                Assets.Scripts.lib.Debug.Log("crt");
            }
            animPt = isCritical ? 0.2f : 0f;
            if (hitStatus >= 0)
            {
                currentDamage = currentActiveMonster.Attack(isCritical, currentElemStatus);
            }
            else
            {
                currentDamage = -1;
            }
        }

        // CreateCommonDamageEffect reads this flag later to choose the screen shake strength.
        currentTargetMonster.DamageIsCritical = isCritical;

        var orgPos = currentTargetMonster.transform.localPosition;

        // The attacker dashes to 200 units short of the target's local x, on the lower-x side for
        // player attackers and the higher-x side for enemy attackers.
        var dirScalar = isAttackersMonsterIsPl ? -200 : 200;
        var destX = orgPos.x + dirScalar;

        // Hits and misses (-1 and above) play the dash; -2 skips the animation and resolves at
        // once.
        if (currentDamage >= -1) //avoid
        {
            mController.HideNonFeatureMonsters(currentActiveMonster, currentTargetMonster);
            currentActiveMonster.OnAction = true;
            currentActiveMonster.PlayMoveSe();
            // Move time scales with Grader2AttackBtn.timeRate. On completion iTween calls
            // ChangeToDamageState on this object with [attacker, target], so that method's name
            // and parameter must keep matching this hash.
            iTween.MoveTo(currentActiveMonster.gameObject, iTween.Hash(
                "x", destX,
                "y", orgPos.y,
                "time", (0.2f*Grader2AttackBtn.timeRate),
                "islocal", true,
                "easetype", iTween.EaseType.easeOutSine,
                "oncompletetarget", gameObject,
                "oncomplete", "ChangeToDamageState",
                "oncompleteparams", new[] {currentActiveMonster, currentTargetMonster}
            ));
            // Freezes Update through CheckBattleStop until ChangeToDamageState's effect callback
            // sets DAMAGE.
            battleState = BATTLE_STATE.WAITING_MONSTER_ANIMATION;
        }
        else
        {
            battleState = BATTLE_STATE.DAMAGE;
        }

        currentActiveMonster.SetActivateTimer(animPt);
    }

    /// <summary>
    /// iTween completion handler; monsters[0] is the attacker and monsters[1] the target. It picks
    /// one attack animation at random among those with an effect id. Random.Range(int, int)
    /// excludes its upper bound, so n = 2 + the optional ids set gives 1..n-1; with both optional
    /// ids set n is 4, giving animations 1 to 3, and with neither it is always animation 1.
    /// </summary>
    private void ChangeToDamageState(Monster[] monsters)
    {
        var kaijuMaster = monsters[0].KaijuMaster;
        var charaMaster = MonsterController.SearchCharacterMaster(kaijuMaster);
        if (charaMaster == null)
            throw new Exception("CharaMaster not found");


        long ssId = 0;
        Monster.ANIMATION_INDEX animIdx = Monster.ANIMATION_INDEX.ATTACK_1;
        var n = 2;
        n += (charaMaster.AttackEffectMasterId1 ?? 0) > 0 ? 1 : 0;
        n += (charaMaster.AttackEffectMasterId2 ?? 0) > 0 ? 1 : 0;
        int animetionNum = UnityEngine.Random.Range(1, n);
        switch (animetionNum)
        {
            case 1:
                animIdx = Monster.ANIMATION_INDEX.ATTACK_1;
                ssId = charaMaster.AttackEffectMasterId0;
                break;
            case 2:
                animIdx = Monster.ANIMATION_INDEX.ATTACK_2;
                ssId = charaMaster.AttackEffectMasterId1 ?? 0;
                break;
            case 3:
                animIdx = Monster.ANIMATION_INDEX.ATTACK_3;
                ssId = charaMaster.AttackEffectMasterId2 ?? 0;
                break;
        }

        // On a hit the attack effect plays on the attacker against the target's sprite object. On
        // a miss or a -2 result only the effect's first timing is read, so the avoid waits as long
        // as a hit would. Both paths set DAMAGE inside the callback, so Update stays frozen until
        // it fires.
        if (currentDamage >= 0)
        {
            EffectController.instance.StartEffects(ssId, monsters[0].SsObject, time =>
                    {
                        // The damage effect and numbers start 0.5 seconds after the effect's first
                        // timing.
                        currentCommonEffectTiming = time + 0.5f;
                        monsters[0].StartAnimation(animIdx, 1, 0, 1f,
                            obj =>
                            {
                                // When the attack animation finishes, the monsters hidden for the
                                // close-up reappear and the attacker returns to its original
                                // position.
                                mController.AppearNonFeatureMonsters(monsters[0], monsters[1]);
                                monsters[0].MoveToOriginalPos();
                                return true;
                            });
                        battleState = BATTLE_STATE.DAMAGE;
                    }
                , new[] {monsters[1].SsObject});
        }
        else
        {
            EffectController.instance.GetFirstEffectTimming(ssId, timing =>
            {
                currentCommonEffectTiming = timing + 0.5f;
                monsters[0].StartAnimation(animIdx, 1, 0, 1f,
                            obj =>
                            {
                                mController.AppearNonFeatureMonsters(monsters[0], monsters[1]);
                                monsters[0].MoveToOriginalPos();
                                return true;
                            });
                battleState = BATTLE_STATE.DAMAGE;
            });
        }
    }

    /// <summary>
    /// Waits with scaled time, so a pause stretches the delay. It spawns the shared hit effect at
    /// the target's "reaction_1" child. It then clears the current attacker and target, which ends
    /// the DAMAGE phase on the next frame, and ticks skill standby and effect turns once.
    /// </summary>
    private IEnumerator CreateCommonDamageEffect(GameObject effectPrefab, Transform currentTargetTransform, float delay)
    {
        yield return new WaitForSeconds(delay);
        BattleShaker.instance.StartOnAttack(currentTargetMonster.DamageIsCritical);

        var effect = (GameObject) Instantiate(effectPrefab);
        var effectTransform = effect.transform;
        effectTransform.parent = currentTargetTransform;
        var target = currentTargetMonster.SsObject.FindDeep("reaction_1").transform;
        var pos = target.position;
        effectTransform.position = pos;
        effectTransform.SetLocalScale(1, 1, 1);

        currentTargetMonster = null;
        currentActiveMonster = null;

        mController.DecSkillStandbyTurn();

        SkillManager.instance.DecEffectiveTurn();

        yield break;
    }

    /// <summary>
    /// First DAMAGE frame: starts the hit or miss coroutines and resets currentDamage to the
    /// sentinel. Later frames find the target still set and the sentinel, so they do nothing until
    /// a coroutine clears the target; the next frame then calls CheckState, which picks the
    /// following state.
    /// </summary>
    private void DamageAndCheckMonsterStatus() //check
    {
        if (currentTargetMonster == null)
        {
            CheckState();
            return;
        }

        if (currentDamage >= 0)
        {
            // Defend returns the target's health value before the hit, which the damage coroutine
            // receives together with the damage.
            int currentHealthParam = currentTargetMonster.Defend();
            if (currentTargetMonster is NonPlayerMonster)
            {
                StartCoroutine(CreateCommonDamageEffect(commonDamageNonPlPrefab,
                    currentTargetMonster.transform, currentCommonEffectTiming));
            }
            else
            {
                StartCoroutine(CreateCommonDamageEffect(commonDamagePlPrefab,
                    currentTargetMonster.transform, currentCommonEffectTiming));
            }
            StartCoroutine(currentTargetMonster.DamageOnNormalAttack(currentAttackersAttackParam, currentDamage,
                currentHealthParam, currentElemStatus,currentCommonEffectTiming));
        }
        else if (currentDamage == -1)
        {
            // A miss plays the avoid reaction after the same delay that a hit would use.
            StartCoroutine(Avoid(currentCommonEffectTiming));
        }
        else if (currentDamage != CURRENT_DAMAGE_DEFAULT)
        {
            currentTargetMonster = null;
            currentActiveMonster = null;

            mController.DecSkillStandbyTurn();

            SkillManager.instance.DecEffectiveTurn();
        }

        // Reset after every branch, so later frames in this state do not start the effects again.
        currentDamage = CURRENT_DAMAGE_DEFAULT;
    }

    /// <summary>
    /// After the delay, plays the avoid sound and reaction, clears the current pair and ticks skill
    /// turns, matching the end of CreateCommonDamageEffect.
    /// </summary>
    private IEnumerator Avoid(float delay)
    {
        yield return new WaitForSeconds(delay);
        SoundManager.Instance.PlaySE("30013");
        currentTargetMonster.Avoid();
        currentTargetMonster = null;
        currentActiveMonster = null;

        mController.DecSkillStandbyTurn();

        SkillManager.instance.DecEffectiveTurn();

        yield break;
    }

    /// <summary>
    /// Does nothing while a swap is running. For each slot index, a living main or sub ends the
    /// defeat check; the battle is lost when the loop reaches index numPlMonster - 1 with every
    /// slot so far dead. With three mains that means all of slots 0 to 2 are dead in both main and
    /// sub. Player defeat is checked before the enemy side, so it wins when both sides are wiped
    /// out.
    /// </summary>
    public void CheckState() //check
    {
        if (MonsterController.isOnSwap) return;
        var plMains = mController.MainMembersPl;
        var plSubs = mController.SubMembersPl;
        var numPlMonster = plMains.Length;
        for (int i = 0; i < 3; i++) //check every time
        {
            if (plMains[i].IsAlive())
                break;
            if (plSubs[i].IsAlive())
                break;
            if (i >= numPlMonster - 1)
            {
                battleState = BATTLE_STATE.GAME_OVER;

                return;
            }
        }

        var nonPlMains = mController.MainMembersNonPl;
        var nonPlSubs = mController.SubMembersNonPl;

        // Any living enemy, main or sub, returns the battle to turn counting; none left means the
        // wave is cleared.
        if (nonPlMains.Any(m => m.IsAlive()))
        {
            if (battleState != BATTLE_STATE.WAITING_GWAVE_USER_ACTION)
            {
                battleState = BATTLE_STATE.TIME_COUNT_FOR_TURN;
            }

            return;
        }
        if (nonPlSubs.Any(m => m.IsAlive()))
        {
            if (battleState != BATTLE_STATE.WAITING_GWAVE_USER_ACTION)
            {
                battleState = BATTLE_STATE.TIME_COUNT_FOR_TURN;
            }

            return;
        }

        battleState = BATTLE_STATE.CLEAR_WAVE;
    }

    /// <summary>
    /// Same decision as CheckState, but it waits frame by frame for a swap to finish instead of
    /// returning without a result.
    /// </summary>
    public IEnumerator CheckStateCoroutine()
    {
        while (MonsterController.isOnSwap)
        {
            yield return null;
        }
        var plMains = mController.MainMembersPl;
        var plSubs = mController.SubMembersPl;
        var numPlMonster = plMains.Length;
        for (int i = 0; i < 3; i++) //check every time
        {
            if (plMains[i].IsAlive())
                break;
            if (plSubs[i].IsAlive())
                break;
            if (i >= numPlMonster - 1)
            {
                battleState = BATTLE_STATE.GAME_OVER;

                yield break;
            }
        }

        var nonPlMains = mController.MainMembersNonPl;
        var nonPlSubs = mController.SubMembersNonPl;

        if (nonPlMains.Any(m => m.IsAlive()))
        {
            if (battleState != BATTLE_STATE.WAITING_GWAVE_USER_ACTION)
            {
                battleState = BATTLE_STATE.TIME_COUNT_FOR_TURN;
            }

            yield break;
        }
        if (nonPlSubs.Any(m => m.IsAlive()))
        {
            if (battleState != BATTLE_STATE.WAITING_GWAVE_USER_ACTION)
            {
                battleState = BATTLE_STATE.TIME_COUNT_FOR_TURN;
            }

            yield break;
        }

        battleState = BATTLE_STATE.CLEAR_WAVE;
    }

    /// <summary>
    /// True on the last wave or beyond; numCurrentWave is one-based.
    /// </summary>
    private bool CheckClearMission()
    {
        if (numCurrentWave >= numWaveMax)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Ends the intro and starts turn counting. The local bossAnimObj is the battle-start
    /// animation's object and hides the field of the same name. Wave 1 checks for the tutorial and
    /// later waves show the floor number. isWaveInitialized then lets Update run queued user
    /// actions.
    /// </summary>
    public void StartBattle()
    {
        var bossAnimObj = battleStartAnimation.gameObject;

        bossAnimObj.SetActive(false);
        battleState = BATTLE_STATE.TIME_COUNT_FOR_TURN;

        if (numCurrentWave != 1)
        {
            waveNumAnimation.StartNextFloorAnimation(numCurrentWave);
        }
        else
        {
            tutrialController.CheckAndStartTutrial();
        }
        isWaveInitialized = true;
    }


    /// <summary>
    /// Last wave of a multi-wave mission: switches to the single-wave BGM pair after a one-second
    /// fade, shows the boss animation and starts the battle 7 × timeRate seconds later; Invoke uses
    /// scaled time, so a pause delays it.
    /// </summary>
    private void StartBossApearAnimation()
    {
        if (SoundManager.Instance)
        {
            SoundManager.Instance.StopBGMFadeout(1f,
                () => { SoundManager.Instance.PlayBGMWithIntroAndLoop("bgm_0030", "bgm_0031", -0.15f); });
        }

        bossAnimObj.SetActive(true);
        Invoke("StartBattle", 7f * Grader2AttackBtn.timeRate);
    }

    /// <summary>
    /// One-wave missions show the boss animation and then play the battle-start animation, whose
    /// end leads to StartBattle, instead of calling StartBattle directly.
    /// </summary>
    private void StartBossApearAnimationOnOneWaveMission()
    {
        bossAnimObj.SetActive(true);
        Invoke("ActivateBattleStartAnimObj", 7f * Grader2AttackBtn.timeRate);
    }

    private void ActivateBattleStartAnimObj()
    {
        battleStartAnimation.Activate();
    }

    /// <summary>
    /// Update skips the frame whenever any of these is true: a skill, a swap, a tag-change
    /// animation, a tutorial action, a monster animation or a pause.
    /// </summary>
    public static bool CheckBattleStop()
    {
        return
            SkillManager.instance.isOnSkill ||
            MonsterController.isOnSwap ||
            TagChangeEffectController.isOnAnimation ||
            BattleTutorialController.isOnBattleTutrialAction ||
            battleState == BATTLE_STATE.WAITING_MONSTER_ANIMATION ||
            isOnPause;
    }

    /// <summary>
    /// Runs after the kaiju master dictionary is ready. The grader is sized for the largest
    /// ReleaseNum among the distinct G-wave masters of the party; for ReleaseNum values 1, 3 and 2
    /// it gets 3. Then the player and enemy id maps are built and MonsterController is initialized.
    /// </summary>
    private void SetUpData()
    {
        var gwaveMasters = Cache.GetMaster<KaijuGwaveMaster>("kaiju_gwave_master").ToDictionary(x => x.KaijuGwaveMasterId);
        SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary(kaiju =>
        {
            var kaijuGwaveMasters = comDataController.PartyMember.Where(x => x != null).Select(x => x.KaijuMasterId)
                .Distinct()
                .Select(x => kaiju[x])
                .Select(x => x.KaijuGwaveMasterId)
                .Distinct()
                .Select(x => gwaveMasters[x]);

            var maxRelease = 0;
            foreach (var gwave in kaijuGwaveMasters)
            {
                maxRelease = maxRelease > gwave.ReleaseNum ? maxRelease : gwave.ReleaseNum;
            }

            gRader.Initialize(maxRelease);

            numWaveMax = !isPvpMode ? comDataController.numWaveMax : numWaveMax;
            waveMaxLabel.text = "" + numWaveMax;
            waveStartAnimation.SetmaxWaveNum(numWaveMax);

            clearAnim.SetPointName(isPvpMode ? "大決闘場" : comDataController.PointMaster.Name);

            var plMembers = comDataController.PartyMember;
            // Maps party slot index to KaijuMasterId and drops empty slots; a party [A, null, B,
            // …] gives {0: A, 2: B}.
            Dictionary<long, long> plPartyKaijuIdList = plMembers.Select((userKaiju, i) => new {i, KaijuMasterId = userKaiju == null ? 0 : userKaiju.KaijuMasterId})
                .Where(x => x.KaijuMasterId != 0)
                .ToDictionary(x => (long)x.i, x => x.KaijuMasterId);

            CommunicationDataController.EnemyInfo[] enemysMain;
            CommunicationDataController.EnemyInfo[] enemysSub;

            PvpConfirmResult[] pvpEnemyMain;
            PvpConfirmResult[] pvpEnemySub;

            enemysMain = comDataController.enemyMainMembers;
            enemysSub = comDataController.enemySubMembers;

            pvpEnemyMain = comDataController.pvpEnemyMainMember;
            pvpEnemySub = comDataController.pvpEnemySubMember;

            // Enemy keys are wave*10 + slot for mains and that value + 3 for subs, so wave 2 slot
            // 1 is 21 and its sub 24. Mission arrays are flat, with index (wave - 1)*3 + slot, so
            // wave 2 slot 1 reads index 4. PvP reads the same three entries for every wave. A
            // duplicate key would make Add throw.
            Dictionary<long, long> enemyPlPartyKaijuIdList = new Dictionary<long, long>();

            if (isPvpMode)
            {
                for (int j = 1; j <= numWaveMax; j++)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        int id = j * 10 + i;

                        if (pvpEnemyMain[i]!=null)
                        {
                            var kid = pvpEnemyMain[i].userKaiju.KaijuMasterId;
                            enemyPlPartyKaijuIdList.Add(id, kid);
                        }

                        id+=3;

                        if (pvpEnemySub[i]!=null)
                        {
                            var kid = pvpEnemySub[i].userKaiju.KaijuMasterId;
                            enemyPlPartyKaijuIdList.Add(id, kid);
                        }
                    }
                }
            }
            else
            {
                for (var j = 1; j <= numWaveMax; j++) //number of wave
                {
                    for (int i = 0; i < 3; i++)
                    {
                        int id = j*10 + i;
                        int num = (j - 1)*3 + i;

                        if (enemysMain[num]!=null)
                        {
                            long kid = enemysMain[num].enemyMaster.KaijuMasterId;
                            enemyPlPartyKaijuIdList.Add(id, kid);
                        }

                        id+=3;

                        if (enemysSub[num]!=null)
                        {
                            long kid = enemysSub[num].enemyMaster.KaijuMasterId;
                            enemyPlPartyKaijuIdList.Add(id, kid);
                        }
                    }
                }
            }

            // Skill setup is done before MonsterController.Initialize receives the party.
            SkillManager.instance.SetUp();
            MonsterParamConverter paramConverter =
                comDataController.GetComponentInChildren<MonsterParamConverter>();
            comDataController.allPowerCoreMaster = Cache.GetMaster<PowerCoreMaster>("power_core_master");
            PowerCoreBonusPatternMaster[] allPowerBonusMaster = Cache.GetMaster<PowerCoreBonusPatternMaster>("power_core_bonus_pattern_master");
            // Party slots 0 to 2 are the main members and 3 to 5 the subs, so PartyMember must
            // have at least six entries.
            Ixvorio.GProject.Client.Models.UserKaiju[] mainPartyKaijuTrifid = new Ixvorio.GProject.Client.Models.UserKaiju[3]
                {plMembers[0], plMembers[1], plMembers[2]};
            Ixvorio.GProject.Client.Models.UserKaiju[] subPartyKaijuTrifid = new Ixvorio.GProject.Client.Models.UserKaiju[3]
                {plMembers[3], plMembers[4], plMembers[5]};
            var userPowerCoreList = MakeUserPowerCoreList(SceneManager.ComManager.UserPowerCoreList,
                comDataController.FriendPowerCoreList);
            
            Debug.Log("batteleTime:check7");
            //攻撃力とかを含めたコントロールクラス初期化
            int allWaveNum = comDataController.numWaveMax;
            mController.Initialize(mainPartyKaijuTrifid, subPartyKaijuTrifid, enemysMain, enemysSub,
                comDataController.pvpEnemyMainMember, comDataController.pvpEnemySubMember,
                plPartyKaijuIdList, enemyPlPartyKaijuIdList, userPowerCoreList, allPowerBonusMaster, paramConverter,
                allWaveNum, AfterMonsterControllerInit);
        });
    }

    /// <summary>
    /// Returns the user's list as it is when there is no friend list; otherwise returns a new list
    /// with the user's arrays followed by the friend's, keeping PowerCoreParam and
    /// UserPowerCoreData in the same order.
    /// </summary>
    private UserPowerCoreList MakeUserPowerCoreList(UserPowerCoreList userPowerCoreList,
        UserPowerCoreList friendPowerCoreList)
    {
        if (friendPowerCoreList == null)
        {
            return userPowerCoreList;
        }

        UserPowerCoreList retUserPowerCoreList = new UserPowerCoreList();

        List<PowerCoreMaster> powerCoreParamList = new List<PowerCoreMaster>();
        powerCoreParamList.AddRange(userPowerCoreList.PowerCoreParam);
        powerCoreParamList.AddRange(friendPowerCoreList.PowerCoreParam);

        List<UserPowerCore> userPowerCoreDataList = new List<UserPowerCore>();
        userPowerCoreDataList.AddRange(userPowerCoreList.UserPowerCoreData);
        userPowerCoreDataList.AddRange(friendPowerCoreList.UserPowerCoreData);

        retUserPowerCoreList.PowerCoreParam = powerCoreParamList.ToArray();
        retUserPowerCoreList.UserPowerCoreData = userPowerCoreDataList.ToArray();

        return retUserPowerCoreList;
    }

    /// <summary>
    /// Callback from MonsterController.Initialize. It checks the clear animation, the leader and
    /// the leader's master, builds the leader for the clear animation and initializes fever mode.
    /// It then loads effects for every kaiju in the battle and finally confirms the battle with the
    /// server.
    /// </summary>
    private void AfterMonsterControllerInit()
    {
        Debug.Log("batteleTime:check8");
        PlayerMonster leader = mController.GetLeader();

        if (clearAnim == null)
        {
            throw new NullReferenceException("clearAnim == null");
        }
        if (leader == null)
        {
            throw new NullReferenceException("leader == null");
        }
        if (leader.KaijuMaster == null)
        {
            throw new NullReferenceException("leader.KaijuMaster == null");
        }
        SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary(kaiju =>
        {
            StartCoroutine(clearAnim.CreateLeaderkaiju(leader.KaijuMaster.KaijuMasterId,
                leader.KaijuMaster.CharacterMasterId, kaiju));
            var info = comDataController.destroyInfo;
            if (info != null)
            {
                // With destroy info, fever mode gets the leader's id and attack value plus the
                // shared atlas; without it, fever mode uses its parameterless setup.
                feverController.Initialize(leader.KaijuMaster.KaijuMasterId, leader.AttackParam, comDataController.destroyInfo, atlas, uvMap);
                DebugInfo.SetMethodCheckText("feverController.Initialize(~~~)");
            }
            else
            {
                feverController.Initialize();
                DebugInfo.SetMethodCheckText("feverController.Initialize()");
            }
            SceneManager.sceneManager.CacheMaster.GetSkillListMasterDictionary(skillList =>

            SceneManager.sceneManager.CacheMaster.GetCharacterMasterDictionary(characters =>
            {
                var enemyInfoDic = comDataController.PartyMember.Where(x => x != null).Select(x => x.KaijuMasterId)
                    .Select(x => kaiju[x]).ToList();
                // list is the same List instance as enemyInfoDic, so adding the enemies here also
                // extends enemyInfoDic; the skill and character sets below therefore cover both
                // the party and all enemies.
                var list = enemyInfoDic;
                if (isPvpMode)
                {
                    list.AddRange(
                        mController.GetAllEnemysKaijuMasterIdForPvp().Select(x => kaiju[x])
                    );
                }
                else
                {
                    list.AddRange(
                        mController.GetAllEnemysKaijuMasterId().Select(x => kaiju[x])
                    );
                }
            

            // Distinct removes repeated skill masters so ToDictionary gets each SkillListMasterId
            // once.
            var skillIds = enemyInfoDic.Select(x => x.SkillListId)
                .Select(x=>skillList[x])
                .Distinct();
            var charaIds = enemyInfoDic.Select(km => MonsterController.GetCharaKey(km.CharacterMasterId, km.VariationId))
                .ToList();
            var crts = charaIds
                .Select(x=>characters[x]);
            
            // Effects are prepared before confirmation; the callback fetches the opponent's
            // history first in PvP, because the PvP start cut-in needs pvpDataEnemy.
            EffectController.instance.Initialize(skillIds.ToDictionary(x => x.SkillListMasterId), crts.ToArray(),
                null, () =>
                {
                Debug.Log("batteleTime:check9");
                    if (isPvpMode)
                    {
                        SceneManager.ComManager.GameApi.GetPvpHistoryAndUserData(comDataController.enemyUserId, res =>
                        {
                            pvpDataEnemy = res;
                            CallConfirmPvp();
                        }, error =>
                        {
                            DialogManager.ShowCommonDialogWithConnectionErrorTemplate();
                        });
                    } else CallConfirmMission();
                });
            })
            );

        });
    }

    /// <summary>
    /// pos 0 is used before the first wave and 1 after the clear; onFinish always runs, with or
    /// without a navigator comment.
    /// </summary>
    private void GetNaviComment(long pointId, int pos, Action onFinish)
    {
        if (naviComment != null)
        {
            naviComment.Set(pointId, pos, true, () => { onFinish(); });
        }
        else
        {
            onFinish();
        }
    }

    /// <summary>
    /// Success hides the loader, shows the opening navigator comment and starts the gate animation.
    /// Known errors are matched by their exact server message; any other error offers a retry that
    /// shows the loader again and calls this method recursively, while cancel leaves for scene "2".
    /// </summary>
    private void CallConfirmMission()
    {
        SceneManager.ComManager.GameApi.ConfirmMission(result =>
        {
        Debug.Log("batteleTime:check10");
            loadObjForInit.SetActive(false);

            GetNaviComment(comDataController.PointMaster.PointMasterId, 0, () => { gateAnimation.StartHandleTweenOnFirstTime(); });
        }, error =>
        {
            loadObjForInit.SetActive(false);
            switch (error.ErrorMessage)
            {
                case "confirm mission not start mission":
                    DialogManager.ShowCommonDialogWithConnectionErrorTemplate(() =>
                    {
                        SceneManager.sceneController.SetNextScene("2");
                    });
                    break;
                case "confirm mission under st":
                    DialogManager.ShowCommonDialogOneButton(
                        title: "スタミナ不足",
                        body: "スタミナが足りませんでした。ミッショントップに戻ります。",
                        onOk: () =>
                        {
                            SceneManager.sceneController.SetNextScene("2");
                        }
                    );
                    break;
                default:
                    DialogManager.ShowCommonDialog(
                        title: "確認",
                        body: "通信に失敗しました。再度通信しますか？",
                        onOk: () =>
                        {
                            loadObjForInit.SetActive(true);
                            CallConfirmMission();
                        },
                        onCancel: () =>
                        {
                            SceneManager.sceneController.SetNextScene("2");
                        }
                    );
                    break;
            }
        });
    }

    /// <summary>
    /// Same flow as CallConfirmMission for PvP, without a navigator comment; only the BP shortage
    /// message gets its own dialog.
    /// </summary>
    private void CallConfirmPvp()
    {
        SceneManager.ComManager.GameApi.ConfirmPvp(result =>
        {
        Debug.Log("batteleTime:check10");
            loadObjForInit.SetActive(false);
            gateAnimation.StartHandleTweenOnFirstTime();
        }, error =>
        {
            loadObjForInit.SetActive(false);
            switch (error.ErrorMessage)
            {
                case "confirm pvp under pvp_st":
                    DialogManager.ShowCommonDialogOneButton(
                        title: "BP不足",
                        body: "BPが足りませんでした。ミッショントップに戻ります。",
                        onOk: () => { SceneManager.sceneController.SetNextScene("2"); }
                    );
                    break;
                default:
                    loadObjForInit.SetActive(false);
                    DialogManager.ShowCommonDialog(
                        title: "確認",
                        body: "通信に失敗しました。再度通信しますか？",
                        onOk: () =>
                        {
                            loadObjForInit.SetActive(true);
                            CallConfirmPvp();
                        },
                        onCancel: () => { SceneManager.sceneController.SetNextScene("2"); }
                    );
                    break;
            }
        });
    }

    // for every frame called
    public void Update()
    {
        if (turnController == null)
            return;
        if (CheckBattleStop())
            return;

        if (isWaveInitialized)
        {
            // A queued user action runs only while all monsters are on standby, and it takes the
            // whole frame.
            if (mController.CheckAllMonsterStandby() && UserActionController.instance.DoAction())
            {
                return;
            }
        }

        comboLabel.text = (numCombo == 0) ? "" : "" + numCombo + "Combo!!";

        switch (battleState)
        {
            case BATTLE_STATE.START_MISSION:
                // Switching to WAITING before starting the coroutine keeps this case from starting
                // a second StartMission on the next frame.
                battleState = BATTLE_STATE.WAITING;

                StartCoroutine(StartMission());
                break;
            case BATTLE_STATE.NAVI_COMMENT://when start
                bool isWaiting = false;
                if (isWaiting)
                {
                    return;
                }

                // The wave's monsters are laid out before the intro animation that reveals them.
                mController.SetUpWaveMonsters(numCurrentWave);

                if (numWaveMax != 1)
                {
                    //numCurrentWaveによって呼び出す関数を変更
                    if (numCurrentWave == 1)
                    {
                        waveStartAnimation.SetOnFinish(new EventDelegate.Callback(battleStartAnimation.Activate));
                    }
                    else if (numCurrentWave == numWaveMax)
                    {
                        waveStartAnimation.SetOnFinish(new EventDelegate.Callback(StartBossApearAnimation));
                    }
                    else
                    {
                        waveStartAnimation.SetOnFinish(new EventDelegate.Callback(StartBattle));
                    }

                    //アニメーションスタート
                    waveStartAnimation.StartAnimation(numCurrentWave);
                }
                else
                {
                    if (isPvpMode)
                    {
                        pvpCutinAnimation.StartPvpStartCutinAnimation(comDataController.pvpPlayersHistry,
                            pvpDataEnemy, mController.GetLeader(),
                            mController.MainMembersNonPl[0], ActivateBattleStartAnimObj);
                    }
                    else StartBossApearAnimationOnOneWaveMission();
                }


                // Every intro path ends in StartBattle, which moves SET_UP on to turn counting.
                battleState = BATTLE_STATE.SET_UP;
                break;
            case BATTLE_STATE.SET_UP:
                break;
            case BATTLE_STATE.TIME_COUNT_FOR_TURN:
                // No frames are counted while any monster is still busy, so turns do not advance
                // during actions.
                if (mController.CheckAllMonsterStandby())
                {
                    CountTimeForTurn();
                }
                break;
            case BATTLE_STATE.WAITING_GWAVE_USER_ACTION:
                WaitUserAction();
                break;
            case BATTLE_STATE.ATTACK:
                Attack();
                break;
            case BATTLE_STATE.DAMAGE:
                DamageAndCheckMonsterStatus();
                turnMarkPl.SetActive(false);
                turnMarkNonPl.SetActive(false);
                break;
            case BATTLE_STATE.CLEAR_WAVE:
                var nonPlMains = mController.MainMembersNonPl;

                // Waits while any enemy main is still active; WAITING_MONSTER_ANIMATION then
                // freezes Update until the drop collection and the one-second Invoke call
                // StateChangeOnWaveClear.
                if (nonPlMains.Any(e => e.gameObject.activeSelf))
                {
                    return;
                }
                else
                {
                    battleState = BATTLE_STATE.WAITING_MONSTER_ANIMATION;
                    isWaveInitialized = false;
                    mController.CollectAllDropItem(() => { Invoke("StateChangeOnWaveClear", 1f); });
                }
                break;
            case BATTLE_STATE.GAME_OVER:
                if (isPvpMode)
                {
                    pvpCutinAnimation.StartPvpEndCutinAnimation(false, LoseOnPvp);
                    battleState = BATTLE_STATE.WAITING;
                }
                else
                {
                    // The continue dialog appears only once every player main has deactivated, and
                    // only once until a continue clears alreadyShowedContinue.
                    if (!alreadyShowedContinue)
                    {
                        var plMains = mController.MainMembersPl;

                        if (plMains.Any(p => p.gameObject.activeSelf))
                        {
                            break;
                        }
                        ShowContinueConf();
                        alreadyShowedContinue = true;
                    }

                    if (isContinue)
                    {
                        isContinue = false;
                        alreadyShowedContinue = false;
                        battleState = BATTLE_STATE.TIME_COUNT_FOR_TURN;
                    }
                }
                break;
            case BATTLE_STATE.FEVER_MODE:
                if (!feverInAnimObj.activeSelf)
                {
                    feverController.CountDownTimer();
                    feverController.CheckFeverStatus();
                }
                break;
            case BATTLE_STATE.CLEAR_MISSION: //all waves clear
                // With fever mode enabled its finish animation plays and the clear animation
                // follows 3 seconds later; otherwise PvP plays the win cut-in and then
                // ChangeToResult, and missions start the clear animation at once.
                if (feverController.FeverEnable)
                {
                    feverController.StartFinishAnim();
                    Invoke("StartClearAnimation", 3f);
                    battleState = BATTLE_STATE.WAITING;
                }
                else
                {
                    if (isPvpMode)
                    {
                        pvpCutinAnimation.StartPvpEndCutinAnimation(true, ChangeToResult);
                        battleState = BATTLE_STATE.WAITING;
                    }
                    else StartClearAnimation();
                }
                break;
            case BATTLE_STATE.WAITING:
                break;
        }
    }

    /// <summary>
    /// Hides the battle field, GUI, fever UI and monsters so the clear animation plays alone, then
    /// waits for the player to tap OnToutchAtFinishScene.
    /// </summary>
    private void StartClearAnimation()
    {
        turnMarkPl.SetActive(false);
        turnMarkNonPl.SetActive(false);
        feverController.HideObjects();
        feverGUIObj.SetActive(false);
        guiObjects.SetActive(false);
        backGround.SetActive(false);
        mController.SetAllMonsterActive(false);
        clearAnim.StartAnimations();
        battleState = BATTLE_STATE.WAITING;
    }

    #region Start

    /// <summary>
    /// A cache error leads to a dialog and a change to scene "6". Otherwise it polls every frame
    /// until the power core list and all seven masters are ready. SET_UP is set as soon as MakeTex
    /// starts, before the atlas and setup callbacks have finished.
    /// </summary>
    private IEnumerator StartMission()
    {
        if (Cache.HasError)
        {
            Cache.ResetError();
            DialogManager.ShowCommonDialogOneButton("Error", "Cache.HasError", () =>
            {
                SceneManager.sceneController.SetNextScene("6");
            }, null, true);
            yield break;
        }
        while (SceneManager.ComManager.UserPowerCoreList == null)
        {
            yield return null;
        }
        while (!Cache.IsPrepared(new[]
            {
                "kaiju_gwave_master",
                "character_master",
                "effect_master",
                "power_core_master",
                "power_core_bonus_pattern_master",
                "download_list_2_master",
                "skill_level_master"
            }))
        {
            yield return null;
        }

        Debug.Log("batteleTime:check5");
        MakeTex(() =>
        {
            SetBattleTexture();

            Debug.Log("batteleTime:check6");

            SetUpData();
        });
        battleState = BATTLE_STATE.SET_UP;
        yield break;
    }

    #endregion

    #region Update

    /// <summary>
    /// Called by Invoke one second after the drops are collected. The last wave goes to fever mode,
    /// hiding the battle and showing the fever intro, or straight to CLEAR_MISSION; any earlier
    /// wave increments the wave and restarts the intro.
    /// </summary>
    private void StateChangeOnWaveClear()
    {
        if (CheckClearMission())
        {
            if (feverController.FeverEnable)
            {
                SoundManager.Instance.StopBGMFadeout();
                SoundManager.Instance.PlaySE("40001");
                SoundManager.Instance.PlaySE("30009");
                guiObjects.SetActive(false);
                backGround.SetActive(false);
                mController.SetAllMonsterActive(false);
                turnMarkPl.SetActive(false);
                turnMarkNonPl.SetActive(false);
                feverInAnimObj.SetActive(true);
                battleState = BATTLE_STATE.FEVER_MODE;
            }
            else
            {
                battleState = BATTLE_STATE.CLEAR_MISSION;
            }
        }
        else
        {
            numCurrentWave++;
            battleState = BATTLE_STATE.NAVI_COMMENT;
        }
    }

    #endregion

    #region End

    /// <summary>
    /// The button is disabled first so a second tap cannot send the result twice.
    /// </summary>
    public void OnToutchAtFinishScene()
    {
        clrearButton.isEnabled = false;
        ChangeToResult();
    }

    /// <summary>
    /// Loading token 0x12E stays on until the end request finishes. PvP sends a win and copies the
    /// result into pvpPrizaInfo. Missions send every player kaiju id, the dead-or-alive string and
    /// the fever status, then record the destroy rewards. Both end in scene "2-4". Without party
    /// data the scene changes without a server call.
    /// </summary>
    public void ChangeToResult()
    {
        SceneManager.sceneController.EnableLoading(0x12E, 0, true);
        if (CheckCommunicationDataEnable())
        {
            if (isPvpMode)
            {
                EndPvpInfo on = new EndPvpInfo
                {
                    isPvpWin = true,
                    kaijuHpSum = mController.GetAllEnemyHpSum(),
                    onFinish = delegate(EndPvpResult result)
                    {
                        var pvpPrize = new CommunicationDataController.PvpPrizaInfo
                        {
                            beforeLevel = result.BeforeLevel, afterLevle = result.AfterLevle,
                            rewardGroupMasterId = result.RewardGroupMasterId,
                            overLimitItemIds = result.OverLimitItemIds, winCount = result.WinCount,
                            loseCount = result.LoseCount, dayWinCount = result.DayWinCount,
                            dayLoseCount = result.DayLoseCount, eventWinCount = result.EventWinCount,
                            eventLoseCount = result.EventLoseCount, eventWinsCount = result.EventWinsCount,
                            eventWinsMaxCount = result.EventWinsMaxCount,
                            isEventWinsMaxCountUpdate = result.IsEventWinsMaxCountUpdate, isWin = true,
                            isOverLevelUp = result.IsOverLevelUp, userExp = result.ExpUser
                        };
                        comDataController.pvpPrizaInfo = pvpPrize;
                        this.ReleasePause();
                        SceneManager.sceneController.DisableLoading(0x12E);
                        SceneManager.sceneController.SetNextScene("2-4");
                    }
                };
                this.EndPvp(on);
            }
            else
            {
                List<long> list = new List<long>();
                list.AddRange(from kaiju in mController.MainMembersPl
                    where kaiju.UserKaiju != null
                    select kaiju.UserKaiju.KaijuId);
                list.AddRange(from kaiju in mController.SubMembersPl
                    where kaiju.UserKaiju != null
                    select kaiju.UserKaiju.KaijuId);
                string str = mController.CreateWaveMonsterDeadAlive();
                bool isDestroyCleared = false;
                int destroyTime = 40;
                int destroyDamage = 0;
                if (feverController.DestroyModeInfo != null)
                {
                    // GetFeverFinishStatus returns [cleared flag, time, damage]; a first value of
                    // 1 means cleared.
                    int[] numArray = feverController.GetFeverFinishStatus();
                    isDestroyCleared = numArray[0] == 1;
                    destroyTime = numArray[1];
                    destroyDamage = numArray[2];
                }
                EndMissionInfo info = new EndMissionInfo
                {
                    isMissionCleared = true,
                    kaijuIds = list,
                    enemyIsDead = str,
                    isDestroyCleared = isDestroyCleared,
                    destroyTime = destroyTime,
                    destroyDamage = destroyDamage,
                    onFinish = delegate(Dictionary<string, long> misResult, Dictionary<string, long> desResult)
                    {
                        // During the tutorial the tutorial state is updated first, and the result
                        // is recorded inside that callback; otherwise it is recorded at once.
                        if (BattleTutorialController.CheckTutrialEnable())
                        {
                            SceneManager.UpdateTutorialState(Extensions.TUTORIAL_STATE.BATTLE_END, delegate(User u)
                            {
                                SceneManager.sceneManager.ArtSdkLtvCode.TutorialClear(u);
                                this.comDataController.isTutorial = true;
                                this.comDataController.missionPrizeInfo.isWin = true;
                                if (this.comDataController.destroyInfo != null)
                                {
                                    this.comDataController.destroyInfo.rankBonusMoney =
                                        desResult.ContainsKey("moneyPoint") ? desResult["moneyPoint"] : 0L;
                                    this.comDataController.destroyInfo.clearRank =
                                        desResult.ContainsKey("rankKey") ? desResult["rankKey"] : 0L;
                                    this.comDataController.destroyInfo.damageSum = (long) feverController.damageSum;
                                    this.comDataController.destroyInfo.attackNum = feverController.attackNum;
                                    this.comDataController.SetUpDestroyInfoReward(
                                        desResult.ContainsKey("rewardItemMasterId")
                                            ? desResult["rewardItemMasterId"]
                                            : 0L);
                                }
                                this.ReleasePause();
                                SceneManager.sceneController.DisableLoading(0x12E);
                                GetNaviComment(comDataController.PointMaster.PointMasterId, 1, () => { SceneManager.sceneController.SetNextScene("2-4"); });
                            });
                        }
                        else
                        {
                            this.comDataController.isTutorial = false;
                            this.comDataController.missionPrizeInfo.isWin = true;
                            if (this.comDataController.destroyInfo != null)
                            {
                                this.comDataController.destroyInfo.rankBonusMoney =
                                    desResult.ContainsKey("moneyPoint") ? desResult["moneyPoint"] : 0L;
                                this.comDataController.destroyInfo.clearRank = desResult["rankKey"];
                                this.comDataController.destroyInfo.damageSum = (long) feverController.damageSum;
                                this.comDataController.destroyInfo.attackNum = feverController.attackNum;
                                this.comDataController.SetUpDestroyInfoReward(
                                    desResult.ContainsKey("rewardItemMasterId")
                                        ? desResult["rewardItemMasterId"]
                                        : 0L);
                            }
                            this.ReleasePause();
                            SceneManager.sceneController.DisableLoading(0x12E);
                            GetNaviComment(comDataController.PointMaster.PointMasterId, 1, () =>
                            {
                                SceneManager.sceneController.SetNextScene("2-4");
                            });
                        }
                    }
                };
                this.EndMission(info);
            }
        }
        else
        {
            this.ReleasePause();
            SceneManager.sceneController.DisableLoading(0x12E);
            SceneManager.sceneController.SetNextScene("2-4");
        }
    }

    /// <summary>
    /// A lost mission replaces the kaiju experience with MonsterController.GetExpOnLose for the
    /// current wave. The nonce, 1 to 99,999,999, is drawn once here and passed unchanged to every
    /// retry of CallEndMissionApi.
    /// </summary>
    private void EndMission(EndMissionInfo info)
    {
        Assets.Scripts.lib.Debug.Log("================================EndMission");
        SoundManager.Instance.StopBGMFadeout();
        SceneManager.sceneController.EnableLoading(0x12F, 0, true);
        comDataController.missionPrizeInfo.getKaijuExp =
            info.isMissionCleared
                ? comDataController.missionPrizeInfo.getKaijuExp
                : mController.GetExpOnLose(this.numCurrentWave);
        int nonce = UnityEngine.Random.Range(1, 100000000);
        CallEndMissionApi(info, nonce);
    }

    /// <summary>
    /// PvP version of EndMission without a nonce; loading token 0x12F covers the request.
    /// </summary>
    private void EndPvp(EndPvpInfo info)
    {
        Assets.Scripts.lib.Debug.Log("================================EndMission");
        SoundManager.Instance.StopBGMFadeout();
        SceneManager.sceneController.EnableLoading(0x12F, 0, true);
        CallEndPvpApi(info);
    }

    /// <summary>
    /// Success stores the level before and after, falling back to the user's current level when a
    /// key is missing, then hands both result dictionaries to info.onFinish and resets auto mode.
    /// Failure clears every loader and offers a retry with the same info and nonce, or a change to
    /// scene "2".
    /// </summary>
    private void CallEndMissionApi(EndMissionInfo info, int nonce)
    {
        Assets.Scripts.lib.Debug.Log("================================CallEndMissionAPI1");
        gameApi.EndMission16(info.isMissionCleared, info.kaijuIds, info.enemyIsDead, info.isDestroyCleared,
            info.destroyTime, info.destroyDamage, nonce, delegate(EndMissionResult result)
            {
                SceneManager.sceneController.DisableLoading(0x12F);
                Dictionary<string, long> resMission = result.resMission;
                this.comDataController.missionPrizeInfo.beforeLevel = resMission.ContainsKey("beforeLevel")
                    ? resMission["beforeLevel"]
                    : SceneManager.ComManager.User.Level;
                this.comDataController.missionPrizeInfo.afterLevel = resMission.ContainsKey("afterLevle")
                    ? resMission["afterLevle"]
                    : SceneManager.ComManager.User.Level;
                this.comDataController.missionPrizeInfo.isOverLevelUp = result.IsOverLevelUp;
                this.comDataController.missionPrizeInfo.overItemIds = result.missionOverLimitItemIds;
                if (this.comDataController.destroyInfo != null)
                {
                    this.comDataController.destroyInfo.overItemIds = result.destroyOverLimitItemIds;
                }
                info.onFinish(resMission, result.resDestroy);
                Grader2AttackBtn.ResetAutoModeParam();
            }, delegate(ErrorResult error)
            {
                Assets.Scripts.lib.Debug.Log(
                    "================================CallEndMissionAPI2:error=" + error.ErrorMessage);
                SceneManager.sceneController.AllDisableLoading();
                DialogManager.ShowCommonDialog(
                    title: "確認",
                    body: "通信に失敗しました。再度通信しますか？",
                    onOk: () =>
                    {
                        SceneManager.sceneController.EnableLoading(0x12F, 0, true);
                        CallEndMissionApi(info, nonce);
                    },
                    onCancel: () => { SceneManager.sceneController.SetNextScene("2"); }
                );
        });
    }

    private void CallEndPvpApi(EndPvpInfo info)
    {
        Assets.Scripts.lib.Debug.Log("================================CallEndMissionAPI1");
        // isPvpMode is cleared on success and on cancel, so the static flag does not carry into
        // the next battle.
        gameApi.EndPvp(info.isPvpWin ? 1 : 0, info.kaijuHpSum, delegate(EndPvpResult result)
        {
            SceneManager.sceneController.DisableLoading(0x12F);
            isPvpMode = false;
            info.onFinish(result);
            Grader2AttackBtn.ResetAutoModeParam();
        }, delegate(ErrorResult error)
        {
            Assets.Scripts.lib.Debug.Log(
                "================================CallEndMissionAPI2:error=" + error.ErrorMessage);
            SceneManager.sceneController.AllDisableLoading();
            DialogManager.ShowCommonDialog(
                title: "確認",
                body: "通信に失敗しました。再度通信しますか？",
                onOk: () =>
                {
                    SceneManager.sceneController.EnableLoading(0x12F, 0, true);
                    CallEndPvpApi(info);
                },
                onCancel: () =>
                {
                    SceneManager.sceneController.SetNextScene("2");
                    isPvpMode = false;
                }
            );
        });
    }

    /// <summary>
    /// Result handling needs both the communication controller and its party list; ChangeToResult
    /// skips the server call when either is missing.
    /// </summary>
    private bool CheckCommunicationDataEnable()
    {
        return ((comDataController != null) && (comDataController.PartyMember != null));
    }

    #endregion

    /// <summary>
    /// Adds activation time to all monsters and, in auto or tutorial mode, picks the actor from the
    /// general selection, otherwise from the enemy side. The actor is picked before enableAction is
    /// checked, and a false check leaves the state at turn counting. Skill health, standby and cost
    /// turns then tick once. Finally the turn marker is placed and the state moves to ATTACK.
    /// </summary>
    private void AdvanceTurn()
    {
        bool isTutrial = BattleTutorialController.CheckTutrialEnable();
        mController.AddActivateTimer();
        bool enableActivate = mController.CheckMonsterActivate();
        if (enableActivate)
        {
            mController.SetActiveSign();
        }

        //PvPの時はCPUが動くとエラーが起きるため、モンスターがアクティブではなかったら先頭のモンスターを選ぶように修正
        bool enableAction = Grader2AttackBtn.IsAutoMode || isTutrial ?
        mController.CheckMonsterActivate()
        : mController.CheckEnemyActivate();

        Monster actionMonster = Grader2AttackBtn.IsAutoMode || isTutrial ?
            mController.SelectActionMonster()
            : mController.SelectActionMonsterFromEnemy();
        
        if (!enableAction)
        {
            return;
        }

        mController.ChangeHealthOnActiveSkill();

        mController.ChangeSkillStandbyTurnOnActiveSkill();

        mController.DecSkillCostTurn();

        mController.UpdateSkillTurnDisp();
        
        // A dead actor triggers CheckState, but the rest of this method still runs.
        if(!actionMonster.IsAlive())
        {
            CheckState();
        }

        Transform ssObjTrf = actionMonster.SsObject.transform;
        if (ssObjTrf == null)
        {
            throw new NullReferenceException("ssObjTrf is Null");
        }
        Transform groundPart = ssObjTrf.GetComponentInChildren<Script_SpriteStudio_PartsRoot>().transform;
        if (groundPart == null)
        {
            throw new NullReferenceException("groundPart is Null");
        }

        // The marker offset is the ground part's local position scaled by the sprite object's
        // scale, with y halved; for example (10, 40, 0) with scale (2, 2, 1) gives (20, 40, 0).
        Vector3 originalPos = groundPart.localPosition;
        Vector3 fixedPos =
            new Vector3(
                originalPos.x*ssObjTrf.localScale.x,
                originalPos.y*ssObjTrf.localScale.y*0.5f,
                originalPos.z);
        if (actionMonster is PlayerMonster)
        {
            turnMarkPl.transform.GetComponent<MonsterStatusUI>()
                .Activate(actionMonster.gameObject.transform, fixedPos);

            // For tutorial player turns the battle pauses and a guide button appears 30 units
            // right of the actor. Pressing it unpauses, hides the guide, triggers the actor's
            // touch and resumes turn counting, so this path returns without reaching ATTACK.
            if (isTutrial && actionMonster.NumAttackCount <= 99)
            {
                SetPause();
                tutrialGuideObj.SetActive(true);
                tutrialGuideObj.transform.position = actionMonster.transform.position;
                tutrialGuideObj.transform.SetLocalPositionX(tutrialGuideObj.transform.localPosition.x + 30);
                EventDelegate.Set(tutrialGuideObj.GetComponentsInChildren<UIButton>(true)[0].onClick,
                    () =>
                    {
                        ReleasePause();
                        tutrialGuideObj.SetActive(false);
                        actionMonster.Ui.Ontouch();
                        battleState = BATTLE_STATE.TIME_COUNT_FOR_TURN;
                    }
                    );
                battleState = BATTLE_STATE.WAITING;
                return;
            }
        }
        else
        {
            turnMarkNonPl.transform.GetComponent<MonsterStatusUI>()
                .Activate(actionMonster.gameObject.transform, fixedPos);
        }

        battleState = BATTLE_STATE.ATTACK;
    }

    /// <summary>
    /// Pauses and replaces any open dialog with the continue prompt; the tutorial uses its own
    /// dialog, and the normal one shows a cost of 10, the same number CheckCanContinue checks.
    /// </summary>
    public void ShowContinueConf()
    {
        SetPause();

        DialogManager.CloseAllDialog();
        if (BattleTutorialController.CheckTutrialEnable())
        {
            DialogManager.ShowDialogAtName(continueDialogForTutrial.DialogName);
        }
        else
        {
            var label = continueDialog.transform.FindChild("bodyLabel").GetComponent<UILabel>();
            label.text = string.Format("Gオパールを{0}個消費してコンティニューしますか？", 10);

            DialogManager.ShowDialogAtName(continueDialog.DialogName);
        }
    }

    /// <summary>
    /// Hides the birthday scroller, then asks the server for the birthday and the monthly spending
    /// at the same time. Without a stored birthday it opens the age dialog and shows the scroller a
    /// few frames later. Otherwise the payment dialog gets the age and the monthly spending, and
    /// its limit callback closes the dialogs and shows the limit error 0.2 seconds later.
    /// </summary>
    private System.Collections.IEnumerator OpenAgeDialog()
    {
        scrollObj.SetActive(false);
        SceneManager.sceneController.EnableLoading(2419, 2, true);
        birthday = -1;
        useMonthly = -1;
        bool isRequestFailed = false;

        SceneManager.ComManager.GameApi.GetUserBirthday((long res) =>
        {
            birthday = (int)res;
        },
        (ErrorResult error) =>
        {
            isRequestFailed = true;
            DialogManager.ShowCommonDialogWithConnectionErrorTemplate();
        });
        SceneManager.ComManager.GameApi.GetCoinMonthly((long res) =>
        {
            useMonthly = res;
        },
        (ErrorResult error) =>
        {
            isRequestFailed = true;
            DialogManager.ShowCommonDialogWithConnectionErrorTemplate();
        });

        // Both values start at -1 and are waited on with yield null, which keeps running while
        // timeScale is 0. The loop ends after both callbacks have stored a result, or on a failed
        // request, which releases the pause and the loading screen.
        while (birthday < 0 || useMonthly < 0)
        {
            if (isRequestFailed)
            {
                ReleasePause();
                SceneManager.sceneController.DisableLoading(2419);
                yield break;
            }
            yield return null;
        }
        // Unpausing here sets timeScale back to 1 while the age or payment dialogs are open.
        ReleasePause();
        SceneManager.sceneController.DisableLoading(2419);

        if (birthday <= 0)
        {
            DialogManager.ShowDialogAtName("ageDialog");
            StartCoroutine(ShowScrollObj());
        }
        else
        {
            DialogManager.ShowDialogAtName(paymentDialog.DialogName);
            paymentDialog.gameObject.GetComponent<PaymentItems>().Init(GetAgeFromBirthday(birthday), useMonthly, ShowContinueConf,
                () => { },
                () =>
                {
                    DialogManager.CloseAllDialog(true);
                    Invoke("ShowErrorShopDialog", 0.2f);
                });
            DialogManager.DisableBg();
        }
    }

    /// <summary>
    /// The dialog's single button leads into the retire confirmation marked as coming from the
    /// continue flow.
    /// </summary>
    private void ShowErrorShopDialog()
    {
        DialogManager.ShowCommonDialogOneButton("購入", "1ヵ月の購入制限を超えているため、購入できません。", () =>
        {
            ShowRetireConfFromContinue();
        }, null, true, "キャンセル");
    }

    /// <summary>
    /// Pausing here stops turn counting and every scaled-time delay until ClosePauseDialog.
    /// </summary>
    public void ShowPauseDialog()
    {
        SetPause();

        DialogManager.ShowDialogAtName(pauseDialog.DialogName);
    }

    public void ShowOptionDialog()
    {
        DialogManager.ShowDialogAtName(optionDialog.DialogName);
    }

    public void ClosePauseDialog()
    {
        ReleasePause();
        DialogManager.CloseAllDialog();
    }

    /// <summary>
    /// Returns to the dialog that opened the retire confirmation: the continue prompt when
    /// fromContinue is set, otherwise the pause dialog.
    /// </summary>
    public void CancelRetire()
    {
        if (fromContinue)
        {
            DialogManager.CloseAllDialog();
            fromContinue = false;
            ShowContinueConf();
        }
        else
        {
            ShowPauseDialog();
        }
    }

    public void ShowRetireConfirm()
    {
        SetPause();

        DialogManager.CloseAllDialog();
        DialogManager.ShowDialogAtName(retireDialog.DialogName);
    }

    /// <summary>
    /// Computes the retire payout, money as 20% of the drop total truncated (1234 gives 246) and 5%
    /// of the experience total for each member with a UserKaiju, closes the retire dialog if it is
    /// open, and sends the end request.
    /// </summary>
    public void Retire()
    {
        long temp = (long) (dropMoneyPointSum*0.2f);

        List<long> kaijuId = new List<long>();
        List<int> exp = new List<int>();
        foreach (PlayerMonster p in mController.MainMembersPl)
        {
            if (p.UserKaiju != null)
            {
                kaijuId.Add(p.UserKaiju.KaijuId);
                exp.Add((int) (dropKaijuExpPointSum*0.05f));
            }
        }
        foreach (PlayerMonster p in mController.SubMembersPl)
        {
            if (p.UserKaiju != null)
            {
                kaijuId.Add(p.UserKaiju.KaijuId);
                exp.Add((int) (dropKaijuExpPointSum*0.05f));
            }
        }

        if (retireDialog.IsOnShow())
        {
            DialogManager.CloseDialogAtName(retireDialog.DialogName, true);
        }

        DoRetireConection(kaijuId.ToArray(), exp.ToArray(), temp);
    }

    public void ShowRetireConfFromContinue()
    {
        fromContinue = true;
        ShowRetireConfirm();
    }

    /// <summary>
    /// Sends an end-mission request with isMissionCleared and isDestroyCleared left false. Destroy
    /// time comes from fever info or defaults to 40, and damage is 0. On completion the mission is
    /// marked lost and the scene changes to "2-4".
    /// </summary>
    public void DoRetireConection(long[] kaijuIds, int[] kaijuExps, long money)
    {
        var kaijuIdList = new List<long>(kaijuIds);

        float time = feverController.DestroyModeInfo != null ? feverController.DestroyModeInfo.time : 40f;
        int damage = 0;
        string enemyIsDead = mController.CreateWaveMonsterDeadAlive();

        Assets.Scripts.lib.Debug.Log("================================DoRetireConection1");
        var info = new EndMissionInfo
        {
            kaijuIds = kaijuIdList, enemyIsDead = enemyIsDead, destroyTime = (int) time, destroyDamage = damage,
            onFinish = (misResult, desResult) =>
            {
                ReleasePause();
                comDataController.missionPrizeInfo.isWin = false;
                SceneManager.sceneController.SetNextScene("2-4");
            }
        };
        Assets.Scripts.lib.Debug.Log("================================DoRetireConection2");
        EndMission(info);
    }

    /// <summary>
    /// isPvpWin stays false, so the server receives 0 together with the remaining enemy HP; the
    /// result is then recorded as a loss.
    /// </summary>
    private void LoseOnPvp()
    {
        var info = new EndPvpInfo
        {
            kaijuHpSum = mController.GetAllEnemyHpSum(),
            onFinish = (result) =>
            {
                var pvpPrize = new CommunicationDataController.PvpPrizaInfo()
                {
                    beforeLevel = result.BeforeLevel, afterLevle = result.AfterLevle,
                    rewardGroupMasterId = result.RewardGroupMasterId, overLimitItemIds = result.OverLimitItemIds,
                    winCount = result.WinCount, loseCount = result.LoseCount, dayWinCount = result.DayWinCount,
                    dayLoseCount = result.DayLoseCount, eventWinCount = result.EventWinCount,
                    eventLoseCount = result.EventLoseCount, eventWinsCount = result.EventWinsCount,
                    eventWinsMaxCount = result.EventWinsMaxCount,
                    isEventWinsMaxCountUpdate = result.IsEventWinsMaxCountUpdate,
                    userExp = result.ExpUser, isWin = false
                };
                comDataController.pvpPrizaInfo = pvpPrize;

                this.ReleasePause();
                SceneManager.sceneController.SetNextScene("2-4");
            }
        };
        EndPvp(info);
    }

    /// <summary>
    /// Encodes the player slots, then "+", then the current wave's enemy slots, as "index=id,hp"
    /// joined by "#"; empty slots give "index=0,0". For example, player 0 with kaiju id 55 at 120
    /// HP, an empty player 1 and enemy 0 with master id 7 at 30 HP give "0=55,120#1=0,0+0=7,30".
    /// </summary>
    private string CreateContinueData()
    {
        string continueData = "";
        List<PlayerMonster> playerMonsterList = new List<PlayerMonster>(mController.MainMembersPl);
        playerMonsterList.AddRange(mController.SubMembersPl);

        int counter = 0;
        foreach (PlayerMonster monster in playerMonsterList)
        {
            string separator = counter < 1 ? "" : "#";
            string monsterData = separator + counter + "=";
            monsterData += (monster.UserKaiju != null ? monster.UserKaiju.KaijuId + "," : 0 + ",");
            monsterData += (monster.UserKaiju != null ? monster.CurrentHealthParam : 0);

            continueData += monsterData;

            counter++;
        }

        continueData += "+";

        List<NonPlayerMonster> currentWaveEnemyList = new List<NonPlayerMonster>(mController.MainMembersNonPl);
        currentWaveEnemyList.AddRange(mController.SubMembersNonPl);
        counter = 0;
        foreach (NonPlayerMonster monster in currentWaveEnemyList)
        {
            string separator = counter < 1 ? "" : "#";
            string monsterData = separator + "" + counter + "=";
            monsterData += (monster.enemyInfo != null ? monster.enemyInfo.enemyMaster.EnemyMasterId + "," : 0 + ",");
            monsterData += (monster.enemyInfo != null ? monster.CurrentHealthParam : 0);

            continueData += monsterData;

            counter++;
        }

        return continueData;
    }

    /// <summary>
    /// Closes the continue prompt and refreshes the user. With at least 10 gold points it sends the
    /// zero-based wave (wave 3 is sent as 2) and the encoded battle state; otherwise a shortage
    /// dialog leads to the age and payment flow. A failed refresh offers a retry or a change to
    /// scene "2".
    /// </summary>
    public void CheckCanContinue()
    {
        DialogManager.CloseDialogAtName(continueDialog.DialogName, true);
        const int numCanContinueGold = 10;

        //api change for get user info
        SceneManager.ComManager.UpdateUser(true, userResult =>
        {
            if (userResult.UserStatus.GoldPoint >= numCanContinueGold)
            {
                int currentWave = numCurrentWave - 1;
                string continueData = CreateContinueData();

                CallContinueMission(currentWave, continueData);
            }
            else
            {
                DialogManager.ShowCommonDialogOneButton(
                    title: "Gオパールが足りません",
                    body: "コンティニューするには、Gオパールが足りません。",
                    onOk: () =>
                    {
                        StartCoroutine(OpenAgeDialog());
                    }
                );
            }
        }, error => {
            DialogManager.ShowCommonDialog(
                title: "確認",
                body: "通信に失敗しました。再度通信しますか？",
                onOk: () =>
                {
                    CheckCanContinue();
                },
                onCancel: () => {
                    SceneManager.sceneController.SetNextScene("2");
                    ReleasePause();
                }
            );
        });
    }

    /// <summary>
    /// A result containing "OK" revives the party through Continue, and any other result leaves for
    /// scene "2"; either way the dialogs close and the pause is released. Server errors are matched
    /// by their exact message text.
    /// </summary>
    private void CallContinueMission(int waveNum, string continueData)
    {
        SceneManager.ComManager.ContinueMission(comDataController.PointMaster.PointMasterId, waveNum, continueData,
            result =>
            {
                if (result.Result.Contains("OK"))
                {
                    Continue();
                }
                else
                {
                    Debug.Log("Unknown Error : " + result);
                    SceneManager.sceneController.SetNextScene("2");
                }
                DialogManager.CloseAllDialog(true);
                ReleasePause();
            }, error =>
            {
                if (error.ErrorMessage.Equals("mission continue under gold_point"))
                {
                    DialogManager.ShowCommonDialogOneButton(
                        title: "Gオパールが足りません",
                        body: "Gオパールが足りません。",
                        onOk: () =>
                        {
                            StartCoroutine(OpenAgeDialog());
                        }
                    );
                }
                else if (error.ErrorMessage == "mission continue error")
                {
                    DialogManager.ShowCommonDialogOneButton(
                        title: "ERROR",
                        body: "不正な値が検出されました。\nミッショントップへ戻ります。",
                        onOk: () => { SceneManager.sceneController.SetNextScene("2"); }
                    );

                    ReleasePause();
                }
                else
                {
                    DialogManager.ShowCommonDialog(
                        title: "確認",
                        body: "通信に失敗しました。再度通信しますか？",
                        onOk: () => { CallContinueMission(waveNum, continueData); },
                        onCancel: () =>
                        {
                            SceneManager.sceneController.SetNextScene("2");
                            ReleasePause();
                        }
                    );
                }
            }, true);
    }

    /// <summary>
    /// Yields 21 frames (cnt runs from 20 down to 0) before showing the scroller.
    /// </summary>
    private System.Collections.IEnumerator ShowScrollObj()
    {
        int cnt = 20;
        while (cnt >= 0)
        {
            cnt--;
            yield return null;
        }
        scrollObj.SetActive(true);
    }

    /// <summary>
    /// Splits an eight-digit year-month-day integer, the same form OnClickBirthDay sends, into its
    /// three parts.
    /// </summary>
    private int GetAgeFromBirthday(int date)
    {
        int rY = date/10000;
        int rM = date/100%100;
        int rD = date%100;
        return GetAgeFromBirthday(rY, rM, rD);
    }

    /// <summary>
    /// Counts whole years against the server time converted to local time, subtracting one when
    /// this year's month and day have not been reached yet.
    /// </summary>
    private int GetAgeFromBirthday(int year, int month, int day)
    {
        var now = SceneManager.ComManager.User.CurrentServerTime.ToLocalTime();
        int age = now.Year - year;
        if (now.Month < month || (now.Month == month && now.Day < day))
        {
            age--;
        }
        return age;
    }

    /// <summary>
    /// Reads year, month and day from the three scrollers. An impossible date sends the player back
    /// to the age dialog. Otherwise the player confirms, the date is stored on the server as
    /// year*10000 + month*100 + day, and the payment dialog opens with the computed age.
    /// </summary>
    public void OnClickBirthDay()
    {
        DialogManager.CloseDialogAtName("ageDialog", true);
        int year = int.Parse(scrollList[0].CurrentData);
        int month = int.Parse(scrollList[1].CurrentData);
        int day = int.Parse(scrollList[2].CurrentData);
        if (!CheckDate(year, month, day))
        {
            DialogManager.ShowCommonDialogOneButton(
                title: "年齢確認",
                body: "存在しない日付です。",
                onOk: () => { StartCoroutine(OpenAgeDialog()); }
            );
            return;
        }
        int age = GetAgeFromBirthday(year, month, day);
        DialogManager.ShowCommonDialog(
            title: "年齢確認",
            body: string.Format("{0}/{1}/{2}     {3}歳\n\nでよろしいでしょうか？", year, month, day, age),
            onOk: () =>
            {
                SceneManager.sceneController.EnableLoading(9514, 2, true);
                int input = year*10000 + month*100 + day;
                SceneManager.ComManager.GameApi.SetUserBirthday(input, (ResultMassage res) =>
                {
                    birthday = input;
                    userAge = age;
                    SceneManager.sceneController.DisableLoading(9514);
                    DialogManager.ShowDialogAtName(paymentDialog.DialogName);
                    paymentDialog.gameObject.GetComponent<PaymentItems>().Init(userAge, useMonthly, ShowContinueConf, null, null);
                    DialogManager.DisableBg();
                }, (ErrorResult error) =>
                {
                    SceneManager.sceneController.DisableLoading(9514);
                    DialogManager.ShowCommonDialogWithConnectionErrorTemplate(() => { StartCoroutine(OpenAgeDialog()); });
                });
            },
            onCancel: () => { StartCoroutine(OpenAgeDialog()); }
        );
    }

    /// <summary>
    /// February 29 follows the Gregorian leap rule only when the year is divisible by 4 (1900 is
    /// rejected, 2000 accepted). Every other date is checked against fixed month lengths, so
    /// February 29 of any other year fails against 28.
    /// </summary>
    private bool CheckDate(int year, int month, int day)
    {
        if (month == 2 && day == 29 && year%4 == 0)
        {
            if (year%100 != 0 || year%400 == 0)
            {
                return true;
            }
            return false;
        }
        var list = new Dictionary<int, int>(){
            {01, 31},
            {02, 28},
            {03, 31},
            {04, 30},
            {05, 31},
            {06, 30},
            {07, 31},
            {08, 31},
            {09, 30},
            {10, 31},
            {11, 30},
            {12, 31},
        };
        if (list[month] >= day)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The tutorial continue revives the party locally, without the gold check or a server call.
    /// </summary>
    public void CallContinueForTutrial()
    {
        int currentWave = numCurrentWave - 1;
        string continueData = CreateContinueData();

        Continue();
        DialogManager.CloseAllDialog(true);
        ReleasePause();
    }

    #region UIManage

    #region Override

    public void Continue()
    {
        // isContinue receives MonsterController's result, and the GAME_OVER branch resumes the
        // battle on the next frame when it is true.
        isContinue = mController.Continue();
    }

    #endregion

    #endregion

    #region Initialize

    /// <summary>外部の画像からTexture2D作る
    /// </summary>
    private void MakeTex(Action onFinish)
    {
        // Gathers the download ids needed for this battle: the background, each party skill's
        // icons with the "skill_" prefix, the four destroy-object frames and the ten UI parts. The
        // HashSet removes duplicates. Only ids found in the download master are packed into the
        // atlas by a coroutine, whose callback stores uvMap and calls onFinish.
        SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary(kaiju =>
        {
            SceneManager.sceneManager.CacheMaster.GetSkillListMasterDictionary(skillList =>
            {
                atlas = new Texture2D(2048, 2048, TextureFormat.RGBA4444, false);

                var texDls = new HashSet<string>();
                if (isPvpMode)
                    texDls.Add("area_20001");
                else
                {
                    var enemys = this.comDataController.PointMaster;
                    texDls.Add(enemys.BgFileName);
                }
                foreach (var userKaiju in this.comDataController.PartyMember)
                {
                    if (userKaiju != null)
                    {
                        var km = kaiju[userKaiju.KaijuMasterId];
                        var sm = skillList[km.SkillListId];
                        if (!string.IsNullOrEmpty(sm.SkillIconFileName0))
                            texDls.Add(string.Format("skill_{0}", sm.SkillIconFileName0));

                        if (!string.IsNullOrEmpty(sm.SkillIconFileName1))
                            texDls.Add(string.Format("skill_{0}", sm.SkillIconFileName1));

                        if (!string.IsNullOrEmpty(sm.SkillIconFileName2))
                            texDls.Add(string.Format("skill_{0}", sm.SkillIconFileName2));

                        if (!string.IsNullOrEmpty(sm.SkillIconFileName3))
                            texDls.Add(string.Format("skill_{0}", sm.SkillIconFileName3));

                        if (!string.IsNullOrEmpty(sm.SkillIconFileName4))
                            texDls.Add(string.Format("skill_{0}", sm.SkillIconFileName4));
                    }
                }
                if (this.comDataController.destroyInfo != null)
                {
                    var riakutions = this.comDataController.destroyInfo;
                    for (var i = 1; i <= 4; i++)
                    {
                        var animationName = riakutions.destroyObjectMaster.ImageName + "_" + i;
                        texDls.Add(animationName);
                    }
                }
                var names = new[] {"btn_auto", "btn_fast", "btn_pause", "mask_new", "cover", "attack_nomal", "bese", "pin", "gauge_circle", "combo_gauge_bg"};

                foreach (var n in names)
                {
                    texDls.Add(n);
                }

                var mast = Cache.GetMaster<DownloadList2Master>("download_list_2_master")
                    .ToDictionary(x => x.DlcId);

                var bundleDownloader = GetComponentInParent<AssetBundleDownloader>();
                
                var texDl = new HashSet<DownloadList2Master>();
                foreach (var x in texDls)
                {
                    if (mast.ContainsKey(x))
                        texDl.Add(mast[x]);
                }
                
                StartCoroutine(TexPack.makeTexturePackFromAssetBundle(texDl, 
                    atlas,
                   bundleDownloader,
                    map =>
                    {
                        if (map.Count == 0)
                            Assets.Scripts.lib.Debug.LogError("empty map");

                        uvMap = map;
                        onFinish();
                    }));

                // Set right after the packing coroutine starts.
                atlas.filterMode = FilterMode.Point;
            });
        });
    }

    #endregion

    #region useful Method

    /// <summary>
    /// Time.timeScale 0 also freezes the scaled-time WaitForSeconds and Invoke delays used in this
    /// class until ReleasePause.
    /// </summary>
    public void SetPause()
    {
        Time.timeScale = 0;
        isOnPause = true;
    }

    public void ReleasePause()
    {
        Time.timeScale = 1;
        isOnPause = false;
    }

    /// <summary>
    /// Starts the header tweens, lets the NAVI_COMMENT state set up the first wave on the next
    /// Update, and shows the sub members.
    /// </summary>
    public void ChangeBattleStateToNaviComment()
    {
        var header = GameObject.Find("header");
        var battleHeader = header.GetComponent<BattleHeader>();
        battleHeader.StartTweens();
        battleState = BATTLE_STATE.NAVI_COMMENT;
        mController.DispSubMembersActive("ChangeBattleStateToNaviComment");
    }

    /// <summary>
    /// Returns 0 when no user is loaded.
    /// </summary>
    public long GetUserMoney()
    {
        var user = SceneManager.ComManager.User;
        if (user != null)
        {
            return user.UserStatus.MoneyPoint;
        }

        return 0;
    }

    public int GetTurnOnBattle()
    {
        return turnController.TurnCounter;
    }

    #region property

    /// <summary>アトラス
    /// </summary>
    public Texture2D Atlas
    {
        get { return atlas; }
        set { atlas = value; }
    }

    /// <summary>現在のウェーブ数
    /// </summary>
    public int NumCurrentWave
    {
        get { return numCurrentWave; }
    }

    /// <summary> atlas内のuv情報
    /// </summary>
    public Dictionary<string, Rect> UvMap
    {
        get { return uvMap; }
    }

    #endregion

    #endregion
}
