/*
 * Drives the screen where a party is chosen before a mission starts. It loads master tables and
 * user and friend kaiju, fills the player and friend scrolls, builds the party and shows a
 * randomly picked boss of the selected point. Start launches coroutines that set readiness flags
 * (isSetPlayer, isSetFriend, isSetIcon, isSetEnemy), and Update polls those flags each frame to
 * compute the stamina cost, sort icons and create the party in order. Confirming the party runs
 * OnClicked, which registers request slots in comStatus (0 pending, 1 done, negative error codes).
 * WaitEnterMission waits until no slot is 0, then either enters scene "3" or handles the first
 * error, where a stamina shortfall leads into item or stone recovery or into an age check and the
 * payment dialog.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;

public class Scene2_2 : Scene
{
    public KaijuSelect kaijuSelect;
    public GameObject playerParty;
    public GameObject playerScr;
    public GameObject friendScr;
    public Dialog2 PaymentDialog;
    public PaymentItems paymentItems;
    public GameObject SSParentObj;
    public UILabel stNumLabel;
    public GameObject ssLoadingObj;
    public UILabel bossLevelLabel;
    public UISprite bossRankSprite;
    public UISprite bossElementSprite;
    public UISprite bossElementIcon;
    public CurrentTimeChecker currentTimeChecker;
    public Header header;
    public Footer footer;
    public GameObject stEffectObj;
    public UIButton enterButton;
    public Collider backButtonCollider;
    public SortDialog sortDialog;
    public TutorialDialog tutoRec;
    public GameObject scrollObj;
    /// <summary>
    /// Read by OnClickBirthDay as year, month and day at indexes 0, 1 and 2; each CurrentData must
    /// parse as an int or int.Parse throws.
    /// </summary>
    public ScrollList[] scrollList;

    /// <summary>
    /// Birthday as a yyyymmdd int. OpenAgeDialog sets it to -1 while waiting for the server, and a
    /// reply of 0 or less is treated as no birthday registered.
    /// </summary>
    private int birthday;
    private int userAge;
    /// <summary>
    /// Coin use this month as reported by the server, -1 until GetCoinMonthly replies; passed
    /// unchanged to paymentItems.Init.
    /// </summary>
    private long useMonthly;
    private CommunicationDataController comDataCtrl;
    private EnemyMaster[] enemyMaster;
    private WaveMaster[] waveMaster;
    private PlayerLevelMaster[] playerLevelMaster;
    private CharacterMaster[] characterMaster;
    private UserKaijuList userKaijuList;
    private KaijuGwaveMaster[] kaijuGwaveMasterList;
    private Dictionary<long, KaijuMaster> kaijuMasterList;
    private KaijuLevelMaster[] kaijuLevelMasterList;
    private SkillListMaster[] skillListMasterList;
    private List<long> lockUserKaijuId;
    /// <summary>
    /// Start values from Awake. Update replaces them with the player level's MissionMonsterLimit
    /// and the point's FriendNum before the party is created, and SetAutoPartySelect fills exactly
    /// playerMax slots.
    /// </summary>
    private int playerMax;
    private int friendMax;
    private bool isSetPlayer;
    private bool isSetFriend;
    private bool isSetEnemy;
    private bool isSetParty;
    private bool isReturnStartMissionApi;
    private Dictionary<string, DownloadList2Master> downloadListMasterList;
    private bool isErrored;
    private GameObject SSObj;
    /// <summary>
    /// A counter rather than a flag: Update requests the kaiju master lookup while it is 0 or less,
    /// and the lookup callback sets it to 2. SetMonsterScroll waits for 2 before loading icons.
    /// </summary>
    private int isSetIcon;
    private bool isDispDataSetted;
    private bool isCommunicateFinished;
    /// <summary>
    /// Tweeners found on stEffectObj in Start; EnableStEffect and DisableStEffect restart or hide
    /// their game objects together.
    /// </summary>
    private UITweener[] stEffect;
    private bool isStartPartyIcon;
    /// <summary>
    /// Stamina cost of the point after event reductions, computed once in Update; used by
    /// MissionStCheck and by the header stamina animation.
    /// </summary>
    private int stNum;
    private long favoriteUserKaijuId = -1;
    /// <summary>
    /// Distinct KaijuMasterIds of the party plus enemyIds, rebuilt by SetParty; StartMission's
    /// success appends the enemies' kaiju master ids. SetMissionData waits until this list and
    /// parties are both non-empty.
    /// </summary>
    private List<long> kaijuIds = new List<long>();
    private List<long> partyIds = new List<long>();
    private List<long> friendKaijuIds = new List<long>();
    private List<long> friendIds = new List<long>();
    private List<long> enemyIds = new List<long>();
    private List<UserKaiju> parties = new List<UserKaiju>();
    /// <summary>
    /// Display order produced by SortKaijuIcon as indices into the array it was given. Both scrolls
    /// share it, so each sort is handed to SortMonster before the next sort overwrites it.
    /// </summary>
    private List<int> drawIdx = new List<int>();
    /// <summary>
    /// One slot per pending check of the current departure attempt, in the order the slots are
    /// added: 0 while waiting, 1 on success, a negative code on failure. WaitEnterMission reads the
    /// first negative value to choose its dialog.
    /// </summary>
    private List<int> comStatus = new List<int>();

    [HideInInspector]
    public Dictionary<long, SkillStatusMaster> SkillStatusDic { get; set; }
    [HideInInspector]
    public Dictionary<string, SkillLevelMaster> SkillLevelDic { get; set; }

    // Use this for initialization
    public override void Awake()
    {
        playerMax = 6;// 势力上限
        friendMax = 1;
        // Without a controller carrying AreaMaster and PointMaster the screen has no point data,
        // so it switches to scene "2" at once.
        if (!GetComDataCtrl())
        {
            SceneManager.sceneController.SetNextScene("2");
            return;
        }
    }
    /// <summary>
    /// Finds and caches the CommunicationDataController. The component is stored before the master
    /// check, so after the first successful Find every later call returns true without checking
    /// AreaMaster or PointMaster again, even if that first check returned false.
    /// </summary>
    bool GetComDataCtrl()
    {
        if (comDataCtrl!=null)
        {
            return true;
        }
        GameObject obj = GameObject.Find("CommunicationDataController");
        if (obj == null)
        {
            return false;
        }
        comDataCtrl = obj.GetComponent<CommunicationDataController>();
        return comDataCtrl != null && comDataCtrl.AreaMaster != null && comDataCtrl.PointMaster != null;
    }
    // Use this for initialization
    public override void Start()
    {
        // Collected before any coroutine can reach EnableStEffect or DisableStEffect, which
        // iterate this array.
        stEffect = stEffectObj.GetComponents<UITweener>();

        DialogManager.AddDialog(PaymentDialog, false);
        Cache.ResetLoading();
        // The two loading coroutines and the lock list request run concurrently; later code checks
        // the fields they fill instead of waiting on them here.
        StartCoroutine(StopLoading());

        StartCoroutine(LoadMasterData());
        SceneManager.ComManager.GameApi.GetLockUserKaijuIds(
            list => { lockUserKaijuId = list; },
            error => 
            {
                // A failed lock list request sets isErrored, which makes Update return immediately
                // from then on, and the dialog's button sends the user to scene "6".
                isErrored = true;
                Cache.ResetError();
                SceneManager.sceneController.AllDisableLoading();
                DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。",
                        () =>
                        {
                            SceneManager.sceneController.AllDisableLoading();
                            SceneManager.sceneController.SetNextScene("6");
                        });
            }
        );
    }

    /// <summary>
    /// Starts every master load and user request at once, then waits in stages: the master tables,
    /// then the user kaiju list, then both skill dictionaries. onFinish runs before item_master is
    /// confirmed; DownloadByItemMaster waits for that table again on its own.
    /// </summary>
    IEnumerator LoadMasterData(System.Action onFinish = null)
    {
        SceneManager.sceneController.EnableLoading(221, 0, true);
        SceneManager.sceneManager.Comon.LoadMaster<PlayerLevelMaster>("player_level_master");
        SceneManager.sceneManager.Comon.LoadMaster<CharacterMaster>("character_master");
        SceneManager.sceneManager.Comon.LoadMaster<KaijuGwaveMaster>("kaiju_gwave_master");
        SceneManager.sceneManager.Comon.LoadMaster<KaijuMaster>("kaiju_master");
        SceneManager.sceneManager.Comon.LoadMaster<KaijuLevelMaster>("kaiju_level_master");
        SceneManager.sceneManager.Comon.LoadMaster<SkillListMaster>("skill_list_master");
        SceneManager.ComManager.GetUserKaijuList(res => { userKaijuList = res; }, false);
        SceneManager.ComManager.GetFavoriteUserKaijuId(kaijuId => { favoriteUserKaijuId = kaijuId; }, false);
        SceneManager.sceneManager.CacheMaster.GetSkillStatusMasterDictionary(res => { SkillStatusDic = res; });
        SceneManager.sceneManager.CacheMaster.GetSkillLevelMasterDictionary(res => { SkillLevelDic = res; });

        SceneManager.sceneManager.Comon.LoadMaster<ItemMaster>("item_master");

        // item_master is left out of this check so a slow item table does not delay the scrolls.
        // On an error the flag is cleared and a dialog is shown, and polling continues, so a later
        // error would show another dialog.
        while (!Cache.IsPrepared("player_level_master", "kaiju_level_master", "kaiju_master", "character_master", "kaiju_gwave_master", "kaiju_level_master", "skill_list_master"))
        {
            if (Cache.HasError)
            {

                isErrored = true;
                Cache.ResetError();
                SceneManager.sceneController.AllDisableLoading();
                DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。",
                        () =>
                        {
                            SceneManager.sceneController.AllDisableLoading();
                            SceneManager.sceneController.SetNextScene("6");
                        });
            }
            yield return null;
        }
        playerLevelMaster = Cache.GetMaster<PlayerLevelMaster>("player_level_master");
        characterMaster = Cache.GetMaster<CharacterMaster>("character_master");
        kaijuGwaveMasterList = Cache.GetMaster<KaijuGwaveMaster>("kaiju_gwave_master");
        // ToDictionary needs every KaijuMasterId to be unique; the dictionary serves id lookups in
        // the sort helpers and GetSortKaiju.
        kaijuMasterList = Cache.GetMaster<KaijuMaster>("kaiju_master").ToDictionary(x => x.KaijuMasterId);
        kaijuLevelMasterList = Cache.GetMaster<KaijuLevelMaster>("kaiju_level_master");
        skillListMasterList = Cache.GetMaster<SkillListMaster>("skill_list_master");

        while (userKaijuList == null)
        {
            yield return null;
        }

        // Reads six saved party entries under keys PartyPlayer0 to PartyPlayer5, defaulting to
        // "-1"; long.Parse throws if a stored value is not numeric. ResetParty writes "-1" back to
        // the same keys.
        int memMax = 6;
        long[] ids = new long[memMax];
        int memCnt = 0;
        while (memCnt < memMax)
        {
            ids[memCnt] = long.Parse(PlayerPrefs.GetString("PartyPlayer" + memCnt, "-1"));
            ++memCnt;
        }
        // Lets SetMonsterScroll pass this part of its wait; it still also waits for the monster
        // list and the friend list.
        isStartPartyIcon = true;
        StartCoroutine(SetMonsterScroll());

        while (SkillStatusDic == null || SkillLevelDic == null)
        {
            yield return null;
        }

        var user = SceneManager.ComManager.User;
        if (user != null)
        {
            // The friend limit comes from the first player level row matching the user's level;
            // with no user or no matching row, kaijuSelect keeps its current value.
            var plm_dic = playerLevelMaster.Where(x => x.Level == user.Level);
            if (plm_dic.Any())
            {
                kaijuSelect.FriendMax = plm_dic.First().FriendLimit;
            }
        }

        if (onFinish != null){
            onFinish();
        }

        // item_master is only read later for stamina recovery; if its load fails, the connection
        // error dialog is shown and its button leads to scene "6".
        while (!Cache.IsPrepared("item_master"))
        {
            if(Cache.HasError){
                Cache.ResetError();
                DialogManager.ShowCommonDialogWithConnectionErrorTemplate(() => {
                    SceneManager.sceneController.SetNextScene("6");
                });
            }
            yield return null;
        }
    }
    /// <summary>
    /// Keeps loading id 3254 shown until the controller reports DataSetId 3 or higher, then copies
    /// the enemy and wave masters; Update starts the boss preview once both are non-null.
    /// </summary>
    IEnumerator StopLoading()
    {
        SceneManager.sceneController.EnableLoading(3254, 0, true);
        while (!GetComDataCtrl() || comDataCtrl.DataSetId < 3)
        {
            yield return null;
        }

        enemyMaster = comDataCtrl.AllEnemyMasters;
        waveMaster = comDataCtrl.AllWaveMasters;
        SceneManager.sceneController.DisableLoading(3254);
    }

    /// <summary>
    /// Waits while the party already exists, until the start flag is set and both the monster and
    /// friend lists exist. Update creates the party only after isSetPlayer and isSetFriend are set
    /// here, so the scrolls are always built before the party.
    /// </summary>
    IEnumerator SetMonsterScroll()
    {
        while (isSetParty || !isStartPartyIcon || comDataCtrl.UserMonsterList == null || SceneManager.ComManager.FriendList == null)
        {
            yield return null;
        }
        if (playerParty == null)
        {
            yield return null;
        }

        var pScroll = playerScr.GetComponent<MonsterScroll>();
        pScroll.Create(playerParty, comDataCtrl.UserMonsterList.UserKaiju, "OnClickMonster");
        // GetKaijuNum's count is reduced by one before being stored in HaveNum; FriendNum below is
        // derived the same way.
        kaijuSelect.HaveNum = pScroll.GetKaijuNum() - 1;
        isSetPlayer = true;

        var fScroll = friendScr.GetComponent<MonsterScroll>();
        fScroll.CreateFriend(playerParty, SceneManager.ComManager.FriendList.Friends, "OnClickMonster");
        kaijuSelect.FriendNum = fScroll.GetKaijuNum() - 1;
        isSetFriend = true;
        // Loading 221 was raised by LoadMasterData and is released once both scrolls exist, while
        // their icons are still to be loaded.
        SceneManager.sceneController.DisableLoading(221);
        // Icon loading waits until Update's kaiju master lookup callback has set isSetIcon to 2.
        while (isSetIcon < 2)
        {
            yield return null;
        }
        StartCoroutine(pScroll.LoadIcon(comDataCtrl.UserMonsterList.UserKaiju));
        StartCoroutine(fScroll.LoadIconFriend(SceneManager.ComManager.FriendList.Friends));
    }

    // Update is called once per frame
    public override void Update()
    {
        // Once an error dialog is up or SetMissionData has finished, the per-frame work stops.
        if (isErrored || isCommunicateFinished) return;
        // Until a friend list exists, Update does nothing else: each frame it requests the list
        // when the "friendList" status is non-negative, then returns. A "not match friend" error
        // sends the user to scene "5_5-3"; any other error goes to scene "6".
        if (SceneManager.ComManager.FriendListNoUpdate == null)
        {
            var comState = SceneManager.ComManager.GetStatus("friendList");
            if (comState != null && comState.status >= 0)
            {
                SceneManager.ComManager.GetFriendList(
                    null,
                    e =>
                    {
                        SceneManager.sceneController.DisableLoading(true);
                        if (e.ErrorMessage.Contains("not match friend"))
                        {
                            DialogManager.ShowCommonDialogOneButton("フレンドが存在していません", "フレンドが存在していません。\nお手数ですが、フレンドを一人以上登録してください。",
                                () =>
                                {
                                    SceneManager.sceneController.SetNextScene("5_5-3");
                                });
                        }
                        else{
                            DialogManager.ShowCommonDialogWithConnectionErrorTemplate(
                                () =>
                                {
                                    SceneManager.sceneController.SetNextScene("6");
                                });
                        }
                    },
                    false
                );
            }
            return;
        }

        if (!GetComDataCtrl() || comDataCtrl.UserMonsterList == null) return;

        // Stamina cost is computed once. Every type 1 point event multiplies the base St by (1 -
        // Param/100), and the product is truncated to int. For St 20 with events of 50 and 10, 20
        // * 0.5 * 0.9 = 9; for St 15 with one event of 10, 13.5 becomes 13.
        if (!isDispDataSetted && comDataCtrl.PointMaster != null)
        {
            var pointEvents = comDataCtrl.pointEvents;
            var stDownRateList = pointEvents.Where(x => x.EventType == 1).ToList();
            float stNumMax = comDataCtrl.PointMaster.St;
            double stDownRateTotal = 1;
            if (stDownRateList.Any())
            {
                foreach (var stDownRate in stDownRateList)
                {
                    stDownRateTotal *= (1d - stDownRate.Param / 100d);
                }
            }

            stNum = (int)(stNumMax * stDownRateTotal);
            stNumLabel.text = string.Format("{0}", stNum);
            isDispDataSetted = true;
        }

        // The lookup takes own kaiju followed by each friend's favourite kaiju; its callback sets
        // isSetIcon to 2, which releases icon loading in SetMonsterScroll.
        if (isSetIcon <= 0)
        {
            var userKaijulist = new List<UserKaiju>(comDataCtrl.UserMonsterList.UserKaiju);
            userKaijulist.AddRange(SceneManager.ComManager.FriendList.Friends.Select(fr => fr.kaijuFavoriteData));
            GetKaijuMastersFromUserKaijus(userKaijulist.ToArray(), kaiju =>
            {
                var charMIds = kaiju.Select(x => x.CharacterMasterId).ToArray();
                var varIds = kaiju.Select(x => x.VariationId).ToArray();
                isSetIcon = 2;
            });
        }

        // The boss preview is attempted each frame until SetEnemyBossSS's callback sets
        // isSetEnemy.
        if (!isSetEnemy && enemyMaster != null && waveMaster != null)
        {
            SetEnemyBossSS();
        }
        if (playerParty == null)
        {
            return;
        }

        // Party creation happens once, after both scrolls exist; the frame is skipped while the
        // point master, the user or a level row for the user's level is unavailable.
        if (isSetParty || !isSetPlayer || !isSetFriend) return;
        var pm = comDataCtrl.PointMaster;
        if (pm == null) return;

        var user = SceneManager.ComManager.User;
        if(user == null) return;
        var plm_dic = playerLevelMaster.Where(x => x.Level == user.Level).ToArray();
        if (!plm_dic.Any()) return;

        playerMax = plm_dic.First().MissionMonsterLimit;
        friendMax = pm.FriendNum;

        Party party = playerParty.GetComponent<Party>();
        party.CreateParty(playerMax, friendMax, true, kaijuLevelMasterList);
        isSetParty = true;

        // The initial order uses SortKaijuIcon's defaults, rank limit 10 and sort type 0.
        SortKaijuIcon(comDataCtrl.UserMonsterList.UserKaiju);
        playerScr.GetComponent<MonsterScroll>().SortMonster(drawIdx);

        var ms = friendScr.GetComponent<MonsterScroll>();
        // Friend icon objects are named with their KaijuId, so the friend data is filtered to the
        // kaiju actually shown, keeping drawIdx aligned with the scroll's icons.
        var friendId = ms.KaijuObj.Select(x => long.Parse(x.name));
        SortKaijuIcon(SceneManager.ComManager.FriendList.Friends.Select(x => x.kaijuFavoriteData).Where(x => friendId.Any(y => y == x.KaijuId)).ToArray());
        ms.SortMonster(drawIdx);
    }

    /// <summary>
    /// Drops loading screen 8261 raised by OnClicked and hands over to WaitEnterMission, which
    /// shows its own loading while the checks finish.
    /// </summary>
    public void EnterMission()
    {
        SceneManager.sceneController.DisableLoading(8261);
        StartCoroutine(WaitEnterMission());
    }
    /// <summary>
    /// Waits until every comStatus slot has left 0, then syncs the header stamina and stops the
    /// stamina tween and effects. Slots are read in insertion order, so the first negative code
    /// picks the dialog. After OnClicked the order is time check, stamina check, StartMission
    /// (added only when stamina sufficed) and SetMissionData. A time check ErrorType of 3 arrives
    /// as -3, -5 comes from MissionStCheck, and -11 to -17 come from StartMission's error mapping.
    /// </summary>
    IEnumerator WaitEnterMission()
    {
        SceneManager.sceneController.EnableLoading(1391, 2, true);
        while (comStatus.Any(x => x == 0))
        {
            yield return null;
        }
        SceneManager.sceneController.DisableLoading(1391);

        StartCoroutine(header.MoveStGauge(header.GetCurrentHeaderSt()));
        header.SetStText(header.GetCurrentHeaderSt());

        DisableStEffect();
        iTween.Stop(gameObject);

        var errors = comStatus.Where(x => x < 0);
        // A Where query is not an IList, so this materialises the negative codes once before they
        // are tested and read.
        IList<int> errorList = errors as IList<int> ?? errors.ToList();
        if (errorList.Any())
        {
            SceneManager.sceneController.AllDisableLoading();
            switch (errorList.First())
            {
                case -17:
                    DialogManager.ShowCommonDialogOneButton("エラー", "不正な値が検出されました。\nそのフレンドは現在襲撃に連れていけません。",
                        () =>
                        {
                            SceneManager.sceneController.SetNextScene("2");
                        });
                    break;
                case -16:
                    DialogManager.ShowCommonDialogOneButton("エラー", "不正な値が検出されました。\n指定された怪獣は存在しません。",
                       () =>
                       {
                           SceneManager.sceneController.SetNextScene("2");
                       });
                    break;
                case -15:
                    DialogManager.ShowCommonDialogOneButton("エラー", "不正な値が検出されました。\nスタミナが不足しています。",
                       () =>
                       {
                           SceneManager.sceneController.SetNextScene("2");
                       });
                    break;
                case -14:
                    DialogManager.ShowCommonDialogOneButton("エラー", "不正な値が検出されました。\n指定されたエリアは存在しません。",
                       () =>
                       {
                           SceneManager.sceneController.SetNextScene("2");
                       });
                    break;
                case -13:
                    DialogManager.ShowCommonDialogOneButton("エラー", "不正な値が検出されました。\n選択した怪獣に不正な値が含まれています",
                       () =>
                       {
                           SceneManager.sceneController.SetNextScene("2");
                       });
                    break;
                case -12:
                    DialogManager.ShowCommonDialogOneButton("エラー", "不正な値が検出されました。\n選択したフレンド怪獣に不正な値が含まれています",
                       () =>
                       {
                           SceneManager.sceneController.SetNextScene("2");
                       });
                    break;
                case -11:
                    DialogManager.ShowCommonDialogOneButton("エラー", "不明なエラーです。",
                       () =>
                       {
                           SceneManager.sceneController.SetNextScene("2");
                       });
                    break;
                // -5 is the stamina shortfall from MissionStCheck; instead of ending the attempt
                // it offers recovery, which marks the stamina slot done and enters this coroutine
                // again.
                case -5:
                    StartCoroutine(DownloadByItemMaster());
                    break;
                case -3:
                    DialogManager.ShowCommonDialogOneButton(string.Empty, "曜日が変わりました。",
                        () =>
                        {
                            SceneManager.sceneController.SetNextScene("2");
                        });
                    break;
                case -2:
                    DialogManager.ShowCommonDialogOneButton(string.Empty, "未受け取りのログインボーナスがあります。",
                        () =>
                        {
                            SceneManager.sceneController.SetNextScene("6");
                        });
                    break;
                default:
                    DialogManager.ShowCommonDialogWithConnectionErrorTemplate(
                        () =>
                        {
                            SceneManager.sceneController.SetNextScene("6");
                        });
                    break;
            }
        }
        else
        {
            // No slot failed, so scene "3" is entered.
            SceneManager.sceneController.SetNextScene("3");
        }
    }
    /// <summary>
    /// Tweens the header stamina text from one value to the other over one second on this object.
    /// Each step calls UpdateStLabel, and completion calls ActivateStEffect; WaitEnterMission stops
    /// the tween with iTween.Stop if it is still running.
    /// </summary>
    void StartStAnimation(int from, int to)
    {
        iTween.ValueTo(gameObject, iTween.Hash("time", 1f, "delay", 0f, "from", from, "to", to, "onUpdate", "UpdateStLabel", "onComplete", "ActivateStEffect", "onCompleteTarget", this.gameObject));
    }
    void UpdateStLabel(int value)
    {
        header.SetStText(value);
    }
    /// <summary>
    /// Moves the gauge to the current header stamina minus stNum and replays the stamina effect
    /// tweeners.
    /// </summary>
    void ActivateStEffect()
    {
        StartCoroutine(header.MoveStGauge(header.GetCurrentHeaderSt() - stNum));
        EnableStEffect();
    }
    public void OnFinishStEffect()
    {
    }

    /// <summary>
    /// Each tweener is rewound before being shown and played, so a repeated departure restarts the
    /// effect from its first frame.
    /// </summary>
    void EnableStEffect()
    {
        foreach (var effect in stEffect)
        {
            effect.ResetToBeginning();
            effect.gameObject.SetActive(true);
            effect.PlayForward();
        }
    }


    void DisableStEffect()
    {
        foreach (var effect in stEffect)
        {
            effect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Maps each user kaiju to its KaijuMaster, keeping the output array index-aligned with the
    /// input. An id missing from the dictionary leaves null in that slot and logs the index with
    /// the exception message; the counter advances in finally so later entries stay aligned.
    /// onFinish runs inside the dictionary callback.
    /// </summary>
    void GetKaijuMastersFromUserKaijus(UserKaiju[] userKaijus, System.Action<KaijuMaster[]> onFinish)
    {
        SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary(kaiju =>
        {
            var arr = new KaijuMaster[userKaijus.Length];
            int cnt = 0;
            foreach (var userKaiju in userKaijus)
            {
                try
                {
                    arr[cnt] = kaiju[userKaiju.KaijuMasterId];
                }
                catch (System.Exception e)
                {
                    Debug.Log("" + cnt + e.Message);
                }
                finally
                {
                	++cnt;
                }
            }
            onFinish(arr);
        });
    }
    /// <summary>
    /// Builds the boss preview model. Reading asset on a ResourceRequest that has not finished
    /// makes Unity complete the load synchronously, so the check right after LoadAsync sees the
    /// loaded prefab or null. The model is parked at y -9999 with its KaijuPositionAdjuster
    /// disabled, and WaitCreate enables the adjuster once the fallback model or a texture is ready.
    /// The download list fetched here is also stored in downloadListMasterList for the other
    /// WaitCreate overload.
    /// </summary>
    public GameObject GetKaijuSS(long kaijuMasterId, Dictionary<long, KaijuMaster> kaiju)
    {
        ssLoadingObj.SetActive(true);
        string filePath = GetKaijuPath(kaijuMasterId, kaiju);

        ResourceRequest request = Resources.LoadAsync(filePath);

        GameObject SSObj = null;

        if (request == null || request.asset == null)
        {
            SSObj = GetKaijuSSDefault();
            // don't break
        }
        else
        {
            SSObj = (GameObject)Instantiate(request.asset);
        }
        if (SSObj == null)
        {
            SSObj = GetKaijuSSDefault();
            // don't break
        }
        SSObj.transform.parent = SSParentObj.transform;
        SSObj.transform.SetLocalPosition(0, -9999f, 0);
        SSObj.transform.SetLocalScale(1, 1, 1);
        KaijuPositionAdjuster posAdjuster = (KaijuPositionAdjuster)SSObj.AddComponent("KaijuPositionAdjuster");
        posAdjuster.SSObject = SSObj;
        posAdjuster.KaijuParent = SSParentObj;
        posAdjuster.enabled = false;
        SceneManager.ComManager.GetDownLoadList(res =>
        {
            downloadListMasterList = res;
            StartCoroutine(WaitCreate(SSObj, res));
        });
        return SSObj;
    }

    /// <summary>
    /// Builds a kaiju model under parentTransform, looking the master up in
    /// userKaijuList.KaijuMasterList; with no match, k stays null and GetKaijuPath returns the
    /// fallback path. When no prefab is found the fallback model is returned with an enabled
    /// adjuster and no scaling or texture step. On the normal path the adjuster starts disabled for
    /// WaitCreate to enable, and an aura is chosen only when both awakenAuras and k exist.
    /// </summary>
    public GameObject GetKaijuSS(long kaijuMasterId, Transform parentTransform, GameObject[] awakenAuras = null, bool isAwaken = false)
    {
        KaijuMaster k = null;
        if (userKaijuList != null)
        {
            var kaiju = userKaijuList.KaijuMasterList.Where(x => x.KaijuMasterId == kaijuMasterId);
            if (kaiju.Count() > 0)
            {
                k = kaiju.First();
            }
        }
        string filePath = GetKaijuPath(k);
        ResourceRequest res = Resources.LoadAsync(filePath);
        if (res == null || res.asset == null)
        {
            GameObject defaultSS = GetKaijuSSDefault(); // default kaiju = 11801
            defaultSS.transform.parent = parentTransform;
            KaijuPositionAdjuster defaultPosAdjuster = (KaijuPositionAdjuster)defaultSS.AddComponent("KaijuPositionAdjuster");
            defaultPosAdjuster.SSObject = defaultSS;
            defaultPosAdjuster.KaijuParent = parentTransform.gameObject;
            return defaultSS;
        }
        GameObject SSObj = (GameObject)Instantiate(res.asset);
        if (SSObj == null)
        {
            SSObj = GetKaijuSSDefault();
            SSObj.transform.parent = parentTransform;
            KaijuPositionAdjuster posAdjuster = (KaijuPositionAdjuster)SSObj.AddComponent("KaijuPositionAdjuster");
            posAdjuster.SSObject = SSObj;
            posAdjuster.KaijuParent = parentTransform.gameObject;
            return SSObj;
        }
        SSObj.transform.parent = parentTransform;
        SSObj.transform.SetLocalPosition(0, -9999f, 0);
        // k is null here when the default path was loaded, so the scale is left as it is.
        if (k != null)
        {
            MonsterController.SetKaijuScale(SSObj, k.Size);
        }
        // This WaitCreate overload waits for downloadListMasterList, which is assigned only in the
        // download-list callback of the dictionary-based GetKaijuSS, so textures here are applied
        // after that call has received its list.
        StartCoroutine(WaitCreate(SSObj));
        KaijuPositionAdjuster posAdjuster_ = (KaijuPositionAdjuster)SSObj.AddComponent("KaijuPositionAdjuster");
        posAdjuster_.SSObject = SSObj;
        posAdjuster_.KaijuParent = parentTransform.gameObject;
        posAdjuster_.enabled = false;
        if (awakenAuras == null || k == null)
        {
            return SSObj;
        }
        //  アウラのセット

        posAdjuster_.AwakenAura = SelectAura(k, awakenAuras, isAwaken);
        return SSObj;

    }

    /// <summary>
    /// Builds a Resources path from the character id and a two-digit variation. Character ids whose
    /// integer division by 10000 gives 30 (300000 to 309999) go under SsObjects/Arms/front/. For
    /// charId 12345 and variation 3 the path is
    /// SsObjects/Kaiju/1234503_anime_p/1234503_anime_Control; for charId 301234 and variation 1 it
    /// is SsObjects/Arms/front/30123401_anime_p/30123401_anime_Control. A null master gives the
    /// fallback path for 11801, which has no variation suffix.
    /// </summary>
    public string GetKaijuPath(KaijuMaster kMaster)
    {
        string filePath = string.Empty;
        string kaijuFileName = "SsObjects/Kaiju/";
        string mainFolderPath = "_anime_p/";
        string targetFileName = "_anime_Control";
        int defaultCharacterMasterId = 11801;
        if (kMaster != null)
        {
            var charId = kMaster.CharacterMasterId;
            var varId = kMaster.VariationId;
            var varIdStr = string.Format("{0:D2}", varId);
            var isArm = (charId / 10000) == 30;
            var loadFolder = isArm ? "front/" : "back/";
            kaijuFileName = isArm ? "SsObjects/Arms/" + loadFolder : kaijuFileName;
            filePath = kaijuFileName + charId + varIdStr + mainFolderPath + charId + varIdStr + targetFileName;
        }
        else
        {
            filePath = kaijuFileName + defaultCharacterMasterId + mainFolderPath + defaultCharacterMasterId + targetFileName;
        }
        return filePath;
    }

    /// <summary>
    /// awakenAuras needs at least two entries: index 0 serves Size 3 kaiju and index 1 every other
    /// size. The chosen aura is activated only when isAwaken and both are hidden otherwise; the
    /// chosen object is returned either way and stored as the adjuster's AwakenAura.
    /// </summary>
    GameObject SelectAura(KaijuMaster kaijuMaster, GameObject[] awakenAuras, bool isAwaken)
    {
        if (kaijuMaster.Size == 3)
        {
            if (isAwaken)
            {
                awakenAuras[0].SetActive(true);
                awakenAuras[1].SetActive(false);
            }
            else
            {
                awakenAuras[0].SetActive(false);
                awakenAuras[1].SetActive(false);
            }
            return awakenAuras[0];
        }
        if (isAwaken)
        {
            awakenAuras[1].SetActive(true);
            awakenAuras[0].SetActive(false);
        }
        else
        {
            awakenAuras[0].SetActive(false);
            awakenAuras[1].SetActive(false);
        }
        return awakenAuras[1];
    }

    /// <summary>
    /// Waits for the SpriteStudio parts root and the shared download list. The fallback model is
    /// recognised by its name containing "11801_anime_Control" and has its adjuster enabled at
    /// once. Material names lose their last four characters to form download keys (a material
    /// "body_mat" becomes "body"), duplicates are dropped and keys absent from the list are
    /// skipped. Each downloaded texture goes to every material whose trimmed name equals the
    /// texture name, and the adjuster is enabled after each arrival. Names shorter than four
    /// characters make Remove throw.
    /// </summary>
    IEnumerator WaitCreate(GameObject SSObj)
    {
        while (downloadListMasterList == null || SSObj.GetComponentInChildren<Script_SpriteStudio_PartsRoot>() == null)
        {

            yield return null;
        }

        if (SSObj.name.Contains("11801_anime_Control"))
        {
            // Passing true also searches inactive objects for the adjuster that GetKaijuSS added.
            var adjust = SSObj.GetComponentsInChildren<KaijuPositionAdjuster>(true)[0];
            adjust.enabled = true;
        }
        Script_SpriteStudio_PartsRoot[] parts = SSObj.GetComponentsInChildren<Script_SpriteStudio_PartsRoot>();

        var TableMaterial = parts[0].TableMaterial;
        string[] nameList = TableMaterial.Select(x => x.name.Remove(x.name.Length - 4)).ToArray();
        nameList = new HashSet<string>(nameList).ToArray(); // Get Deduplication array nameList;

        // The downloader is looked up on this object or its parents.
        var assetBundleDownloader = GetComponentInParent<AssetBundleDownloader>();
        var dlDic = downloadListMasterList;
        foreach (var name in nameList)
        {
            if (!dlDic.ContainsKey(name))
            {
                continue;
            }
            var dl = dlDic[name];
            assetBundleDownloader.GetTextureSS(dl, res =>
            {
                foreach (var mat in TableMaterial)
                {
                    if (res.name == mat.name.Remove(mat.name.Length - 4))
                    {
                        mat.mainTexture = res;
                    }
                }
                var adjust = SSObj.GetComponentsInChildren<KaijuPositionAdjuster>(true)[0];
                adjust.enabled = true;
            });
        }
    }

    /// <summary>
    /// Same path rules as the KaijuMaster overload, with the master looked up by kaijuMasterId in
    /// the given dictionary; an id not in the dictionary gives the fallback path.
    /// </summary>
    public string GetKaijuPath(long kaijuMasterId, Dictionary<long, KaijuMaster> kaiju)
    {
        string filePath = string.Empty;
        string kaijuFileName = "SsObjects/Kaiju/";
        string mainFolderPath = "_anime_p/";
        string targetFileName = "_anime_Control";

        int defaultCharacterMasterId = 11801;
        KaijuMaster kMaster = null;
        if (kaiju.ContainsKey(kaijuMasterId))
        {
            kMaster = kaiju[kaijuMasterId];
        }
        if (kMaster != null)
        {
            var charId = kMaster.CharacterMasterId;
            var varId = kMaster.VariationId;
            var varIdStr = string.Format("{0:D2}", varId);
            var isArm = (charId / 10000) == 30;
            var loadFolder = isArm ? "front/" : "back/";
            kaijuFileName = isArm ? "SsObjects/Arms/" + loadFolder : kaijuFileName;
            filePath = kaijuFileName + charId + varIdStr + mainFolderPath + charId + varIdStr + targetFileName;
        }
        else
        {
            filePath = kaijuFileName + defaultCharacterMasterId + mainFolderPath + defaultCharacterMasterId + targetFileName;
        }
        return filePath;
    }


    /// <summary>
    /// Same texture flow as the other overload, but the download list is passed in, so it does not
    /// wait on the field. It also hides ssLoadingObj, raised by the boss preview, when the fallback
    /// model is detected or when a texture arrives.
    /// </summary>
    IEnumerator WaitCreate(GameObject SSObj, Dictionary<string, DownloadList2Master> downloadList)
    {
        while (SSObj.GetComponentInChildren<Script_SpriteStudio_PartsRoot>() == null)
        {
            yield return null;
        }

        if (SSObj.name.Contains("11801_anime_Control"))
        {
            ssLoadingObj.SetActive(false);

            var adjust = SSObj.GetComponentsInChildren<KaijuPositionAdjuster>(true)[0];
            adjust.enabled = true;
        }
        Script_SpriteStudio_PartsRoot[] parts = SSObj.GetComponentsInChildren<Script_SpriteStudio_PartsRoot>();

        var TableMaterial = parts[0].TableMaterial;
        string[] nameList = TableMaterial.Select(x => x.name.Remove(x.name.Length - 4)).ToArray();
        nameList = new HashSet<string>(nameList).ToArray(); // Get Deduplication array nameList;

        var assetBundleDownloader = GetComponentInParent<AssetBundleDownloader>();
        var dlDic = downloadList;
        foreach (var name in nameList)
        {
            if (!dlDic.ContainsKey(name))
            {
                continue;
            }
            var dl = dlDic[name];
            assetBundleDownloader.GetTextureSS(dl, res =>
            {
                foreach (var mat in TableMaterial)
                {
                    if (res.name == mat.name.Remove(mat.name.Length - 4))
                    {
                        mat.mainTexture = res;
                    }
                }
                ssLoadingObj.SetActive(false);

                var adjust = SSObj.GetComponentsInChildren<KaijuPositionAdjuster>(true)[0];
                adjust.enabled = true;
            });
        }
    }

    /// <summary>
    /// Loads the fallback model for 11801 straight from Resources and returns null when no prefab
    /// is found; callers set its parent and adjuster themselves.
    /// </summary>
    GameObject GetKaijuSSDefault()
    {
        Debug.Log("default kaiju ss data");
        var kaijuMasterId = 11801;
        string filePath = "SsObjects/Kaiju/" + kaijuMasterId + "_anime_p/" + kaijuMasterId + "_anime_Control";
        ResourceRequest res = Resources.LoadAsync(filePath);
        if (res == null || res.asset == null)
        {
            return null;
        }
        GameObject SSObj = (GameObject)Instantiate(res.asset);
        return SSObj;
    }

    /// <summary>
    /// Picks a boss for the preview: waves of the point's WaveGroupId give distinct enemy group
    /// ids, enemies in those groups are filtered to IsBoss 1, and one is chosen with Random.Range,
    /// whose int form excludes the upper bound (three bosses give index 0, 1 or 2). The previous
    /// preview model is destroyed first so only the newest stays. The callback fills level, rank
    /// and element and sets isSetEnemy, which stops Update from calling again.
    /// </summary>
    void SetEnemyBossSS()
    {
        if (SSObj != null)
        {
            Destroy(SSObj);
        }
        //enemy
        var wm = waveMaster.Where(x => x.WaveGroupId == comDataCtrl.PointMaster.WaveGroupId).ToDictionary(x => x.WaveMasterId);
        if (wm == null) return;
        var enGroupId = wm.Select(x => x.Value).Select(x => x.EnemyGroupId).ToList();
        enGroupId = enGroupId.Distinct().ToList();
        var en = enemyMaster.Where(x => enGroupId.Contains(x.EnemyGroupId)).ToDictionary(x => x.EnemyMasterId);
        if (en == null) return;
        en = en.Values.Where(x => x.IsBoss == 1).ToDictionary(x => x.EnemyMasterId);
        if (en == null) return;
        var enArray = en.Values.ToArray();
        var randIdx = Random.Range(0, enArray.Length);
        SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary(kaiju =>
            {
                var k = kaiju.Values.Where(x => x.KaijuMasterId == enArray[randIdx].KaijuMasterId).ToDictionary(x => x.KaijuMasterId);
                if (k != null)
                {
                    var ids = k.Values.ToArray()[0];
                    bossLevelLabel.text = string.Empty + enArray[randIdx].Level;
                    SetBossRankSprite(ids.Rank);
                    SetBossElementSprite(ids.ElementId);
                    SSObj = GetKaijuSS(ids.KaijuMasterId, kaiju);

                    isSetEnemy = true;
                }
            }
        );
    }
	/// <summary>
	/// Element ids 1 to 5 pick a matching background and icon; any other id leaves both sprites
	/// unchanged.
	/// </summary>
	void SetBossElementSprite(int elementId)
    {
        switch (elementId)
        {
            case 1:
                bossElementSprite.spriteName = "bg_enemyrank_red";
                bossElementIcon.spriteName = "red";
                break;
            case 2:
                bossElementSprite.spriteName = "bg_enemyrank_green";
                bossElementIcon.spriteName = "green";
                break;
            case 3:
                bossElementSprite.spriteName = "bg_enemyrank_blue";
                bossElementIcon.spriteName = "blue";
                break;
            case 4:
                bossElementSprite.spriteName = "bg_enemyrank_purple";
                bossElementIcon.spriteName = "purple";
                break;
            case 5:
                bossElementSprite.spriteName = "bg_enemyrank_yellow";
                bossElementIcon.spriteName = "yellow";
                break;
        }
    }

    /// <summary>
    /// The sprite name follows "rare" + rank + "_white", so rank 4 gives rare4_white. The widget is
    /// resized to the atlas sprite's pixel width and height, and its local position is saved and
    /// restored around SetRect so the resize keeps the sprite in place.
    /// </summary>
    void SetBossRankSprite(int rank)
    {
        string atlasName = "rare" + rank + "_white";
        bossRankSprite.spriteName = atlasName;
        var data = bossRankSprite.GetAtlasSprite();
        var set = bossRankSprite.GetComponent<UIRect>();
        Vector3 startPosi = set.transform.localPosition;
        set.SetRect(0, 0, data.width, data.height);
        set.transform.localPosition = startPosi;
    }

    /// <summary>
    /// Each row of id holds a kaiju id in column 0 (negative means empty) and a friend flag in
    /// column 1 (0 for own kaiju, otherwise a friend's favourite). No rows sets PartyMember to
    /// null. Otherwise six slots are built, rows past the sixth are ignored and slots without a row
    /// are null. For {{101,0},{-1,0},{555,1}}, slot 0 holds own kaiju 101, slot 1 is null, slot 2
    /// holds friend kaiju 555 and slots 3 to 5 are null. The first unresolved id returns false,
    /// leaving later slots null.
    /// </summary>
    public bool SetPartyMember(long[,] id)
    {
        List<long[]> ids_ = new List<long[]>();
        for (var i = 0; i < id.GetLength(0); i++)
        {
            ids_.Add(new long[] { id[i, 0], id[i, 1] });
        }
        var num = ids_.Count;
        if (!GetComDataCtrl())
        {
            return false;
        }
        if (num <= 0)
        {
            comDataCtrl.PartyMember = null;
            // ここでリターンしなければ null が届いて死にます。
            return true;
        }
        int memMax = 6;
        comDataCtrl.PartyMember = new UserKaiju[memMax];
        // Cleared here because GetKaijuData appends to both lists for each friend slot, and
        // StartMission pairs the two lists by index.
        friendIds.Clear();
        friendKaijuIds.Clear();
        for (int i = 0; i < memMax; i++)
        {
            if (i < num && ids_[i][0] >= 0)
            {
                if (!GetKaijuData(out comDataCtrl.PartyMember[i], ids_[i][0], ids_[i][1]))
                {
                    return false;
                }
            }
            else
            {
                comDataCtrl.PartyMember[i] = null;
            }
        }
        return true;

    }
    /// <summary>
    /// Own kaiju are matched by KaijuId in the controller's monster list, friends by
    /// kaijuFavoriteId in the friend list. A friend match also records the friend's kaiju id and
    /// user id. When the needed list is null or nothing matches, party is null and false is
    /// returned.
    /// </summary>
    bool GetKaijuData(out UserKaiju party, long id, long isFriend)
    {
        if (!GetComDataCtrl())
        {
            party = null;
            return false;
        }
        if (isFriend == 0)
        {
            if (comDataCtrl.UserMonsterList != null)
            {
                UserKaiju[] playerData = comDataCtrl.UserMonsterList.UserKaiju;
                for (int i = 0; i < playerData.Length; ++i)
                {
                    if (id != playerData[i].KaijuId)
                    {
                        continue;
                    }
                    else
                    {
                        party = playerData[i];
                        return true;
                    }
                }
            }
        }
        else if (isFriend != 0)
        {
            if (SceneManager.ComManager.FriendList != null)
            {
                FriendResult[] friendData = SceneManager.ComManager.FriendList.Friends;
                foreach (var friend in friendData)
                {
                    if (id != friend.kaijuFavoriteId)
                    {
                        continue;
                    }
                    else
                    {
                        party = friend.kaijuFavoriteData;
                        friendKaijuIds.Add(friend.kaijuFavoriteId);
                        friendIds.Add(friend.friend.FriendUserId);
                        return true;
                    }
                }
            }
        }
        Debug.Log("get kaiju error");
        party = null;
        return false;
    }

    /// <summary>
    /// Proceeds only with a valid party. The stamina animation starts before the server answers.
    /// After the user refresh succeeds, comStatus is cleared and the checks register their slots in
    /// order: time check, stamina check (which may start the mission and add its own slot), then
    /// SetMissionData. Loading 8261 raised here is dropped by EnterMission.
    /// </summary>
    public void OnClicked()
    {
        if (!SetParty())
        {
            return;
        }
        SoundManager.Instance.PlaySE("10017");
        SceneManager.sceneController.EnableLoading(8261, 3, true);

        StartStAnimation(header.GetCurrentHeaderSt(), header.GetCurrentHeaderSt() - stNum);
        SceneManager.ComManager.GameApi.UpdateUser(
            user =>
            {
                comStatus.Clear();
                CheckDateAndTime(user);
                MissionStCheck(comDataCtrl.PointMaster, user);
                StartCoroutine(SetMissionData());
            },
            error =>
            {
                SceneManager.sceneController.AllDisableLoading();
                DialogManager.ShowCommonDialogWithConnectionErrorTemplate(
                    () =>
                    {
                        SceneManager.sceneController.SetNextScene("6");
                    });
            }
        );
    }

    /// <summary>
    /// The slot index is captured before the asynchronous check so each callback writes to its own
    /// slot. Failure stores the negated ErrorType, so 2 becomes -2, one of the codes
    /// WaitEnterMission handles.
    /// </summary>
    void CheckDateAndTime(User user)
    {
        comStatus.Add(0);
        var timeCheckIdx = comStatus.Count() - 1;
        currentTimeChecker.CheckDateAndTimeOnly(user,
            () =>
            {
                comStatus[timeCheckIdx] = 1;
            },
            () =>
            {
                comStatus[timeCheckIdx] = -currentTimeChecker.ErrorType;
            }
        );
    }

    /// <summary>
    /// The leader slot 0 must be filled. partyIds keeps distinct KaijuMasterIds of filled slots,
    /// kaijuIds is rebuilt from it plus enemyIds, and parties keeps members with a positive KaijuId
    /// for SetMissionData's skill level lookup.
    /// </summary>
    bool SetParty()
    {
        if (comDataCtrl.PartyMember == null)
        {
            OpenErrorDialog("パーティが編成されていません");
            return false;
        }
        if (comDataCtrl.PartyMember[0] == null)
        {
            OpenErrorDialog("リーダー怪獣が編成されていません");
            return false;
        }
        partyIds.Clear();
        foreach (UserKaiju party in comDataCtrl.PartyMember)
        {
            if (party == null)
            {
                continue;
            }
            partyIds.Add(party.KaijuMasterId);
        }
        if (partyIds.Count > 0)
        {
            partyIds = new List<long>(partyIds.Distinct().ToArray());
            kaijuIds.Clear();
            kaijuIds.AddRange(partyIds);
            kaijuIds.AddRange(enemyIds);
            kaijuIds = new List<long>(kaijuIds.Distinct().ToArray());
            parties.Clear();
            foreach (var party in comDataCtrl.PartyMember)
            {
                if (party != null && party.KaijuId > 0)
                {
                    parties.Add(party);
                }
            }
            return true;
        }
        OpenErrorDialog("パーティが編成されていません");
        return false;
    }

    /// <summary>
    /// Handles the -5 stamina shortfall. Items with ItemMasterId from 50000 to 59999 are recovery
    /// items; the one with the lowest id is offered, and the dialog shows its count before and
    /// after use, such as 3 to 2, where [DDDD05]…[-] is NGUI colour markup. Without such an item,
    /// 10 or more gold points allow recovery by stone; with fewer, a purchase is offered through
    /// OpenAgeDialog.
    /// </summary>
    IEnumerator DownloadByItemMaster()
    {
        while (!Cache.IsPrepared("item_master"))
        {
            if (Cache.HasError)
            {

                Cache.ResetError();
                DialogManager.ShowCommonDialogWithConnectionErrorTemplate(() => {
                    SceneManager.sceneController.SetNextScene("6");
                });
            }
            yield return null;
        }
        var itemMaster = Cache.GetMaster<ItemMaster>("item_master");
        var api = SceneManager.ComManager.GameApi;
        if (api == null)
        {
            SceneManager.sceneController.AllDisableLoading();
            DialogManager.ShowCommonDialogOneButton("Error", "実行に失敗しました。\nトップへ戻ります。"
                    , () => {
                            SceneManager.sceneController.SetNextScene("6");
                    });
            yield break;
        }
        SceneManager.sceneController.EnableLoading(3371, 2, true);
        api.GetUserItemList(
            (res) =>
            {
                var userItems = res.ToList();
                if (userItems.Any(x => x.ItemMasterId >= 50000 && x.ItemMasterId < 60000)) // 50000 - 59999
                {
                    var target_item = userItems.Where(x => x.ItemMasterId >= 50000 && x.ItemMasterId < 60000);
                    var itemId = target_item.Min(x => x.ItemMasterId);
                    var target_d = userItems.First(x => x.ItemMasterId == itemId);
                    SceneManager.sceneController.AllDisableLoading();
                    DialogManager.ShowCommonDialog("スタミナが不足しています。", string.Format("{1}を一つ消費して\nスタミナを回復しますか？\n（所持数：{0}個→[DDDD05]{2}[-]個）", target_d.Num, itemMaster.First(x => x.ItemMasterId == itemId).Name, target_d.Num - 1),
                        () =>
                        {
                            SceneManager.sceneController.EnableLoading(2785, 2, true);
                            api.UseItem(itemId,
                                result =>
                                {
                                    SceneManager.sceneController.DisableLoading(2785);
                                    this.header.SetParamWithUpdateUser(false);

                                    DialogManager.ShowCommonDialogOneButton("スタミナ回復", "スタミナを回復しました。",
                                            () =>
                                            {
                                                // comStatus[1] is the stamina slot, second after the
                                                // time check in OnClicked's order. Marking it done
                                                // and running MissionDataCheck adds a fresh
                                                // StartMission slot before WaitEnterMission waits
                                                // again.
                                                comStatus[1] = 1;
                                                StartCoroutine(MissionDataCheck());
                                                StartCoroutine(WaitEnterMission());
                                            });
                                },
                                error =>
                                {
                                    SceneManager.sceneController.AllDisableLoading();
                                    DialogManager.ShowCommonDialogOneButton("Error", "実行に失敗しました。\nトップへ戻ります。"
                                            , () => {
                                                    SceneManager.sceneController.SetNextScene("6");
                                            });
                                }
                            );
                        }
                    );
                }
                else if (SceneManager.ComManager.User.UserStatus.GoldPoint >= 10)
                {
                    SceneManager.sceneController.AllDisableLoading();
                    DialogManager.ShowCommonDialog("スタミナが不足しています。"
                            , "回復アイテムなし\nGオパールを10個消費して\nスタミナを全回復しますか？\n（所持数：" + SceneManager.ComManager.User.UserStatus.GoldPoint + "個→[DDDD05]" + (SceneManager.ComManager.User.UserStatus.GoldPoint - 10) + "[-]個）"
                            , () =>
                            {
                                SceneManager.sceneController.EnableLoading(8335, 2, true);
                                api.RecoverStByStone(
                                    (user) =>
                                    {
                                        SceneManager.sceneController.DisableLoading(8335);
                                        this.header.SetParamWithUpdateUser(false);

                                        DialogManager.ShowCommonDialogOneButton("スタミナ回復", "スタミナを回復しました。",
                                                () =>
                                                {
                                                    comStatus[1] = 1;
                                                    StartCoroutine(MissionDataCheck());
                                                    StartCoroutine(WaitEnterMission());
                                                });
                                    },
                                    error =>
                                    {
                                        SceneManager.sceneController.AllDisableLoading();
                                        DialogManager.ShowCommonDialogOneButton("Error", "実行に失敗しました。\nトップへ戻ります。"
                                                , () => {
                                                        SceneManager.sceneController.SetNextScene("6");
                                                });
                                    }
                                );
                            }
                        );
                }
                else
                {
                    SceneManager.sceneController.AllDisableLoading();
                    DialogManager.ShowCommonDialog("スタミナが不足しています。"
                            , "スタミナが足りないので実行できません。\nGオパールを購入して回復しますか？"
                            , () =>
                            {
                                StartCoroutine(OpenAgeDialog());
                            }
                        );
                }
            },
            (e) =>
            {
                SceneManager.sceneController.AllDisableLoading();
                DialogManager.ShowCommonDialogOneButton("Error", "実行に失敗しました。\nトップへ戻ります。"
                        , () => {
                                SceneManager.sceneController.SetNextScene("6");
                        });
            }
        );
    }

    /// <summary>
    /// Hides the scroll object and fetches the birthday and monthly coin use in parallel. Once both
    /// have arrived, a birthday of 0 or less opens the age dialog, and the scroll object is shown
    /// again 0.2 seconds later through Invoke. Otherwise the payment dialog opens with the computed
    /// age and monthly use, and Init's last callback closes the dialogs and shows the purchase
    /// limit message.
    /// </summary>
    IEnumerator OpenAgeDialog()
    {
        scrollObj.SetActive(false);
        SceneManager.sceneController.EnableLoading(2419, 2, true);
        birthday = -1;
        useMonthly = -1;
        bool isRequestFailed = false;
        SceneManager.ComManager.GameApi.GetUserBirthday(res =>
            {
                birthday = (int)res;
            },
            error =>
            {
                isRequestFailed = true;
                DialogManager.ShowCommonDialogWithConnectionErrorTemplate(null);
            }
        );
        SceneManager.ComManager.GameApi.GetCoinMonthly(res =>
            {
                useMonthly = res;
            },
            error =>
            {
                isRequestFailed = true;
                DialogManager.ShowCommonDialogWithConnectionErrorTemplate(null);
            }
        );

        // Both fields start at -1, so the loop waits for both replies; a failed request ends the
        // wait and releases the loading screen.
        while (birthday < 0 || useMonthly < 0)
        {
            if (isRequestFailed)
            {
                SceneManager.sceneController.DisableLoading(2419);
                yield break;
            }
            yield return null;
        }
        SceneManager.sceneController.DisableLoading(2419);
        if ((birthday) <= 0)
        {
            DialogManager.ShowDialogAtName("ageDialog", true, true);
            Invoke("ShowScrollObj", 0.2f);
        }
        else
        {
            DialogManager.ShowDialogAtName(PaymentDialog.name, true, true);
            paymentItems.Init(
                GetAgeFromBirthday(birthday),
                useMonthly,
                null,
                () =>
                {
                },
                () =>
                {
                    DialogManager.CloseAllDialog(true, false);
                    DialogManager.ShowCommonDialogOneButton("購入", "1ヵ月の購入制限を超えているため、購入できません。", () => { }, null, true, "キャンセル");
                }
            );
            DialogManager.DisableBg();
        }
    }

    private void ShowScrollObj()
    {
        scrollObj.SetActive(true);
    }

    /// <summary>
    /// Splits a yyyymmdd int: the value divided by 10000 is the year, the next two digits the month
    /// and the last two the day, so a value ending in 0415 gives month 4 and day 15.
    /// </summary>
    int GetAgeFromBirthday(int date)
    {
        int year = date / 10000;
        int month = (date / 100) % 100;
        int day = date % 100;

        return GetAgeFromBirthday(year, month, day);
    }

    /// <summary>
    /// Age is the year difference, reduced by one when the server date, converted to local time,
    /// has not yet reached the birthday in that year; for a birthday on month 4 day 15 and a server
    /// date of month 4 day 14, one is subtracted.
    /// </summary>
    int GetAgeFromBirthday(int year, int month, int day)
    {
        System.DateTime nowDate = SceneManager.ComManager.User.CurrentServerTime.ToLocalTime();
        int age = nowDate.Year - year;
        if (nowDate.Month < month || (nowDate.Month == month && nowDate.Day < day))
        {
            age--;
        }
        return age;
    }

    /// <summary>
    /// Reads the three scroll values, rejects impossible dates and asks for confirmation. On
    /// confirm the birthday is sent as year*10000 + month*100 + day, the same layout
    /// GetAgeFromBirthday splits, and success stores it and opens the payment dialog. A failed
    /// request or a cancel restarts the age flow through OpenAgeDialog.
    /// </summary>
    public void OnClickBirthDay()
    {
        DialogManager.CloseDialogAtName("ageDialog", true);
        int year = int.Parse(scrollList[0].CurrentData);
        int month = int.Parse(scrollList[1].CurrentData);
        int day = int.Parse(scrollList[2].CurrentData);
        if (!CheckDate(year, month, day))
        {
            DialogManager.ShowCommonDialogOneButton("年齢確認", "存在しない日付です。",
                () =>
                {
                    StartCoroutine(OpenAgeDialog());
                });
            return;
        }

        int age = GetAgeFromBirthday(year, month, day);

        DialogManager.ShowCommonDialog("年齢確認",
            string.Format("{0}/{1}/{2}     {3}歳\n\nでよろしいでしょうか？", year, month, day, age),
            () =>
            {
                SceneManager.sceneController.EnableLoading(9514, 2, true);
                int inputBirth = year * 10000 + (month * 100) + day;
                SceneManager.ComManager.GameApi.SetUserBirthday(inputBirth,
                    res =>
                    {
                        birthday = inputBirth;
                        userAge = age;
                        SceneManager.sceneController.DisableLoading(9514);

                        DialogManager.ShowDialogAtName(PaymentDialog.name, true, true);
                        paymentItems.Init(
                            userAge,
                            useMonthly
                        );
                        DialogManager.DisableBg();
                    },
                    error =>
                    {
                        SceneManager.sceneController.DisableLoading(9514);
                        DialogManager.ShowCommonDialogWithConnectionErrorTemplate(
                            () =>
                            {
                                StartCoroutine(OpenAgeDialog());
                            }
                        );
                    }
                );
            },
            () =>
            {
                StartCoroutine(OpenAgeDialog());
            }
        );
    }

    /// <summary>
    /// February 29 follows the Gregorian leap rule (divisible by 4, and not by 100 unless by 400),
    /// so 2000 passes and 1900 fails. February 29 in a year not divisible by 4 falls through to the
    /// table, where February has 28 days, and fails. A month outside 1 to 12 is not in the table,
    /// and the lookup throws.
    /// </summary>
    bool CheckDate(int year, int month, int day)
    {
        if (month == 2 && day == 29 && (year % 4) == 0)
        {
            if ((year % 100) != 0 || (year % 400) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        Dictionary<int, int> dic = new Dictionary<int, int>
        {
            {1,31},
            {2,28},
            {3,31},
            {4,30},
            {5,31},
            {6,30},
            {7,31},
            {8,31},
            {9,30},
            {10,31},
            {11,30},
            {12,31},
        };
        if (dic[month] >= day)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adds the stamina slot. When stNum exceeds current St plus OverSt the slot becomes -5, as
    /// with a cost of 9 against St 5 and OverSt 3. Otherwise the mission request starts before the
    /// slot is set to 1; MissionDataCheck reaches StartMission without yielding, so the
    /// StartMission slot is added right after this one.
    /// </summary>
    void MissionStCheck(PointMaster pointMaster, User user)
    {
        comStatus.Add(0);
        var missionStCheckIdx = comStatus.Count() - 1;
        if (stNum > (user.UserStatus.St + user.UserStatus.OverSt))
        {
            comStatus[missionStCheckIdx] = -5;
        }
        else
        {
            StartCoroutine(MissionDataCheck());
            comStatus[missionStCheckIdx] = 1;
        }
    }

    /// <summary>
    /// Collects KaijuIds of the filled party slots and starts the mission with the friend lists
    /// filled by SetPartyMember.
    /// </summary>
    IEnumerator MissionDataCheck()
    {
        List<long> memberIds = new List<long>();
        foreach (var u in comDataCtrl.PartyMember)
        {
            if (u == null) continue;
            memberIds.Add(u.KaijuId);
        }
        StartMission(comDataCtrl.PointMaster.PointMasterId, friendIds, friendKaijuIds, memberIds);
        yield break;
    }

    /// <summary>
    /// Adds its slot first, then waits for the controller, the manager and a non-empty party.
    /// Mission skill levels are built only when not already present: own skill levels plus each
    /// friend's first kaijuSkillLevel entry, filtered to party kaiju and keyed by UserKaijuId,
    /// which must be unique. isCommunicateFinished then stops Update's per-frame work.
    /// </summary>
    IEnumerator SetMissionData()
    {
        comStatus.Add(0);
        var setMissionIdx = comStatus.Count() - 1;

        while (!GetComDataCtrl())
        {
            yield return null;
        }

        while (SceneManager.ComManager == null)
        {
            yield return null;
        }
        var comManager = SceneManager.ComManager;

        while (kaijuIds.Count <= 0 || parties.Count <= 0)
        {
            yield return null;
        }
        if (comDataCtrl.UserKaijuSkillLevelOnMission == null)
        {
            List<long> data = parties.Select(mem => mem.KaijuId).ToList();
            while (comManager.FriendList == null)
            {
                yield return null;
            }
            var uksll = userKaijuList.UserKaijuSkillLevelList.ToList();
            uksll.AddRange(comManager.FriendList.Friends.Select(fr => fr.kaijuSkillLevel[0]));
            comDataCtrl.UserKaijuSkillLevelOnMission = uksll.Where(x => data.Contains(x.UserKaijuId)).ToDictionary(x => x.UserKaijuId);
        }
        isCommunicateFinished = true;
        comStatus[setMissionIdx] = 1;
    }

    /// <summary>
    /// isErrored stops a second error dialog from opening while one is visible, and it also pauses
    /// Update; closing the dialog clears it.
    /// </summary>
    void OpenErrorDialog(string text)
    {
        if (!isErrored)
        {
            isErrored = true;
            DialogManager.ShowCommonDialogOneButton("エラー", text, () => { isErrored = false; });
        }
    }
    /// <summary>
    /// Linear lookups by id that return null when the controller is unavailable or nothing matches;
    /// the friend versions match on kaijuFavoriteId, as GetKaijuData does.
    /// </summary>
    public UserKaiju GetPlayerData(long id)
    {
        if (!GetComDataCtrl())
        {
            return null;
        }
        foreach (var data in comDataCtrl.UserMonsterList.UserKaiju)
        {
            if (data.KaijuId == id)
                return data;
        }
        return null;
    }
    public UserKaiju GetFriendData(long id)
    {
        if (!GetComDataCtrl())
        {
            return null;
        }
        var friends = SceneManager.ComManager.FriendList.Friends;
        if (friends == null)
        {
            return null;
        }

        for (var i = 0; i < friends.Length; i++)
        {
            if (friends[i].kaijuFavoriteId == id)
            {
                return friends[i].kaijuFavoriteData;
            }
        }
        return null;
    }
    public UserPowerCoreList GetFriendPowerCoreData(long id)
    {
        if (!GetComDataCtrl())
        {
            return null;
        }
        var friends = SceneManager.ComManager.FriendList.Friends;
        if (friends == null)
        {
            return null;
        }

        for (var i = 0; i < friends.Length; i++)
        {
            if (friends[i].kaijuFavoriteId == id)
            {
                return friends[i].FriendPowerCoreList;
            }
        }
        return null;
    }
    /// <summary>
    /// Returns true when another party slot holds the same CharacterMasterId as own kaiju
    /// monsterId. The slot at setIdx is excluded so the slot being replaced does not count, and
    /// empty slots or KaijuId 0 or less are skipped.
    /// </summary>
    public bool CheckSameCharacter(long monsterId, int setIdx = -1)
    {
        var mems = comDataCtrl.PartyMember;
        for (var i = 0; i < mems.Length; i++)
        {
            if (mems[i] == null || i == setIdx || mems[i].KaijuId <= 0)
            {
                continue;
            }
            var kaiju = GetPlayerData(monsterId);
            if (kaiju.CharacterMasterId == mems[i].CharacterMasterId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Friend pairs are encoded as "userId,kaijuId". With more than one friend, each pair is
    /// followed by "#", so users 12 and 56 with kaiju 34 and 78 give "12,34#56,78#", while a single
    /// friend gives "12,34". The slot is added before the request so WaitEnterMission waits for it.
    /// On success, enemy, destroy and result data are stored on the controller, and the enemies'
    /// kaiju master ids are appended to kaijuIds.
    /// </summary>
    void StartMission(long pointMasterId, List<long> friUserIds, List<long> friKaijuIds, List<long> memKaijuIds)
    {
        var api = SceneManager.ComManager.GameApi;
        string friendUserIdsKaijuIds = string.Empty;
        if (friUserIds != null && friKaijuIds != null && friUserIds.Count >= 1 && friKaijuIds.Count >= 1)
        {
            for (int n = 0; n < friUserIds.Count; ++n)
            {
                friendUserIdsKaijuIds += string.Empty + friUserIds[n] + "," + string.Empty + friKaijuIds[n];
                if (friUserIds.Count > 1)
                {
                    friendUserIdsKaijuIds += "#";
                }
            }
        }

        comStatus.Add(0);
        var startMissionIdx = comStatus.Count() - 1;
        api.StartMission(pointMasterId,
                    friendUserIdsKaijuIds,
                    memKaijuIds,
                    result =>
                    {
                        comDataCtrl.SetUpEnemys(result["waveMonsterIds"], result["waveEnemyMoneyPoints"], result["waveEnemyMonsterExps"], result["waveEnemySt"], result["waveEnemyGoldPoint"]);
                        if ((long)result["destroyFlag"] == 1)
                        {
                            comDataCtrl.SetUpDestroyInfo(result["destoryObjectMasterId"], result["destroyTime"]);
                        }
                        else
                        {
                            comDataCtrl.destroyInfo = null;
                        }
                        comDataCtrl.SetDataForResultDisp(result["monsterExp"], result["goldPoint"], result["st"], result["moneyPoint"], result["dropRewardGroupMasterId"], result["userExp"]);
                        kaijuIds.AddRange(comDataCtrl.GetEnemysKaijuMasterIdOnMission());
                        isReturnStartMissionApi = true;
                        comStatus[startMissionIdx] = 1;
                    },
                    error =>
                    {
                        // Known server messages map to codes -12 to -17, each with its own dialog
                        // in WaitEnterMission; any other message becomes -11.
                        switch (error.ErrorMessage)
                        {
                            case "start mission error on friends":
                                comStatus[startMissionIdx] = -12;
                                break;
                            case "start mission error on attackKaiju":
                                comStatus[startMissionIdx] = -13;
                                break;
                            case "start mission point_master_id error":
                                comStatus[startMissionIdx] = -14;
                                break;
                            case "start mission under st":
                                comStatus[startMissionIdx] = -15;
                                break;
                            case "start mission monster_id error":
                                comStatus[startMissionIdx] = -16;
                                break;
                            case "start mission friend time error":
                                comStatus[startMissionIdx] = -17;
                                break;
                            default:
                                comStatus[startMissionIdx] = -11;
                                break;
                        }
                    }
                );
    }
    /// <summary>
    /// Writes "-1" to the six PartyPlayer keys read in LoadMasterData, then reloads scene "2".
    /// </summary>
    public void ResetParty()
    {
        for (var i = 0; i < 6; i++)
        {
            PlayerPrefs.SetString("PartyPlayer" + i, "-1");
        }
        SceneManager.sceneController.SetNextScene("2");
    }

    public void onClickCancel()
    {
        DialogManager.CloseDialogAtName(PaymentDialog.name, true);
    }

    /// <summary>
    /// Applies the sort dialog's rank limit and sort type to both scrolls in the same way as the
    /// initial sort in Update, then closes the dialogs.
    /// </summary>
    public void OnClickSort()
    {
        SortKaijuIcon(comDataCtrl.UserMonsterList.UserKaiju, sortDialog.GetRankIdx(), sortDialog.GetSortIdx());
        playerScr.GetComponent<MonsterScroll>().SortMonster(drawIdx);

        var ms = friendScr.GetComponent<MonsterScroll>();
        var friendId = ms.KaijuObj.Select(x => long.Parse(x.name));
        SortKaijuIcon(SceneManager.ComManager.FriendList.Friends.Select(x => x.kaijuFavoriteData).Where(x => friendId.Any(y => y == x.KaijuId)).ToArray(), sortDialog.GetRankIdx(), sortDialog.GetSortIdx());
        ms.SortMonster(drawIdx);

        sortDialog.UpdateIdx();
        DialogManager.CloseAllDialog(true, false);
    }

    /// <summary>
    /// Builds drawIdx by insertion. Each kaiju within limitRank (0 means 10) is inserted before the
    /// first placed entry for which IsInsertSort(placed, new) is true, or appended, so ties keep
    /// input order. Sort type 3 skips comparison. No level list is passed, so types 10 and above
    /// also compare false and keep input order. With isMax false, kaiju at or above their MaxLevel
    /// are left out.
    /// </summary>
    private void SortKaijuIcon(UserKaiju[] ukl, int limitRank = 0, int sortType = 0, bool isMax = true)
    {
        if (limitRank == 0)
        {
            limitRank = 10;
        }
        drawIdx.Clear();
        int num = ukl.Length;
        for (int i = 0; i < num; ++i)
        {
            if (ukl[i].Rank <= limitRank)
            {
                if (!isMax)
                {
                    var comp = kaijuMasterList.Values.Where(x => x.KaijuMasterId == ukl[i].KaijuMasterId);
                    if (comp.Any() && ukl[i].Level >= comp.First().MaxLevel)
                    {
                        continue;
                    }
                }
                bool insert = false;
                if (sortType != 3)
                {
                    int dNum = drawIdx.Count;
                    for (int j = 0; j < dNum; ++j)
                    {
                        if (IsInsertSort(ukl[drawIdx[j]], ukl[i], sortType, kaijuMasterList))
                        {
                            drawIdx.Insert(j, i);
                            insert = true;
                            break;
                        }
                    }
                }
                if (!insert)
                {
                    drawIdx.Add(i);
                }
            }
        }
    }
    public void OpenAutoSelectDialog()
    {
        DialogManager.ShowDialogAtName("AutoSelectDialog", true, true);
    }

    /// <summary>
    /// The sort type is the clicked button's name parsed as an int; after the party is reset, slots
    /// where GetSortKaiju returned -1 stay empty.
    /// </summary>
    public void SetAutoPartySelect()
    {
        Party party = playerParty.GetComponent<Party>();
        party.ResetParty();
        int sortType = int.Parse(UIButton.current.name);
        List<int> sortIdx = GetSortKaiju(comDataCtrl.UserMonsterList.UserKaiju, sortType, playerMax);
        for (int i = 0; i < playerMax; i++)
        {
            if (sortIdx[i] < 0)
            {
                continue;
            }
            party.SetMonster(i, comDataCtrl.UserMonsterList.UserKaiju[sortIdx[i]].KaijuId);
        }
        DialogManager.CloseAllDialog(true, false);
    }

    /// <summary>
    /// Orders every own kaiju with IsInsertSort, including level stats, then takes them in that
    /// order, skipping any whose CharacterMasterId is already taken, and pads with -1 to exactly
    /// num entries. With num 3 and sorted characters A, A, B, the result is the first A, then B,
    /// then -1.
    /// </summary>
    private List<int> GetSortKaiju(UserKaiju[] ukl, int sortType = 4, int num = 6)
    {
        List<int> sortIdx = new List<int>();
        for (int i = 0, len = ukl.Length; i < len; i++)
        {
            bool insert = false;
            for (int j = 0, sNum = sortIdx.Count; j < sNum; j++)
            {
                if (IsInsertSort(ukl[sortIdx[j]], ukl[i], sortType, kaijuMasterList, kaijuLevelMasterList))
                {
                    sortIdx.Insert(j, i);
                    insert = true;
                    break;
                }
            }
            if (!insert)
            {
                sortIdx.Add(i);
            }
        }

        var ret = new List<int>();
        int sortedCount = sortIdx.Count;
        int sortPos = 0;
        while (ret.Count < num)
        {
            if (sortedCount > sortPos)
            {
                var target = kaijuMasterList[userKaijuList.UserKaiju[sortIdx[sortPos]].KaijuMasterId];
                int count = ret.Count;
                bool add = false;
                for (int j = 0; j < count; j++)
                {
                    var check = kaijuMasterList[userKaijuList.UserKaiju[ret[j]].KaijuMasterId];
                    if (target.CharacterMasterId == check.CharacterMasterId)
                    {
                        add = true;
                        break;
                    }
                }
                if (!add)
                {
                    ret.Add(sortIdx[sortPos]);
                }
            }
            else
            {
                ret.Add(-1);
            }
            sortPos++;
        }
        return ret;
    }

    /// <summary>
    /// Returns true when desc, the kaiju being placed, should go before src, one already placed.
    /// Stats are master values scaled by the level row in per mille, so Attack 500 with a level
    /// Attack of 1200 gives 600; without a level list they stay at master values. First throws if
    /// no level row matches the attribute and level.
    /// </summary>
    private bool IsInsertSort(UserKaiju src, UserKaiju desc, int sortType, Dictionary<long, KaijuMaster> kml, KaijuLevelMaster[] klmList = null)
    {
        KaijuMaster srcKm = kml.Values.First(x => x.KaijuMasterId == src.KaijuMasterId);
        KaijuMaster descKm = kml.Values.First(x => x.KaijuMasterId == desc.KaijuMasterId);
        KaijuLevelMaster srcKlm = null;
        KaijuLevelMaster descKlm = null;
        if (klmList != null)
        {
            srcKlm = klmList.First(x => x.AttributeId == srcKm.AttributeId && x.Level == src.Level);
            descKlm = klmList.First(x => x.AttributeId == descKm.AttributeId && x.Level == desc.Level);
        }
        else if (sortType >= 10)
        {
            return false;
        }
        int srcAtk = (int)(srcKm.Attack * ((srcKlm == null) ? 1d : (srcKlm.Attack / 1000d)));
        int descAtk = (int)(descKm.Attack * ((descKlm == null) ? 1d : (descKlm.Attack / 1000d)));
        int srcDef = (int)(srcKm.Defense * ((srcKlm == null) ? 1d : (srcKlm.Defense / 1000d)));
        int descDef = (int)(descKm.Defense * ((descKlm == null) ? 1d : (descKlm.Defense / 1000d)));
        int srcHp = (int)(srcKm.Hp * ((srcKlm == null) ? 1d : (srcKlm.Hp / 1000d)));
        int descHp = (int)(descKm.Hp * ((descKlm == null) ? 1d : (descKlm.Hp / 1000d)));
        int srcAll = srcAtk + srcDef + srcHp;
        int descAll = descAtk + descDef + descHp;
        // Type 0 orders by element ascending, then rank and level descending. Type 1 orders by
        // level ascending and type 2 by level descending, both then by element ascending and rank
        // descending. Types 10 to 13 order by attack, defense, hp or speed descending, then by
        // stat total descending, then by KaijuId ascending. Types 14 to 18 bring elements 1 to 5
        // first.
        switch (sortType)
        {
            case 0:
                if (srcKm.ElementId > descKm.ElementId)return true;
                if (srcKm.ElementId == descKm.ElementId)
                {
                    if (src.Rank < desc.Rank)return true;
                    if (src.Rank == desc.Rank && src.Level < desc.Level)return true;
                }
                break;
            case 1:
				if(src.Level > desc.Level)return true;
                if(src.Level == desc.Level){
                    if(srcKm.ElementId > descKm.ElementId)return true;
                    if(srcKm.ElementId == descKm.ElementId && src.Rank < desc.Rank)return true;
                }
                break;
            case 2:
                if (src.Level < desc.Level)return true;
                if (src.Level == desc.Level)
                {
                    if (srcKm.ElementId > descKm.ElementId)return true;
                    if (srcKm.ElementId == descKm.ElementId && src.Rank < desc.Rank)return true;
                }
                break;
            case 10:
                if (srcAtk < descAtk)
                {
                    return true;
                }
                if (srcAtk == descAtk)
                {
                    if (srcAll < descAll)
                    {
                        return true;
                    }
                    if (srcAll == descAll && src.KaijuId > desc.KaijuId)
                    {
                        return true;
                    }
                }
                break;
            case 11:
                if (srcDef < descDef)
                {
                    return true;
                }
                if (srcDef == descDef)
                {
                    if (srcAll < descAll)
                    {
                        return true;
                    }
                    if (srcAll == descAll && src.KaijuId > desc.KaijuId)
                    {
                        return true;
                    }
                }
                break;
            case 12:
                if (srcHp < descHp)
                {
                    return true;
                }
                if (srcHp == descHp)
                {
                    if (srcAll < descAll)
                    {
                        return true;
                    }
                    if (srcAll == descAll && src.KaijuId > desc.KaijuId)
                    {
                        return true;
                    }
                }
                break;
            case 13:
                if (srcKm.Speed < descKm.Speed)
                {
                    return true;
                }
                if (srcKm.Speed == descKm.Speed)
                {
                    if (srcAll < descAll)
                    {
                        return true;
                    }
                    if (srcAll == descAll && src.KaijuId > desc.KaijuId)
                    {
                        return true;
                    }
                }
                break;
            case 14:
                return IsSortElement(1, src, desc, srcKm, descKm, srcKlm, descKlm);
            case 15:
                return IsSortElement(2, src, desc, srcKm, descKm, srcKlm, descKlm);
            case 16:
                return IsSortElement(3, src, desc, srcKm, descKm, srcKlm, descKlm);
            case 17:
                return IsSortElement(4, src, desc, srcKm, descKm, srcKlm, descKlm);
            case 18:
                return IsSortElement(5, src, desc, srcKm, descKm, srcKlm, descKlm);
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Places kaiju of the chosen element first. When both or neither have that element, the order
    /// is element ascending, then level-row stat total descending, then KaijuId ascending. The
    /// level rows are read directly, so the caller must have passed a level list to IsInsertSort.
    /// </summary>
    private bool IsSortElement(int element, UserKaiju src, UserKaiju desc, KaijuMaster srcKm, KaijuMaster descKm, KaijuLevelMaster srcKlm, KaijuLevelMaster descKlm)
    {
        if (srcKm.ElementId != element && descKm.ElementId == element)
        {
            return true;
        }
        if (!((srcKm.ElementId == element) ^ (descKm.ElementId == element)))
        {
            if (srcKm.ElementId > descKm.ElementId)
            {
                return true;
            }
            if (srcKm.ElementId == descKm.ElementId)
            {
                int srcAll = srcKlm.Attack + srcKlm.Defense + srcKlm.Hp;
                int descAll = descKlm.Attack + descKlm.Defense + descKlm.Hp;
                if (srcAll < descAll)
                {
                    return true;
                }
                if (srcAll == descAll && src.KaijuId > desc.KaijuId)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Stores the tutorial checkbox as 1 or 0 under "TutorialRec" before closing that dialog.
    /// </summary>
    public void CloseTutorialRec()
    {
        if (tutoRec.IsChecked)
        {
            PlayerPrefs.SetInt("TutorialRec", 1);
        }
        else
        {
            PlayerPrefs.SetInt("TutorialRec", 0);
        }
        DialogManager.CloseDialogAtName("TutorialRec", true);
    }

    /// <summary>
    /// These master arrays are null until LoadMasterData has taken them from the cache.
    /// </summary>
    public PlayerLevelMaster[] PlayerLevelMaster
    {
        get { return playerLevelMaster; }
    }
    public CharacterMaster[] CharacterMaster
    {
        get { return characterMaster; }
    }
    /// <summary>
    /// Null until the first dictionary-based GetKaijuSS receives its download list.
    /// </summary>
    public Dictionary<string, DownloadList2Master> DownloadListMasterList
    {
        get { return downloadListMasterList; }
    }
    public KaijuGwaveMaster[] KaijuGwaveMasterList
    {
        get { return kaijuGwaveMasterList; }
    }
    public KaijuLevelMaster[] KaijuLevelMasterList
    {
        get { return kaijuLevelMasterList; }
    }
    /// <summary>
    /// Starts at -1 and is replaced by the server reply requested in LoadMasterData; the lock list
    /// below stays null until its request in Start succeeds.
    /// </summary>
    public long FavoriteUserKaijuId
    {
        get { return favoriteUserKaijuId; }
        set { favoriteUserKaijuId = value; }
    }
    public List<long> LockUserKaijuId
    {
        get { return lockUserKaijuId; }
        set { lockUserKaijuId = value; }
    }

    public SkillListMaster[] SkillListMasterList
    {
        get { return skillListMasterList; }
    }
    public UserKaijuList UserKaijuList
    {
        get { return userKaijuList; }
    }
}
