/*
 * Runs a player-versus-player lobby screen. Start fires independent asynchronous requests whose
 * callbacks fill private fields: the player's kaiju list, master tables, defence deck, battle
 * history, achievement id lists, download list and locked ids. Coroutines poll those fields for
 * non-null values before they build the UI that needs them. The opponent list is fetched only
 * after a non-empty defence deck is found, and it is refreshed by a 60-minute countdown checked
 * every frame or by a paid manual refresh. Party and defence scrolls share one index order built
 * by insertion sort through IsInsertSort. Any failed request goes to a one-shot error dialog that
 * leaves for scene "6".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;

public class PvpController : MonoBehaviour
{
    /// <summary>
    /// Reward item type codes, compared against ItemMasterId / 10000 in CreateIcon and AssignIcon;
    /// for example item 10005 gives 1 and item 300123 gives 30.
    /// </summary>
    private const int AWAKE_ICON = 1;
    private const int KAIJU_ICON = 9;
    private const int POWER_CORE_ICON = 30;
    /// <summary>
    /// Both 30 and 31 are routed to the same power-core lookup, so either prefix resolves through
    /// powerCoreMasterList.
    /// </summary>
    private const int POWER_CORE_ICON_2 = 31;

    public GameObject enemyDataPf;

    public GameObject achievePf;
    public GameObject achieveCompPf;
    public UILabel[] userHistoryLabel;
    public UILabel[] canGetNumLabel;

    public UIGrid enemyParentGrid;
    public UIGrid[] achieveParentGrid;
    public UIScrollView achieveScrollView;

    public GameObject loadingObj;

    public MonsterScroll[] monsterScroll;
    public Scene2_12 partySelectScene;
    public MonsterScroll[] defMonsterScroll;
    public Scene2_13 defenceSelectScene;

    public Header header;

    public SortDialog sortDialog;

    /// <summary>
    /// Opponent panels keyed by opponent UserId; when two friends share an id, the first panel
    /// built is the one kept.
    /// </summary>
    private Dictionary<long, PvpEnemyData> enemyDataList = new Dictionary<long, PvpEnemyData>();
    private List<AchievementData> achievementDataList = new List<AchievementData>();
    /// <summary>
    /// Reward items per achievement id. CreateAchievementList and CreateIcon only read entries that
    /// are present, and skip achievements with no entry.
    /// </summary>
    private Dictionary<long, List<RewardItemMaster>> getItemList = new Dictionary<long, List<RewardItemMaster>>();

    /// <summary>
    /// Stays -1 until GetFavoriteUserKaijuId answers; the public property can overwrite it.
    /// </summary>
    private long favoriteUserKaijuId = -1;

    public UILabel limitTimeLabel;

    private GameApi gameApi;
    private CommunicationDataController comDataCtrl;

    private PvpMatchingUserList matchingUserList;
    private UserKaiju[] defenceDeck;
    private Dictionary<string, int> userPvpHistory;

    private AchievementPvpMaster[] achievementPvpMasterList;
    private RewardItemMaster[] rewardItemMasterList;
    /// <summary>
    /// Built with ToDictionary in LoadMasterData, so these master lookups stay null until every
    /// master is cached; a duplicate id in a table would make ToDictionary throw.
    /// </summary>
    private Dictionary<long, RewardGroupMaster> rewardGroupMasterList;
    private Dictionary<long, AwakeItemMaster> awakeItemMasterList;
    /// <summary>
    /// Keyed by PowerCoreMasterId * 10 + Level, so lookups must rebuild the key as ItemMasterId *
    /// 10 + Param1.
    /// </summary>
    private Dictionary<long, PowerCoreMaster> powerCoreMasterList;
    private Dictionary<long, KaijuMaster> kaijuMasterList;
    private UserKaijuList userKaijuList;
    private KaijuLevelMaster[] kaijuLevelMasterList;
    private CharacterMaster[] characterMasterList;
    private PlayerLevelMaster[] playerLevelMasterList;
    private Dictionary<string, DownloadList2Master> downloadListMasterList;
    private SkillListMaster[] skillListMasterList;
    private KaijuGwaveMaster[] kaijuGwaveMasterList;
    private List<long> lockUserKaijuId;

    /// SkillStatus.
    [HideInInspector]
    public Dictionary<long, SkillStatusMaster> SkillStatusDic { get; set; }
    /// SkillLevel.
    [HideInInspector]
    public Dictionary<string, SkillLevelMaster> SkillLevelDic { get; set; }

    /// <summary>
    /// Set from CheckSetDeck and cleared again when the fetched deck has no kaiju in any slot.
    /// </summary>
    private bool isSetDeck = false;
    /// <summary>
    /// Latch that keeps OpenErrorDialog to a single dialog; nothing in this class resets it.
    /// </summary>
    private bool isErrored = false;

    /// <summary>
    /// Each of these six lists stays null while its request is pending, and CreateAchievementList
    /// resets them to null. Coroutines treat null as "not loaded yet" and empty as "loaded, nothing
    /// to show".
    /// </summary>
    private List<long> completedList;
    private List<long> completedDayList;
    private List<long> completedEventList;

    private List<long> canGetList;
    private List<long> canGetDayList;
    private List<long> canGetEventList;

    /// <summary>
    /// Indices into userKaijuList.UserKaiju in display order, rebuilt by SortKaijuIcon and passed
    /// to both scrolls' SortMonster.
    /// </summary>
    private List<int> drawIdx = new List<int>();

    /// <summary>
    /// Time of the last countdown update. CheckMatchingLimitTime compares against it to decide when
    /// to recompute.
    /// </summary>
    private DateTime nowTime = new DateTime();
    /// <summary>
    /// Start time of the last opponent list that expired and triggered a reload, so each expired
    /// list reloads only once.
    /// </summary>
    private DateTime reloadedListTime = new DateTime();

    /// <summary>
    /// The requests below run concurrently and finish in any order. Each consumer checks for the
    /// data it needs, so the order of these calls does not decide the order of completion.
    /// </summary>
    public void Start()
    {
        // Clears any scene parameter left by the scene that opened this one.
        SceneManager.sceneManager.ChangeParam = string.Empty;

        gameApi = SceneManager.ComManager.GameApi;

        // 達成報酬状況をロード
        LoadUserAchievementData();

        // 通信データコントローラー
        StartCoroutine(LoadComDataCtrl());

        // マスター情報をロード
        StartCoroutine(LoadMasterData());

        // 開始時点の自身のKaijuリストを取得
        gameApi.GetKaijuList(
            list =>
            {
                userKaijuList = list;
                // The scrolls need the masters too; once they are in, LoadMasterData builds them.
                if (kaijuLevelMasterList != null) CreateUserMonsterScroll();
            },
            error => { OpenErrorDialog(); });

        // 防衛用デッキをロード
        LoadDefenceDeck();

        // 対戦履歴をロード
        LoadHistory();

        // ダウンロード用のマスター情報を取得
        SceneManager.ComManager.GetDownLoadList(list => {
            // WaitCreate waits for this dictionary before it can request any sprite textures.
            downloadListMasterList = list;
        });

        // 達成報酬をロードしたのち現在受け取りできるものがあるか判定
        StartCoroutine(CheckCanGetAchievement());

        // 保護するフレンズのIdを取得
        SceneManager.ComManager.GameApi.GetLockUserKaijuIds(
            list =>
            {
                // Only stored here, for other code to read and change through LockUserKaijuId.
                lockUserKaijuId = list;
            },
            error =>
            {
                OpenErrorDialog();
            });
    }

    /// <summary>
    /// Searches for the object by name once per frame until it exists and has the component.
    /// StartPvp, LoadHistory and SetPvpEnemyUserId all use comDataCtrl.
    /// </summary>
    private IEnumerator LoadComDataCtrl()
    {
        while (comDataCtrl == null)
        {
            var ctrlObj = GameObject.Find("CommunicationDataController");
            if (ctrlObj != null)
            {
                comDataCtrl = ctrlObj.GetComponent<CommunicationDataController>();
            }
            yield return null;
        }
    }

    // 現在受け取りできるものがあるか判定
    private IEnumerator CheckCanGetAchievement()
    {
        // ローディング表示
        SceneManager.sceneController.EnableLoading(5891);

        // 現在受け取りできる達成報酬（Idリスト）の取得完了を待機
        while (canGetList == null || canGetDayList == null || canGetEventList == null)
        {
            yield return null;
        }

        // ローディング非表示
        SceneManager.sceneController.DisableLoading(5891);

        // After hiding its own loading indicator, it waits until no loading is shown, yields one
        // more frame, and checks again. This keeps the unclaimed-reward dialog from opening while
        // another loader that starts a frame later is still showing.
        while (SceneManager.sceneController.IsLoading())
        {
            yield return null;
        }
        yield return null;
        while (SceneManager.sceneController.IsLoading())
        {
            yield return null;
        }

        // 現在受け取りできる報酬があるか判定
        if (canGetList.Any() || canGetDayList.Any() || canGetEventList.Any())
        {
            DialogManager.ShowCommonDialog("決闘報酬", "未受け取りの決闘報酬があります。", () =>
            {
                SceneManager.sceneController.SetScene("2-15");
            },
            null, null, true, "受け取りに行く", "キャンセル");
        }
    }

    /// <summary>
    /// Requests every master, then polls the cache each frame. On a cache error it resets the flag,
    /// shows the error dialog and stops, leaving every master field null.
    /// </summary>
    private IEnumerator LoadMasterData()
    {
        SceneManager.sceneManager.Comon.LoadMaster<AchievementPvpMaster>("achievement_pvp_master");
        SceneManager.sceneManager.Comon.LoadMaster<RewardItemMaster>("reward_item_master");
        SceneManager.sceneManager.Comon.LoadMaster<RewardGroupMaster>("reward_group_master");
        SceneManager.sceneManager.Comon.LoadMaster<AwakeItemMaster>("awake_item_master");
        SceneManager.sceneManager.Comon.LoadMaster<PowerCoreMaster>("power_core_master");
        SceneManager.sceneManager.Comon.LoadMaster<KaijuMaster>("kaiju_master");
        SceneManager.sceneManager.Comon.LoadMaster<KaijuLevelMaster>("kaiju_level_master");
        SceneManager.sceneManager.Comon.LoadMaster<CharacterMaster>("character_master");
        SceneManager.sceneManager.Comon.LoadMaster<PlayerLevelMaster>("player_level_master");
        SceneManager.sceneManager.Comon.LoadMaster<SkillListMaster>("skill_list_master");
        SceneManager.sceneManager.Comon.LoadMaster<KaijuGwaveMaster>("kaiju_gwave_master");

        // Get skill status master dictionary.
        SceneManager.sceneManager.CacheMaster.GetSkillStatusMasterDictionary(res => SkillStatusDic = res);
        // Get skill level master dictionary.
        SceneManager.sceneManager.CacheMaster.GetSkillLevelMasterDictionary(res => SkillLevelDic = res);

        SceneManager.ComManager.GetFavoriteUserKaijuId(kaijuId => { this.favoriteUserKaijuId = kaijuId; });

        // The name list must match the LoadMaster calls above; a master loaded but not listed here
        // could be read before it is ready.
        while (!Cache.IsPrepared(new string[] {
				"achievement_pvp_master",
				"reward_item_master",
			    "reward_group_master",
                "awake_item_master",
                "power_core_master",
                "kaiju_master",
                "kaiju_level_master",
                "character_master",
                "skill_list_master",
                "kaiju_gwave_master",
                "player_level_master",
			}))
        {
            if (Cache.HasError)
            {
                Cache.ResetError();
                OpenErrorDialog();
                yield break;
            }
            yield return null;
        }

        achievementPvpMasterList = Cache.GetMaster<AchievementPvpMaster>("achievement_pvp_master");
        rewardItemMasterList = Cache.GetMaster<RewardItemMaster>("reward_item_master");
        rewardGroupMasterList = Cache.GetMaster<RewardGroupMaster>("reward_group_master").ToDictionary(x => x.RewardGroupMasterId);
        awakeItemMasterList = Cache.GetMaster<AwakeItemMaster>("awake_item_master").ToDictionary(x => x.AwakeItemMasterId);
        // Composite key; for example PowerCoreMasterId 12 at Level 3 becomes 123.
        powerCoreMasterList = Cache.GetMaster<PowerCoreMaster>("power_core_master").ToDictionary(x => x.PowerCoreMasterId * 10 + x.Level);
        kaijuMasterList = Cache.GetMaster<KaijuMaster>("kaiju_master").ToDictionary(x => x.KaijuMasterId);
        kaijuLevelMasterList = Cache.GetMaster<KaijuLevelMaster>("kaiju_level_master");
        characterMasterList = Cache.GetMaster<CharacterMaster>("character_master");
        playerLevelMasterList = Cache.GetMaster<PlayerLevelMaster>("player_level_master");
        skillListMasterList = Cache.GetMaster<SkillListMaster>("skill_list_master");
        kaijuGwaveMasterList = Cache.GetMaster<KaijuGwaveMaster>("kaiju_gwave_master");
        // Builds the scrolls here only if the kaiju list arrived first; otherwise the GetKaijuList
        // callback in Start builds them once kaijuLevelMasterList is set.
        if (userKaijuList != null) CreateUserMonsterScroll();

        // 達成状況の読み込み待機
        while (canGetList == null || canGetDayList == null || canGetEventList == null || completedList == null || completedDayList == null || completedEventList == null || SkillStatusDic == null || SkillLevelDic == null)
        {
            yield return null;
        }

        StartCoroutine(CreateAchievementList());
    }

    /// <summary>
    /// Opponents are loaded only after a defence deck with at least one kaiju is confirmed. With no
    /// deck, or an empty one, the screen switches to scene "2-13" instead.
    /// </summary>
    public void LoadDefenceDeck()
    {
        var user = SceneManager.ComManager.User;
        gameApi.CheckSetDeck(
            info =>
            {
                // Any positive count from the server means a deck is registered; zero or below
                // means none.
                isSetDeck = (info > 0);
                if (isSetDeck)
                {
                    gameApi.GetDeck(
                        user.UserId,
                        1,
                        res =>
                        {
                            // Builds a fixed six-slot array indexed by each entry's position.
                            // Entries whose position is outside 0..5 are dropped, and slots with
                            // no entry stay null.
                            defenceDeck = new UserKaiju[6];
                            for (int i = 0; i < defenceDeck.Length; ++i)
                            {
                                foreach (var data in res.KaijuDatas)
                                {
                                    if (data.position == i)
                                    {
                                        defenceDeck[i] = data.userKaiju;
                                    }
                                }
                            }
                            // A deck whose slots are all null counts as no deck: the flag and
                            // array are cleared before switching scenes.
                            if (defenceDeck == null || defenceDeck.All(x => x == null))
                            {
                                isSetDeck = false;
                                defenceDeck = null;
                                SceneManager.sceneController.SetScene("2-13");
                            }
                            else
                            {
                                LoadMatchingUserList();
                            }
                        },
                        error =>
                        {
                            OpenErrorDialog();
                        });
                }
                else
                {
                    SceneManager.sceneController.SetScene("2-13");
                }
            },
            error =>
            {
                OpenErrorDialog();
            });
    }

    /// <summary>
    /// Clears the panel map before the request, so IsCreateEnemyList reads false until
    /// CreateEnemyList rebuilds it.
    /// </summary>
    private void LoadMatchingUserList()
    {
        enemyDataList.Clear();
        gameApi.GetMatchingUserList(
            list =>
            {
                matchingUserList = list;
                CreateEnemyList();
            },
            error =>
            {
                OpenErrorDialog();
            });
    }
    /// <summary>
    /// Asks for confirmation before the paid refresh. The dialog text states the cost of five G
    /// opals, and this code does not check the balance.
    /// </summary>
    public void UpdateMatchingUserList()
    {
        DialogManager.ShowCommonDialog("対戦相手リスト更新", "Gオパール×5を消費して対戦相手リストを更新しますか?", () =>
            {
                // The same id 3889 is passed to DisableLoading on success; on failure
                // OpenErrorDialog clears every loader instead.
                SceneManager.sceneController.EnableLoading(3889);
                // With the list null, CheckMatchingLimitTime returns early, so the countdown
                // cannot start a reload while this request is in flight.
                matchingUserList = null;
                gameApi.UpdateMatchingUserList(
                    res =>
                    {
                        matchingUserList = res;
                        CreateEnemyList();
                        // Refreshes the header so the currency spent on the refresh is shown.
                        header.SetParamWithUpdateUser();
                        SceneManager.sceneController.DisableLoading(3889);
                        DialogManager.ShowCommonDialogOneButton("対戦相手リスト更新", "リストを更新しました",
                            () => { }, null, true, "はい");
                    },
                    error =>
                    {
                        OpenErrorDialog();
                    });
            }, null, null, true, "はい", "いいえ");
    }

    /// <summary>
    /// Every request failure in this class ends here. Only the first call shows the dialog, which
    /// clears all loaders and moves to scene "6"; later failures are ignored because of isErrored.
    /// </summary>
    public void OpenErrorDialog()
    {
        if (!isErrored)
        {
            SceneManager.sceneController.AllDisableLoading();
            DialogManager.ShowCommonDialogOneButton("通信エラー", "トップに戻ります。", () =>
            {
                SceneManager.sceneController.AllDisableLoading();
                SceneManager.sceneController.SetNextScene("6");
            },
            null, true, "OK");
            isErrored = true;
        }
    }

    /// <summary>
    /// Runs every frame, but the check returns at once until an opponent list with at least one
    /// friend is loaded.
    /// </summary>
    public void Update()
    {
        CheckMatchingLimitTime();
    }

    /// <summary>
    /// Stores the history dictionary on comDataCtrl and in userPvpHistory, then fills eight labels.
    /// Indices 0–3 hold overall attack and defence wins and losses, and 4–7 hold the daily ones.
    /// The dictionary must contain all eight keys and the label array at least eight entries.
    /// </summary>
    private void LoadHistory()
    {
        gameApi.GetPvpHistory(
            res =>
            {
                comDataCtrl.pvpPlayersHistry = userPvpHistory = res;
                userHistoryLabel[0].text = string.Format("勝利：{0}", res["WinCount"]);
                userHistoryLabel[1].text = string.Format("敗北：{0}", res["LoseCount"]);
                userHistoryLabel[2].text = string.Format("勝利：{0}", res["DefenceWinCount"]);
                userHistoryLabel[3].text = string.Format("敗北：{0}", res["DefenceLoseCount"]);
                userHistoryLabel[4].text = string.Format("勝利：{0}", res["DayWinCount"]);
                userHistoryLabel[5].text = string.Format("敗北：{0}", res["DayLoseCount"]);
                userHistoryLabel[6].text = string.Format("勝利：{0}", res["DefenceDayWinCount"]);
                userHistoryLabel[7].text = string.Format("敗北：{0}", res["DefenceDayLoseCount"]);
            },
            error =>
            {
                OpenErrorDialog();
            });
    }

    /// <summary>
    /// Rebuilds every opponent panel from matchingUserList. It removes the old grid children, frees
    /// unused assets, creates one panel per friend, and then refreshes each panel's icon after the
    /// grid has been laid out.
    /// </summary>
    private void CreateEnemyList()
    {
        // Resets the countdown from the new list's update time before the panels are built.
        UpdateMatchingLimitTime();
        var children = enemyParentGrid.GetChildren();
        if (children != null)
        {
            foreach (var child in children)
            {
                if (child != null)
                {
                    Destroy(child);
                }
            }
        }
        Resources.UnloadUnusedAssets();
        enemyDataList.Clear();

        // ユーザIDの小さい順に生成
        var orderFriends = matchingUserList.Friends.OrderBy(x => x.user.UserId);
        foreach (var res in orderFriends)
        {
            GameObject enemyListPanel = (GameObject)Instantiate(enemyDataPf, new Vector3(0, 0, 0), Quaternion.identity);
            enemyListPanel.transform.parent = enemyParentGrid.transform;
            enemyListPanel.transform.SetLocalScale(1, 1, 1);
            enemyListPanel.transform.SetLocalPosition(0, 0, 0);

            var data = enemyListPanel.GetComponent<PvpEnemyData>();
            if (data != null)
            {
                if (!enemyDataList.ContainsKey(res.user.UserId))
                {
                    enemyDataList.Add(res.user.UserId, data);
                }
                // Every friend gets a panel, but the map keeps only the first panel per UserId.
                data.Set(res, loadingObj);
            }
        }

        // Repositions the grid once after all panels are added, not once per panel.
        enemyParentGrid.repositionNow = true;
        enemyParentGrid.Reposition();

        // Looks up each friend's panel by UserId, so every friend must have got a panel with a
        // PvpEnemyData component in the loop above.
        if (enemyDataList != null && matchingUserList != null && matchingUserList.Friends != null)
        {
            foreach (var friend in matchingUserList.Friends)
            {
                enemyDataList[friend.user.UserId].UpdateIcon();
            }
        }
    }

    /// <summary>
    /// Runs from Update. It reads the current time from the server user when one is available,
    /// otherwise from the device clock shifted by -9 hours, and recomputes the countdown only when
    /// that time is later than nowTime.
    /// </summary>
    private void CheckMatchingLimitTime()
    {
        if (matchingUserList == null || matchingUserList.Friends == null || matchingUserList.Friends.Count() <= 0)
        {
            return;
        }

        DateTime now = DateTime.Now.AddHours(-9.0);
        if (SceneManager.ComManager != null && SceneManager.ComManager.User != null)
        {
            now = SceneManager.ComManager.User.CurrentServerTime.ToLocalTime();
        }

        if ((now - this.nowTime).TotalMinutes > 0.0)
        {
            UpdateMatchingLimitTime();
        }
    }

    /// <summary>
    /// The window is 60 minutes from the first friend's ListUpdateTime. For example, a list updated
    /// at 10:00 and checked at 10:25:50 gives 60 - 25 = 35, shown as 35 minutes left, since
    /// TotalMinutes is truncated.
    /// </summary>
    private void UpdateMatchingLimitTime()
    {
        if (matchingUserList == null || matchingUserList.Friends == null || matchingUserList.Friends.Count() <= 0)
        {
            return;
        }

        int maxMin = 60;

        DateTime startTime = matchingUserList.Friends[0].ListUpdateTime.ToLocalTime();
        nowTime = DateTime.Now.AddHours(-9.0);
        if (SceneManager.ComManager != null && SceneManager.ComManager.User != null)
        {
            nowTime = SceneManager.ComManager.User.CurrentServerTime.ToLocalTime();
        }

        // A start time in year 2000 or earlier, such as an unset default DateTime, is treated as
        // having no valid update time, so no countdown runs and nothing reloads.
        if (startTime.Year <= 2000)
        {
            return;
        }

        int remained = maxMin - (int)(nowTime - startTime).TotalMinutes;
        // At zero or below the label is left as it was, and the list is reloaded once per expired
        // start time. If the server returns the same update time again, reloadedListTime stops it
        // from reloading every frame.
        if (remained <= 0)
        {
            remained = 0;
            if (startTime != reloadedListTime)
            {
                reloadedListTime = startTime;
                LoadMatchingUserList();
            }
        }
        else
        {
            limitTimeLabel.text = String.Format("リスト更新まであと{0}分", remained);
        }
    }

    /// <summary>
    /// Sends six independent requests. Each one fills one list on success or opens the error dialog
    /// on failure, so a single failure leaves its list null and any coroutine waiting on it keeps
    /// waiting.
    /// </summary>
    private void LoadUserAchievementData()
    {
        // 現在受け取りできる達成報酬（Idリスト）を取得
        SceneManager.ComManager.GameApi.GetNotAddBonusAchievementPvpMasterIds(
            list =>
            {
                canGetList = list;
            },
            error =>
            {
                OpenErrorDialog();
            });

        // 現在受け取りできるデイリー達成報酬（Idリスト）を取得
        SceneManager.ComManager.GameApi.GetNotAddDayBonusAchievementPvpMasterIds(
            list =>
            {
                canGetDayList = list;
            },
            error =>
            {
                OpenErrorDialog();
            });

        // 現在受け取りできるイベント達成報酬（Idリスト）を取得
        SceneManager.ComManager.GameApi.GetNotAddEventBonusAchievementPvpMasterIds(
            list =>
            {
                canGetEventList = list;
            },
            error =>
            {
                OpenErrorDialog();
            });

        // ユーザが達成済みの達成情報（Idリスト）を取得
        SceneManager.ComManager.GameApi.GetClearAchievementPvpMasterIds(
            list =>
            {
                completedList = list;
            },
            error =>
            {
                OpenErrorDialog();
            });

        // ユーザがデイリー達成済みの達成情報（Idリスト）を取得
        SceneManager.ComManager.GameApi.GetClearDayAchievementPvpMasterIds(
            list =>
            {
                completedDayList = list;
            },
            error =>
            {
                OpenErrorDialog();
            });

        // ユーザがイベント達成済みの達成情報（Idリスト）を取得
        SceneManager.ComManager.GameApi.GetClearEventAchievementPvpMasterIds(
            list =>
            {
                completedEventList = list;
            },
            error =>
            {
                OpenErrorDialog();
            });
    }

    /// <summary>
    /// Builds the achievement rows across three tabs. Completed rows are added first, then
    /// claimable rows, each counted per tab and in total. With isUpdate it first drops all rows,
    /// reloads the id lists and waits for them, and it skips CreateIcon.
    /// </summary>
    public IEnumerator CreateAchievementList(bool isUpdate = false)
    {
        if (isUpdate)
        {
            // After a claim the id lists are fetched again and the old rows dropped before the rebuild.
            canGetList = canGetDayList = canGetEventList = completedList = completedDayList = completedEventList = null;
            // Destroys the old row objects before clearing the list, so stale rows do not stay
            // under the grids.
            foreach (var old in achievementDataList) if (old != null) Destroy(old.gameObject);
            achievementDataList.Clear();
            LoadUserAchievementData();
        }
        // ユーザに紐づく達成情報（Idリスト）取得が終わるのを待つ
        while (canGetList == null || canGetDayList == null || canGetEventList == null || completedList == null || completedDayList == null || completedEventList == null)
        {
            yield return null;
        }

        // アイコン生成
        if (!isUpdate)
        {
            CreateIcon(() => { });
        }

        // Index t holds the list for tab type t + 1: slot 0 is the regular list, slot 1 the daily
        // list and slot 2 the event list.
        List<long>[] o = { completedList, completedDayList, completedEventList };
        List<long>[] n = { canGetList, canGetDayList, canGetEventList };
        var data = achievementPvpMasterList;
        for (int t = 0; t < 3; t++)
        {
            if (data != null)
            {
                foreach (var a in data)
                {
                    // Skips masters of another tab and masters whose id is not in that tab's
                    // completed list. Each skip costs a linear scan of the list.
                    if (a.AchievementTabType != t + 1 || !o[a.AchievementTabType - 1].Where(y => y == a.AchievementPvpMasterId).Any())
                    {
                        continue;
                    }
                    GameObject achievePfl = (GameObject)Resources.Load("Prefabs/Scene2_15/AchievementCampleteData");
                    GameObject a_pfl = (GameObject)Instantiate(achievePfl, new Vector3(0, 0, 0), Quaternion.identity);
                    // The row is named after its achievement id, so the icon pass below can read
                    // the id back with long.Parse.
                    a_pfl.name = a.AchievementPvpMasterId.ToString();
                    a_pfl.transform.parent = achieveParentGrid[a.AchievementTabType - 1].transform;
                    a_pfl.transform.SetLocalScale(1, 1, 1);
                    a_pfl.transform.SetLocalPosition(0, 0, 0);

                    AchievementData data_script = a_pfl.GetComponent<AchievementData>();
                    achievementDataList.Add(data_script);
                    // Each row fills itself in its own coroutine from the master and the reward
                    // tables, so rows can finish after this method ends.
                    StartCoroutine(data_script.KianHajimennTest(a, rewardItemMasterList, rewardGroupMasterList));
                }

                achieveParentGrid[t].repositionNow = true;
                achieveParentGrid[t].Reposition();
            }
        }

        // k counts claimable rows across all tabs and tmp counts them per tab. For example, 2 in
        // tab 1, 0 in tab 2 and 3 in tab 3 give labels "2", "0", "3" and a total of "5" in
        // canGetNumLabel[3].
        int k = 0;
        for (int i = 0; i < 3; i++)
        {
            int tmp = 0;
            foreach (var a in data)
            {
                if (a.AchievementTabType != i + 1 || !n[a.AchievementTabType - 1].Where(y => y == a.AchievementPvpMasterId).Any())
                {
                    continue;
                }
                GameObject achievePfl = (GameObject)Resources.Load("Prefabs/Scene2_15/AchievementData");
                GameObject a_pfl = (GameObject)Instantiate(achievePfl, new Vector3(0, 0, 0), Quaternion.identity);
                a_pfl.name = a.AchievementPvpMasterId.ToString();
                a_pfl.transform.parent = achieveParentGrid[a.AchievementTabType - 1].transform;
                a_pfl.transform.SetLocalScale(1, 1, 1);
                a_pfl.transform.SetLocalPosition(0, 0, 0);

                AchievementData data_script = a_pfl.GetComponent<AchievementData>();
                achievementDataList.Add(data_script);
                StartCoroutine(data_script.KianHajimennTest(a, rewardItemMasterList, rewardGroupMasterList));
                k++;
                tmp++;
            }
            canGetNumLabel[i].text = tmp.ToString();

            achieveParentGrid[i].repositionNow = true;
            achieveParentGrid[i].Reposition();
        }
        canGetNumLabel[3].text = k.ToString();

        // アイコンが生成できた場合
        if (achievementDataList.Count > 0)
        {
            // Covers completed and claimable rows alike, and only rows whose id has an entry in
            // getItemList.
            foreach (var data_script in achievementDataList)
            {
                long id = long.Parse(data_script.name);
                if (!getItemList.ContainsKey(id))
                {
                    continue;
                }
                data_script.SetItemIcon(getItemList[id],this);
            }
        }
    }

    /// <summary>
    /// Goes through every achievement with reward entries and sorts each reward item by its type
    /// prefix into awake-item, kaiju or power-core master lists. Items of other types, or whose
    /// master lookup fails, are left out.
    /// </summary>
    private void CreateIcon(System.Action onFinish)
    {
        // アチーブメントマスタから取得対象のIdを抜き出す
        List<KaijuMaster> kaijuMasters = new List<KaijuMaster>();
        List<AwakeItemMaster> awakeItemMasters = new List<AwakeItemMaster>();
        List<PowerCoreMaster> powerCoreMasters = new List<PowerCoreMaster>();
        var list = achievementPvpMasterList;
        foreach (var a in list)
        {
            if (!getItemList.ContainsKey(a.AchievementPvpMasterId))
            {
                continue;
            }
            foreach (var item in getItemList[a.AchievementPvpMasterId])
            {
                var itemMaster = item;
                // Integer division gives the prefix; for example ItemMasterId 90012 gives 9, which
                // is looked up by Param2 and not by the item id.
                var achieveType = itemMaster.ItemMasterId / 10000;

                switch (achieveType)
                {
                    // 目覚め石
                    case AWAKE_ICON:
                        if (awakeItemMasterList.ContainsKey(itemMaster.ItemMasterId))
                        {
                            awakeItemMasters.Add(awakeItemMasterList[itemMaster.ItemMasterId]);
                        }
                        break;

                    // フレンズ
                    case KAIJU_ICON:
                        if (kaijuMasterList.ContainsKey(itemMaster.Param2))
                        {
                            kaijuMasters.Add(kaijuMasterList[itemMaster.Param2]);
                        }
                        break;

                    // パワーコア
                    case POWER_CORE_ICON: // 30
                    case POWER_CORE_ICON_2: // 31
                        // Same composite key as powerCoreMasterList; for example item 300123 with
                        // Param1 2 gives 3001232.
                        var key = (itemMaster.ItemMasterId * 10) + itemMaster.Param1;
                        if (powerCoreMasterList.ContainsKey(key)) {
                            powerCoreMasters.Add(powerCoreMasterList[key]);
                        }
                        break;

                    // その他
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Hides the given sprite and, for awake, kaiju or power-core rewards, asks IconFactory to
    /// build an icon under parent at depth 105. Other types get the item's ImageName on the sprite,
    /// which is shown again, and the method returns null. If the master lookup fails for a known
    /// type, the hidden sprite's object is returned.
    /// </summary>
    public GameObject AssignIcon(GameObject parent, UISprite sprite, RewardItemMaster itemMaster)
    {
        int depth = 105;
        long itemId = itemMaster.ItemMasterId;
        int achieveType = (int)(itemId / 10000);
        long param1 = itemMaster.Param1;
        long param2 = itemMaster.Param2;

        GameObject iconObj = sprite.gameObject;
        iconObj.SetActive(false);

        switch (achieveType)
        {
            // 目覚め石
            case AWAKE_ICON:
                if (awakeItemMasterList.ContainsKey(itemId))
                {
                    AwakeItemMaster awakeItemMaster = awakeItemMasterList[itemId];
                    SceneManager.sceneManager.IconFactory.CreateAwakeIcon(awakeItemMaster, parent, depth,
                        icon =>
                        {
                            // The returned object is the factory's icon only if this callback has
                            // already run by the time the method returns; otherwise the hidden
                            // sprite's object is returned.
                            iconObj = icon.gameObject;
                            icon.SetPos(new Vector2(0f, 0f));
                            icon.SetScale(new Vector2(1f, 1f));
                        });
                }
                break;

            // フレンズ
            case KAIJU_ICON:
                if (kaijuMasterList.ContainsKey(param2))
                {
                    KaijuMaster kaijuMaster = kaijuMasterList[param2];
                    SceneManager.sceneManager.IconFactory.CreateKaijuIcon(kaijuMaster, parent, depth, IconFactory.KAIJU_ICON_SIZE.MIDDLE,
                        icon =>
                        {
                            iconObj = icon.gameObject;
                            icon.SetPos(new Vector2(0f, 0f));
                            icon.SetScale(new Vector2(1f, 1f));
                            // For kaiju rewards Param1 is shown as the icon's level and Param2
                            // selects the kaiju master.
                            icon.SetLevel((int)param1);
                        });
                }
                break;

            // パワーコア
            case POWER_CORE_ICON: // 30
            case POWER_CORE_ICON_2: // 31
                var key = (itemId * 10) + param1;
                if (powerCoreMasterList.ContainsKey(key))
                {
                    var powerCoreMaster = powerCoreMasterList[key];
                    SceneManager.sceneManager.IconFactory.CreatePowerCoreIcon(powerCoreMaster, parent, depth, IconFactory.POWER_CORE_ICON_TYPE.NORMAL,
                        icon =>
                        {
                            iconObj = icon.gameObject;
                            icon.SetPos(new Vector2(0f, 0f));
                            icon.SetScale(new Vector2(1f, 1f));
                        });
                }
                break;

            // その他
            default:
                sprite.spriteName = itemMaster.ImageName;
                iconObj.SetActive(true);
                return null;
        }
        return iconObj;
    }

    #region パーティ作成
    /// <summary>
    /// Needs both userKaijuList and the kaiju masters; Start and LoadMasterData call it once each
    /// has checked that the other part is loaded. Both scrolls get the same data and the same
    /// drawIdx order, differing only in which scene script handles clicks.
    /// </summary>
    private void CreateUserMonsterScroll()
    {
        // パーティ作成用スクロールビュー
        monsterScroll[0].Create(party: null, data: userKaijuList.UserKaiju, functionName: "OnClickKaiju", sceneScript: partySelectScene, defSceneScript: null);
        StartCoroutine(monsterScroll[0].LoadIcon(userKaijuList.UserKaiju));
        partySelectScene.CreateParty();

        // 防衛パーティ作成用スクロールビュー
        defMonsterScroll[0].Create(party: null, data: userKaijuList.UserKaiju, functionName: "OnClickKaiju", sceneScript: null, defSceneScript: defenceSelectScene);
        StartCoroutine(defMonsterScroll[0].LoadIcon(userKaijuList.UserKaiju));
        defenceSelectScene.CreateParty();

        // The default sort uses a rank limit of 10 and sort type 0.
        SortKaijuIcon(userKaijuList.UserKaiju);
        monsterScroll[0].SortMonster(drawIdx);
        defMonsterScroll[0].SortMonster(drawIdx);
    }

    public void OnClickSortParty()
    {
        // Re-sorts with the rank filter and sort type chosen in the dialog, applies the new order
        // to both scrolls and closes the dialogs.
        SortKaijuIcon(userKaijuList.UserKaiju, sortDialog.GetRankIdx(), sortDialog.GetSortIdx());
        monsterScroll[0].SortMonster(drawIdx);
        defMonsterScroll[0].SortMonster(drawIdx);
        sortDialog.UpdateIdx();
        DialogManager.CloseAllDialog();

    }

    /// <summary>
    /// The clicked button's name must parse as an integer, which is used as the sort type. Up to
    /// six slots are filled in best-first order, one kaiju per character; slots with no candidate
    /// get -1 as the kaiju id.
    /// </summary>
    public void SetAutoPartySelect(Action ResetFunc, Action<int, long> SetFunc)
    {
        int num = 6;
        ResetFunc();

        int idx = int.Parse(UIButton.current.name);
        var sortIdx = GetSortKaiju(userKaijuList.UserKaiju, idx, num);

        for (int i = 0; i < num; ++i)
        {
            long kaijuId = (sortIdx[i] >= 0) ? userKaijuList.UserKaiju[sortIdx[i]].KaijuId : -1;
            SetFunc(i, kaijuId);
        }
        DialogManager.CloseAllDialog();
    }

    /// <summary>
    /// Builds drawIdx by insertion. Each kaiju goes before the first already-placed entry for which
    /// IsInsertSort(placed, new) is true, otherwise at the end, so ties keep their source order. A
    /// limitRank of 0 means 10, so kaiju above rank 10 are left out.
    /// </summary>
    private void SortKaijuIcon(UserKaiju[] ukl, int limitRank = 0, int sortType = 0, bool isMax = true)
    {
        if(limitRank == 0)
        {
            limitRank = 10;
        }
        drawIdx.Clear();
        int num = ukl.Length;
        for (int drawCnt = 0; drawCnt < num; ++drawCnt)
        {
            if (ukl[drawCnt].Rank > limitRank)
            {
                continue;
            }

            // With isMax false, kaiju already at their master's MaxLevel are filtered out; kaiju
            // whose master cannot be found stay in.
            if(!isMax)
            {
                var kaijuM = kaijuMasterList.Values.Where(x => x.KaijuMasterId == ukl[drawCnt].KaijuMasterId);
                if (kaijuM.Any() && ukl[drawCnt].Level >= kaijuM.First().MaxLevel)
                {
                    continue;
                }
            }

            bool isInserted = false;

            // Sort type 3 skips comparison and keeps the source order of the kaiju that pass the
            // filters.
            if (sortType != 3)
            {
                // 現在のstateが挿入ソート可能なら挿入して終了
                int l = drawIdx.Count();
                for (int i = 0; i < l; ++i)
                {
                    if (IsInsertSort(ukl[drawIdx[i]], ukl[drawCnt], sortType, kaijuMasterList))
                    {
                        drawIdx.Insert(i, drawCnt);
                        isInserted = true;
                        break;
                    }
                }
            }
            // 最後尾に挿入
            if (!isInserted)
            {
                drawIdx.Add(drawCnt);
            }
        }
    }

    /// <summary>
    /// Sorts the same way as SortKaijuIcon but passes the level masters, so the stats include level
    /// scaling. It then picks kaiju in order, skipping any whose CharacterMasterId is already
    /// picked, and pads with -1 up to num. For example, sorted [4, 1, 7] where 4 and 1 share a
    /// character gives [4, 7, -1, -1, -1, -1].
    /// </summary>
    private List<int> GetSortKaiju(UserKaiju[] ukl, int sortType = 4, int num = 6)
    {
        List<int> idxList = new List<int>();

        int len = ukl.Length;
        for (int i = 0; i < len; ++i)
        {
            bool isInserted = false;

            int l = idxList.Count();
            for (int j = 0; j < l; ++j)
            {
                if (IsInsertSort(ukl[idxList[j]], ukl[i], sortType, kaijuMasterList, kaijuLevelMasterList))
                {
                    idxList.Insert(j, i);
                    isInserted = true;
                    break;
                }
            }

            if (!isInserted)
            {
                idxList.Add(i);
            }
        }

        List<int> outIdxList = new List<int>();

        int size = idxList.Count();
        int cnt = 0;
        while (outIdxList.Count() < num)
        {
            if (size > cnt)
            {
                // Indexes userKaijuList.UserKaiju, not ukl, so callers must pass that same array;
                // every KaijuMasterId must be a key in kaijuMasterList.
                var src = kaijuMasterList[userKaijuList.UserKaiju[idxList[cnt]].KaijuMasterId];
                int l = outIdxList.Count();
                bool isImplicated2nd = false;
                for (int i = 0; i < l; ++i)
                {
                    var der = kaijuMasterList[userKaijuList.UserKaiju[outIdxList[i]].KaijuMasterId];
                    if (src.CharacterMasterId == der.CharacterMasterId)
                    {
                        isImplicated2nd = true;
                        break;
                    }
                }

                if (!isImplicated2nd)
                {
                    outIdxList.Add(idxList[cnt]);
                }
            }
            else
            {
                outIdxList.Add(-1);
            }
            ++cnt;
        }

        return outIdxList;
    }

    /// <summary>
    /// Returns true when desc, the new kaiju, should go before src, the already-placed one. First
    /// throws unless both master ids are in kml and, when klmList is given, a level row exists for
    /// each attribute and level.
    /// </summary>
    private bool IsInsertSort(UserKaiju src, UserKaiju desc, int sortType, Dictionary<long, KaijuMaster> kml, KaijuLevelMaster[] klmList = null)
    {
        KaijuMaster srcKm = kml.Values.First(x => x.KaijuMasterId == src.KaijuMasterId);
        KaijuMaster descKm = kml.Values.First(x => x.KaijuMasterId == desc.KaijuMasterId);
        KaijuLevelMaster srcKlm = null;
        KaijuLevelMaster descKlm = null;
        if(klmList != null)
        {
            srcKlm = klmList.First(x => x.AttributeId == srcKm.AttributeId && x.Level == src.Level);
            descKlm = klmList.First(x => x.AttributeId == descKm.AttributeId && x.Level == desc.Level);
        }
        else if (sortType >= (int)Sort.ATTACK)
        {
            return false;
        }

        // Stats are the master value scaled by the level row in thousandths and truncated; for
        // example Attack 500 with a level Attack of 1200 gives 600. Without a level row the factor
        // is 1.
        var attack1 = (int)(srcKm.Attack * (srcKlm == null ? 1 : srcKlm.Attack / (double)1000));
        var attack2 = (int)(descKm.Attack * (descKlm == null ? 1 : descKlm.Attack / (double)1000));
        var defense1 = (int)(srcKm.Defense * (srcKlm == null ? 1 : srcKlm.Defense / (double)1000));
        var defense2 = (int)(descKm.Defense * (descKlm == null ? 1 : descKlm.Defense / (double)1000));
        var hp1 = (int)(srcKm.Hp * (srcKlm == null ? 1 : srcKlm.Hp / (double)1000));
        var hp2 = (int)(descKm.Hp * (descKlm == null ? 1 : descKlm.Hp / (double)1000));
        var total1 = attack1 + defense1 + hp1;
        var total2 = attack2 + defense2 + hp2;
        switch (sortType)
        {
            // Orders by ascending ElementId, then by descending Rank, then by descending Level.
            case (int)Sort.RARE:
                // レア度
                if (srcKm.ElementId > descKm.ElementId)
                {
                    return true;
                }
                if (srcKm.ElementId == descKm.ElementId)
                {
                    // まれな進化
                    if (src.Rank < desc.Rank)
                    {
                        return true;
                    }
                    if (src.Rank == desc.Rank)
                    {
                        // レベル
                        if (src.Level < desc.Level)
                        {
                            return true;
                        }
                    }
                }
                break;
            // Orders by ascending Level, then ascending ElementId, then descending Rank.
            case (int)Sort.LEVEL:
                // レベル
                if (src.Level > desc.Level)
                {
                    return true;
                }
                if (src.Level == desc.Level)
                {
                    if (srcKm.ElementId > descKm.ElementId)
                    {
                        return true;
                    }
                    if (srcKm.ElementId == descKm.ElementId)
                    {
                        if (src.Rank < desc.Rank)
                        {
                            return true;
                        }
                    }
                }
                break;
            // Orders by descending Level, then ascending ElementId, then descending Rank.
            case (int)Sort.LEVEL_MIN:
                // レベル
                if (src.Level < desc.Level)
                {
                    return true;
                }
                if (src.Level == desc.Level)
                {
                    if (srcKm.ElementId > descKm.ElementId)
                    {
                        return true;
                    }
                    if (srcKm.ElementId == descKm.ElementId)
                    {
                        if (src.Rank < desc.Rank)
                        {
                            return true;
                        }
                    }
                }
                break;
            // Attack, Defense and HP sorts share a pattern: the chosen stat descending, then the
            // three-stat total descending, then ascending KaijuId, so every tie is broken.
            case (int)Sort.ATTACK:
                if (attack1 < attack2)
                {
                    return true;
                }
                if (attack1 == attack2)
                {
                    if (total1 < total2)
                    {
                        return true;
                    }
                    if (total1 == total2)
                    {
                        if (src.KaijuId > desc.KaijuId)
                        {
                            return true;
                        }
                    }
                }
                break;
            case (int)Sort.DEFENSE:
                if (defense1 < defense2)
                {
                    return true;
                }
                if (defense1 == defense2)
                {
                    if (total1 < total2)
                    {
                        return true;
                    }
                    if (total1 == total2)
                    {
                        if (src.KaijuId > desc.KaijuId)
                        {
                            return true;
                        }
                    }
                }
                break;
            case (int)Sort.HP:
                if (hp1 < hp2)
                {
                    return true;
                }
                if (hp1 == hp2)
                {
                    if (total1 < total2)
                    {
                        return true;
                    }
                    if (total1 == total2)
                    {
                        if (src.KaijuId > desc.KaijuId)
                        {
                            return true;
                        }
                    }
                }
                break;
            // Speed uses the master value without level scaling; the total tie-break still uses
            // the scaled stats.
            case (int)Sort.SPEED:
                if (srcKm.Speed < descKm.Speed)
                {
                    return true;
                }
                if (srcKm.Speed == descKm.Speed)
                {
                    if (total1 < total2)
                    {
                        return true;
                    }
                    if (total1 == total2)
                    {
                        if (src.KaijuId > desc.KaijuId)
                        {
                            return true;
                        }
                    }
                }
                break;
            case (int)Sort.FIRE:
                return IsSortElement((int)Element.FIRE, src, desc, srcKm, descKm, srcKlm, descKlm);
            case (int)Sort.WATER:
                return IsSortElement((int)Element.WATER, src, desc, srcKm, descKm, srcKlm, descKlm);
            case (int)Sort.WOOD:
                return IsSortElement((int)Element.WOOD, src, desc, srcKm, descKm, srcKlm, descKlm);
            case (int)Sort.LIGHT:
                return IsSortElement((int)Element.LIGHT, src, desc, srcKm, descKm, srcKlm, descKlm);
            case (int)Sort.DARK:
                return IsSortElement((int)Element.DARK, src, desc, srcKm, descKm, srcKlm, descKlm);
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Kaiju of the given element come first. When both or neither have it, the order is ascending
    /// ElementId, then the level-row total descending, then ascending KaijuId. The total uses the
    /// level rows directly, so both must be non-null when the ElementIds are equal.
    /// </summary>
    private bool IsSortElement(int element, UserKaiju src, UserKaiju desc, KaijuMaster srcKm, KaijuMaster descKm, KaijuLevelMaster srcKlm, KaijuLevelMaster descKlm)
    {
        if ((srcKm.ElementId != element) && ((descKm.ElementId == element)))
        {
            return true;
        }
        else if (!((srcKm.ElementId == element) ^ (descKm.ElementId == element)))
        {
            if (srcKm.ElementId > descKm.ElementId)
            {
                return true;
            }
            if (srcKm.ElementId == descKm.ElementId)
            {
                int Total1 = srcKlm.Attack + srcKlm.Defense + srcKlm.Hp;
                int Total2 = descKlm.Attack + descKlm.Defense + descKlm.Hp;
                if (Total1 < Total2)
                {
                    return true;
                }
                else if (Total1 == Total2)
                {
                    if ((src.KaijuId > desc.KaijuId))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Finds the master in userKaijuList.KaijuMasterList, loads the model at the path from
    /// GetKaijuPath and parents it under parentTransform. If nothing is loaded, the fallback model
    /// gets an enabled adjuster at once. A loaded model is parked at y -9999 with its adjuster
    /// disabled until WaitCreate enables it.
    /// </summary>
    public GameObject GetKaijuSS(long kaijuMasterId, Transform parentTransform, GameObject[] awakenAuras = null, bool isAwaken = false)
    {
        KaijuMaster kMaster = null;
        if (userKaijuList != null)
        {
            IEnumerable<KaijuMaster> result
            = from x in userKaijuList.KaijuMasterList
              where x.KaijuMasterId == kaijuMasterId
              select x;
            if (result.Count() > 0)
            {
                kMaster = result.First();
            }
        }

        string ssPath = GetKaijuPath(kMaster);
        ResourceRequest loader = Resources.LoadAsync(ssPath);

        if (loader == null || loader.asset == null)
        {
            // デフォルトを使用
            GameObject SSObject = GetKaijuSSDefault();
            SSObject.transform.parent = parentTransform;

            KaijuPositionAdjuster adjust = (KaijuPositionAdjuster)SSObject.AddComponent("KaijuPositionAdjuster");
            adjust.SSObject = SSObject;
            adjust.KaijuParent = parentTransform.gameObject;

            return SSObject;
        }

        GameObject SSObj = (GameObject)Instantiate(loader.asset);

        if (SSObj == null)
        {
            SSObj = GetKaijuSSDefault();
            SSObj.transform.parent = parentTransform;

            KaijuPositionAdjuster adjust = (KaijuPositionAdjuster)SSObj.AddComponent("KaijuPositionAdjuster");
            adjust.SSObject = SSObj;
            adjust.KaijuParent = parentTransform.gameObject;

            return SSObj;
        }

        SSObj.transform.parent = parentTransform;
        SSObj.transform.SetLocalPosition(0.0f, -9999.0f, 0.0f);
        // Scaled before the adjuster is added, using the master size when a master is known.
        if (kMaster != null)
        {
            MonsterController.SetKaijuScale(SSObj, kMaster.Size);
        }
        StartCoroutine(WaitCreate(SSObj));

        KaijuPositionAdjuster comp = (KaijuPositionAdjuster)SSObj.AddComponent("KaijuPositionAdjuster");
        comp.SSObject = SSObj;
        comp.KaijuParent = parentTransform.gameObject;
        comp.enabled = false;
        // Without an aura array only the model is returned; with one, the adjuster also gets the
        // aura that SelectAura picked.
        if (awakenAuras == null)
        {
            return SSObj;
        }
        comp.AwakenAura = this.SelectAura(kMaster, awakenAuras, isAwaken);

        return SSObj;
    }

    /// <summary>
    /// Masters of Size 3 use awakenAuras[0] and all other masters, including a null one, use
    /// awakenAuras[1]. Only the chosen aura is activated, and only when isAwaken; both stay off
    /// otherwise. The array needs at least two entries.
    /// </summary>
    private GameObject SelectAura(KaijuMaster kaijuMaster, GameObject[] awakenAuras, bool isAwaken)
    {
        // 小
        if (kaijuMaster != null && kaijuMaster.Size == 3)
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
        // 大中
        else
        {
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
    }

    /// <summary>
    /// Builds a resource path from the character id and a two-digit variation. For example,
    /// CharacterMasterId 12345 with VariationId 2 gives
    /// "SsObjects/Kaiju/1234502_anime_p/1234502_anime_Control". Ids whose integer division by 10000
    /// is 30 go under "SsObjects/Arms/front/", and a null master falls back to id 11801.
    /// </summary>
    public string GetKaijuPath(KaijuMaster kMaster)
    {
        const string DEFAULT_SS_BASE = "SsObjects/Kaiju/";
        const string ARMS_SS_BASE = "SsObjects/Arms/";
        string ssPath = String.Empty;
        string ssBase = DEFAULT_SS_BASE;
        string ssFolderBase = "_anime_p/";
        string ssFileBase = "_anime_Control";

        string kDefId = "11801";
        if (kMaster != null)
        {
            long characterMasterId = kMaster.CharacterMasterId;
            long variationId = kMaster.VariationId;
            string varStr = string.Format("{0:D2}", variationId);

            // アームズの場合
            const int armId = 30;
            bool isArms = (((characterMasterId) / 10000) == armId);
            string armFrontBack = isArms ? "front/" : "back/";
            // armFrontBack is used only on the arms branch, so its "back/" value never reaches a
            // path.
            ssBase = isArms ? ARMS_SS_BASE + armFrontBack : ssBase;

            ssPath = ssBase + characterMasterId + varStr + ssFolderBase + characterMasterId + varStr + ssFileBase;
        }
        else
        {
            ssPath = ssBase + kDefId + ssFolderBase + kDefId + ssFileBase;
        }
        return ssPath;
    }

    /// <summary>
    /// Waits each frame until the download list is loaded and the model has a SpriteStudio parts
    /// root. The fallback model's adjuster is enabled at once; for other models each texture reply
    /// enables it.
    /// </summary>
    private IEnumerator WaitCreate(GameObject SSObj)
    {
        while ((downloadListMasterList == null) || (SSObj.GetComponentInChildren<Script_SpriteStudio_PartsRoot>() == null))
        {
            yield return null;
        }

        if (SSObj.name.Contains("11801"+"_anime_Control"))
        {
            var adjust = SSObj.GetComponentsInChildren<KaijuPositionAdjuster>(true)[0];
            adjust.enabled = true;
        }

        var t = SSObj.GetComponentsInChildren<Script_SpriteStudio_PartsRoot>();
        var TableMaterial = t[0].TableMaterial;
        // Material names lose their last four characters before matching download-list keys, and
        // duplicates are removed so each texture is requested once.
        var nameList = TableMaterial.Select(x => x.name.Remove(x.name.Length - 4)).ToArray();
        nameList = (new HashSet<string>(nameList)).ToArray();
        // An AssetBundleDownloader must sit on this object or a parent, since it is used without a
        // null check.
        var assetBundleDownloader = GetComponentInParent<AssetBundleDownloader>();
        var dlDic = downloadListMasterList;
        foreach (var name in nameList)
        {
            if (dlDic.ContainsKey(name))
            {
                DownloadList2Master dl = dlDic[name];
                assetBundleDownloader.GetTextureSS(dl, res =>
                    {
                        foreach (var m in TableMaterial)
                        {
                            // One texture may serve several materials; every material whose
                            // trimmed name matches gets it.
                            if (res.name == m.name.Remove(m.name.Length - 4))
                            {
                                m.mainTexture = res;
                            }
                        }
                        var adjust = SSObj.GetComponentsInChildren<KaijuPositionAdjuster>(true)[0];
                        adjust.enabled = true;
                    });
            }
        }
    }

    /// <summary>
    /// Loads the fallback model for id 11801 and returns null if no asset is found.
    /// </summary>
    private GameObject GetKaijuSSDefault()
    {
        Debug.Log("default kaiju ss data");
        string kDefId = "11801";
        string ssPath = "SsObjects/Kaiju/" + kDefId + "_anime_p/" + kDefId + "_anime_Control";
        ResourceRequest loader = Resources.LoadAsync(ssPath);

        if (loader == null || loader.asset == null)
        {
            return null;
        }

        GameObject SSObj = (GameObject)Instantiate(loader.asset);

        return SSObj;
    }

    /************************************************
    * PVPマッチングストア
    ************************************************/
    public void StartPvp(UserKaiju[] party, PvpConfirmList pvpConfirm)
    {
        // Opening the error dialog here avoids using a controller that was never found.
        if (comDataCtrl == null)
        {
            OpenErrorDialog();
            return;
        }

        comDataCtrl.PartyMember = party;
        // Null party slots are skipped; the skill-level map holds only the party members and is
        // keyed by UserKaijuId, so duplicate ids in the skill list would make ToDictionary throw.
        var data = party.Where(x => x != null).Select(mem => mem.KaijuId).ToList();
        var ukl = userKaijuList.UserKaijuSkillLevelList.ToList();
        comDataCtrl.UserKaijuSkillLevelOnMission =
            ukl.Where(x => data.Contains(x.UserKaijuId)).ToDictionary(x => x.UserKaijuId);
        comDataCtrl.CreatePvpEnemy(pvpConfirm);
    }

    public void SetPvpEnemyUserId(long id)
    {
        comDataCtrl.enemyUserId = id;
    }

    // 所持フレンズをパーティ作成・防衛デッキ作成で使い分けるためのフラグ
    private bool isLastSceneDef = false;

    /// <summary>
    /// Returns from a detail view to the party screen it came from, chosen by isLastSceneDef.
    /// </summary>
    public void MoveFromDetail()
    {
        if (isLastSceneDef)
        {
            SceneManager.sceneController.SetScene("2-13");
        }
        else
        {
            SceneManager.sceneController.SetScene("2-12");
        }
    }

    /// <summary>
    /// Returns a new list each call, keeping all six slots including empty ones, or null when no
    /// deck is loaded.
    /// </summary>
    public List<UserKaiju> DefenceDeck
    {
        get
        {
            if (defenceDeck != null)
            {
                return defenceDeck.ToList();
            }
            return null;
        }
    }
    public AchievementPvpMaster[] AchievementPvpMasterList { get { return achievementPvpMasterList; } }
    public Dictionary<string, int> UserPvpHistory { get { return userPvpHistory; } }
    public UIGrid[] AchieveParentGrid { get { return achieveParentGrid; } }
    public UIScrollView AchieveScrollView { get { return achieveScrollView; } }
    public MonsterScroll[] MonsterScroll { get { return monsterScroll; } }
    public MonsterScroll[] DefMonsterScroll { get { return defMonsterScroll; } }
    public List<AchievementData> AchievementDataList { get { return achievementDataList; } }
    public UserKaijuList UserKaijuList { get { return userKaijuList; } }
    public CharacterMaster[] CharacterMasterList { get { return characterMasterList; } }
    public KaijuLevelMaster[] KaijuLevelMasterList { get { return kaijuLevelMasterList; } }
    public PlayerLevelMaster[] PlayerLevelMasterList { get { return playerLevelMasterList; } }
    public Dictionary<string, DownloadList2Master> DownloadListMasterList { get { return downloadListMasterList; } }
    public KaijuGwaveMaster[] KaijuGwaveMasterList { get { return kaijuGwaveMasterList; } }
    public SkillListMaster[] SkillListMasterList { get { return skillListMasterList; } }
    public long FavoriteUserKaijuId { get { return favoriteUserKaijuId; } set { favoriteUserKaijuId = value; } }

    public List<long> LockUserKaijuId { get { return lockUserKaijuId; } set { lockUserKaijuId = value; } }
    public bool IsSetDeck { get { return isSetDeck; } }
    public bool IsLastSceneDef { get { return isLastSceneDef; } set { isLastSceneDef = value; } }

    /// <summary>
    /// True once at least one opponent panel is registered; LoadMatchingUserList clears the map, so
    /// this reads false again while a reload is pending.
    /// </summary>
    public bool IsCreateEnemyList {
        get {
            return (enemyDataList != null && enemyDataList.Count() > 0);
        }
    }
}
