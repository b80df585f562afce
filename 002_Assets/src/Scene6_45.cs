/*
 * Drives an achievement screen. Start sends two server requests for the player's claimable and
 * cleared achievement ids, and a coroutine loads seven master tables through Cache; rows are built
 * only once the tables and both id lists are present. Each master entry becomes a row, with up to
 * three reward icons, in the grid that matches its tab. Tab clicks show one grid at a time. The
 * detail, single-claim and claim-all buttons send requests, and a successful claim refetches both
 * id lists and rebuilds every row. Load failures, list-fetch failures and detail failures end in a
 * dialog that moves to scene "6"; failed claims stay on this screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Messages;

public partial class Scene6_45 : Scene {
    public Tab tabType;

    /// <summary>
    /// Compared against ItemMasterId / 10000: ItemMasterId 10005 gives 1, 90003 gives 9, and 300012
    /// gives 30. The two power core values, 30 and 31, share one branch.
    /// </summary>
    private const int AWAKE_ICON = 1;
    private const int KAIJU_ICON = 9;
    private const int POWER_CORE_ICON = 30;
    private const int POWER_CORE_ICON_2 = 31;
    /// <summary>
    /// For an achievement of this type, the detail dialog's target count comes from the week option
    /// master instead of AchievementCount.
    /// </summary>
    private const int ACHIVEMENT_TYPE_DAY_WEEKDAY = 8;

    public GameObject specialTabObj;
    public GameObject achievePf;
    public GameObject achieveCompPf;
    /// <summary>
    /// Indexed by AchievementTabType - 1 when rows are built and by the tab control's index in
    /// onClickTab, so the grid order has to match the tab order.
    /// </summary>
    public UIGrid[] parentGrid;
    public UIScrollView scrollView;
    public GameObject loadingObj;

    public UILabel[] detailTitleLabel;
    public GameObject detailIconParent;
    public GameObject getIconParent;
    public UILabel[] canGetNumLabel;
    public UIButton allGetButton;

    public Header header;

    /// <summary>
    /// Row components made by the most recent CreateAchievementList run. Each rebuild destroys and
    /// replaces them, and the click handlers search them by achievement id.
    /// </summary>
    private List<AchievementData> achievementDataList = new List<AchievementData>();
    /// <summary>
    /// Kept sorted by SortId, so rows are added to each grid in that order.
    /// </summary>
    private Ixvorio.GProject.Client.Models.AchievementNewMaster[] achievementMasterList;
    private Ixvorio.GProject.Client.Models.AchievementOptPointWeekMaster[] achieveOptPointWeekMasterList;
    private Ixvorio.GProject.Client.Models.RewardItemMaster[] rewardItemMasterList;
    private Dictionary<long, Ixvorio.GProject.Client.Models.RewardGroupMaster> rewardGroupMasterList;
    private Dictionary<long, Ixvorio.GProject.Client.Models.AwakeItemMaster> awakeItemMasterList;
    private Dictionary<long, Ixvorio.GProject.Client.Models.PowerCoreMaster> powerCoreMasterList;
    /// <summary>
    /// Keyed by PowerCoreMasterId * 10 + Level, the same formula the icon code uses to look an
    /// entry up.
    /// </summary>
    private Dictionary<long, Ixvorio.GProject.Client.Models.KaijuMaster> kaijuMasterList;

    /// <summary>
    /// completedList and canGetList stay null until their server callbacks run. The coroutines poll
    /// for both to be non-null, and a refresh sets them back to null before refetching.
    /// </summary>
    private List<long> completedList;
    private List<long> canGetList;
    /// <summary>
    /// Reward items per achievement id, capped at three each, cleared and refilled on every
    /// rebuild.
    /// </summary>
    private Dictionary<long, System.Collections.Generic.List<Ixvorio.GProject.Client.Models.RewardItemMaster>> getItemList = new Dictionary<long, List<Ixvorio.GProject.Client.Models.RewardItemMaster>>();

    public override void Awake()
    {}

    public override void Start()
    {
        // The requests go out before the master load starts. Their callbacks may arrive in either
        // order, because LoadMasterData waits for both lists before it builds anything.
        LoadUserAchievementData();
        StartCoroutine(LoadMasterData());

        // Until the first rebuild finishes, the tab handler only switches grids, which may still
        // be empty.
        tabType.SetAction(onClickTab);
    }
    
    private void LoadUserAchievementData()
    {
        SceneManager.ComManager.GameApi.GetNotAddDayBonusAchievementMasterIds(
            list => {
                canGetList = list;

                // The claim-all button is enabled only when at least one id can be claimed; an
                // empty list disables it.
                allGetButton.isEnabled = (list.Count() > 0);
            },
            error => {
                SceneManager.sceneController.DisableLoading(true);
                DialogManager.ShowCommonDialogOneButton(
                    "エラー",
                    "通信エラーが発生しました。\nトップページに戻ります。",
                    () => {
                        SceneManager.sceneController.DisableLoading(true);
                        SceneManager.sceneController.SetNextScene("6");
                    });
            });

        SceneManager.ComManager.GameApi.GetClearAchievementMasterIds(
            list =>
            {
                completedList = list;
            },
            error =>
            {

                SceneManager.sceneController.DisableLoading(true);
                DialogManager.ShowCommonDialogOneButton(
                    "エラー",
                    "通信エラーが発生しました。\nトップページに戻ります。",
                    () =>
                    {
                        SceneManager.sceneController.DisableLoading(true);
                        SceneManager.sceneController.SetNextScene("6");
                    });
            });
    }

    /// <summary>
    /// Each stage runs in order: show loading, request all masters, poll until they are ready,
    /// cache local copies, wait for the user lists, then build the rows.
    /// </summary>
    private IEnumerator LoadMasterData(System.Action onFinish = null)
    {
        // ローディング
        Cache.ResetLoading();
        // Matched by DisableLoading(3612) at the end of a successful load; the error path calls
        // DisableLoading(true) instead.
        SceneManager.sceneController.EnableLoading(3612);

        // マスタリスト
        SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.AchievementNewMaster>("achievement_new_master");
        SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.AchievementOptPointWeekMaster>("achievement_opt_point_week_master");
        SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.RewardItemMaster>("reward_item_master");
        SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.RewardGroupMaster>("reward_group_master");
        SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.AwakeItemMaster>("awake_item_master");
        SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.PowerCoreMaster>("power_core_master");
        SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.KaijuMaster>("kaiju_master");

        // ロード完了待機
        while (!Cache.IsPrepared(                    "achievement_new_master",
                                                    "achievement_opt_point_week_master",
                                                    "reward_item_master",
                                                    "reward_group_master",
                                                    "awake_item_master",
                                                    "power_core_master",
                                                    "kaiju_master")) {
            // Checked once per frame while waiting. On an error the flag is reset and the
            // coroutine ends without reading any master or building rows, and the dialog's button
            // moves to scene "6".
            if (Cache.HasError) {
                Cache.ResetError();
                SceneManager.sceneController.DisableLoading(true);
                DialogManager.ShowCommonDialogOneButton(
                    "エラー",
                    "通信エラーが発生しました。\nトップページに戻ります。",
                    () => {
                        SceneManager.sceneController.DisableLoading(true);
                        SceneManager.sceneController.SetNextScene("6");
                    });
                yield break;
            }

            yield return null;
        }

        achievementMasterList = Cache.GetMaster<Ixvorio.GProject.Client.Models.AchievementNewMaster>("achievement_new_master").OrderBy(x => x.SortId).ToArray();
        achieveOptPointWeekMasterList = Cache.GetMaster<Ixvorio.GProject.Client.Models.AchievementOptPointWeekMaster>("achievement_opt_point_week_master");
        rewardItemMasterList = Cache.GetMaster<Ixvorio.GProject.Client.Models.RewardItemMaster>("reward_item_master");
        rewardGroupMasterList = Cache.GetMaster<Ixvorio.GProject.Client.Models.RewardGroupMaster>("reward_group_master").ToDictionary(x => x.RewardGroupMasterId);
        awakeItemMasterList = Cache.GetMaster<Ixvorio.GProject.Client.Models.AwakeItemMaster>("awake_item_master").ToDictionary(x => x.AwakeItemMasterId);
        // Encodes id and level in one key. For example, PowerCoreMasterId 300012 at Level 3 gives
        // 3000123. A Level of 10 or more could produce the same key as another entry, and
        // ToDictionary throws on any duplicate key.
        powerCoreMasterList = Cache.GetMaster<Ixvorio.GProject.Client.Models.PowerCoreMaster>("power_core_master").ToDictionary(x => (x.PowerCoreMasterId * 10) + x.Level);
        kaijuMasterList = Cache.GetMaster<Ixvorio.GProject.Client.Models.KaijuMaster>("kaiju_master").ToDictionary(x => x.KaijuMasterId);

        // ユーザー情報を取得し終わるまで待つ
        while (canGetList == null || completedList == null)
            yield return null;

        if (onFinish != null)
            onFinish();

        // Runs as a separate coroutine, so the loading overlay is removed before the rows exist.
        // CheckSpecialAchievement reads only the master list and does not need the rows.
        StartCoroutine(CreateAchievementList());

        CheckSpecialAchievement();

        SceneManager.sceneController.DisableLoading(3612);
    }

    /// <summary>
    /// Builds one row per achievement in SortId order, in the grid of its tab (tab type 1 to 3 is
    /// index 0 to 2): claimable rows (state 0, get button) and rows in progress (state 1, detail
    /// button) from achievePf, claimed rows (state 2) from achieveCompPf, each with the reward
    /// items of its reward group. An update fetches the player's lists again and replaces the rows.
    /// Adapted from PvpController.CreateAchievementList, which works on AchievementPvpMaster and
    /// its own id lists.
    /// </summary>
    private IEnumerator CreateAchievementList(bool isUpdate = false)
    {
        // On a refresh, nulling both lists makes the wait below hold until the new responses
        // arrive. Without that, the rows would be rebuilt from the old ids.
        if (isUpdate)
        {
            canGetList = null;
            completedList = null;
            LoadUserAchievementData();
        }
        while (canGetList == null || completedList == null)
        {
            yield return null;
        }

        // Removes the previous rows so a rebuild never leaves duplicates in a grid.
        foreach (var old in achievementDataList)
        {
            if (old != null) Destroy(old.gameObject);
        }
        achievementDataList.Clear();
        getItemList.Clear();

        int[] canGetNum = new int[parentGrid.Length];
        foreach (var a in achievementMasterList)
        {
            // Tab type 1 maps to grid 0 and type 3 to grid 2. A tab type of 0, or one beyond the
            // number of grids, is skipped and gets no row.
            int tab = a.AchievementTabType - 1;
            if (tab < 0 || tab >= parentGrid.Length) continue;
            // Claimable takes priority over cleared. An id in both lists gives state 0, an id only
            // in completedList gives state 2, and an id in neither gives state 1.
            int state = canGetList.Contains(a.AchievementMasterId) ? 0 : completedList.Contains(a.AchievementMasterId) ? 2 : 1;
            // Keeps the first three reward items of the group in master order. A group with no
            // items gives an empty list and a row without icons.
            var items = rewardItemMasterList.Where(x => x.RewardGroupMasterId == a.RewardGroupMasterId).Take(3).ToList();
            getItemList[a.AchievementMasterId] = items;

            // Cleared rows use the completed prefab; the other two states share achievePf.
            GameObject row = (GameObject)Instantiate(state == 2 ? achieveCompPf : achievePf, Vector3.zero, Quaternion.identity);
            // The row's name holds the achievement id as text.
            row.name = a.AchievementMasterId.ToString();
            row.transform.parent = parentGrid[tab].transform;
            // Scale and position are reset after parenting, so the row takes the grid's local
            // space instead of keeping the world placement from Instantiate.
            row.transform.SetLocalScale(1, 1, 1);
            row.transform.SetLocalPosition(0, 0, 0);

            AchievementData data = row.GetComponent<AchievementData>();
            data.Set(a, items.Count, loadingObj, state);
            data.SetItemIcon(items, this);
            achievementDataList.Add(data);
            // Only state 0 rows count toward a tab's claimable number.
            if (state == 0) canGetNum[tab]++;
        }

        for (int i = 0; i < parentGrid.Length; i++)
        {
            // Laying out each grid after all rows are added places the new rows in order.
            parentGrid[i].repositionNow = true;
            parentGrid[i].Reposition();
            // Guards against having fewer labels than grids, so missing labels are skipped rather
            // than indexed out of range.
            if (i < canGetNumLabel.Length) canGetNumLabel[i].text = canGetNum[i].ToString();
        }
        // As in PvpController, the label after the tabs' labels shows the total.
        if (canGetNumLabel.Length > parentGrid.Length) canGetNumLabel[parentGrid.Length].text = canGetNum.Sum().ToString();
    }

    public override void Update()
    { }

    /// <summary>
    /// アイコン表示
    /// </summary>
    /// <param name="onFinish"></param>
    private void CreateIcon(System.Action onFinish)
    {
        List<Ixvorio.GProject.Client.Models.KaijuMaster> kaijuList = new List<Ixvorio.GProject.Client.Models.KaijuMaster>();
        List<Ixvorio.GProject.Client.Models.AwakeItemMaster> awakeItemList = new List<Ixvorio.GProject.Client.Models.AwakeItemMaster>();
        List<Ixvorio.GProject.Client.Models.PowerCoreMaster> powerCoreItemList = new List<Ixvorio.GProject.Client.Models.PowerCoreMaster>();

        foreach (Ixvorio.GProject.Client.Models.AchievementNewMaster achieve in achievementMasterList)
        {
            if (getItemList.ContainsKey(achieve.AchievementMasterId))
            {
                foreach (Ixvorio.GProject.Client.Models.RewardItemMaster master in getItemList[achieve.AchievementMasterId])
                {
                    switch (master.ItemMasterId / 10000)
                    {
                        case POWER_CORE_ICON:
                        case POWER_CORE_ICON_2:
                            long pcId = (master.ItemMasterId * 10) + master.Param1;
                            if (powerCoreMasterList.ContainsKey(pcId))
                            {
                                powerCoreItemList.Add(powerCoreMasterList[pcId]);
                            }
                            break;
                        case AWAKE_ICON:
                            if (awakeItemMasterList.ContainsKey(master.ItemMasterId))
                            {
                                awakeItemList.Add(awakeItemMasterList[master.ItemMasterId]);
                            }
                            break;
                        case KAIJU_ICON:
                            if (kaijuMasterList.ContainsKey(master.Param2))
                            {
                                kaijuList.Add(kaijuMasterList[master.Param2]);
                            }
                            break;
                    }
                }
            }
        }
        onFinish();
    }

    /// <summary>
    /// アイコン表示割当
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="sprite"></param>
    /// <param name="itemMaster"></param>
    public GameObject AssingIcon(GameObject parent, UISprite sprite, Ixvorio.GProject.Client.Models.RewardItemMaster itemMaster)
    {
        // Passed unchanged to every IconFactory call below.
        int bias = 105;
        long id = itemMaster.ItemMasterId;
        // The leading digits select the icon kind. For example, 90003 / 10000 = 9 selects the
        // kaiju branch.
        int type = (int)(id / 10000);
        long level = itemMaster.Param1;
        long kaiju_id = itemMaster.Param2;

        GameObject iconObj = sprite.gameObject;

        // Hidden first, so the plain sprite shows only in the default case, where the item image
        // name is applied.
        iconObj.SetActive(false);

        switch (type)
        {
            case POWER_CORE_ICON:
            case POWER_CORE_ICON_2:
                // Rebuilds the key formula used by powerCoreMasterList, with Param1 as the level.
                // An unknown key creates no icon, and the sprite stays hidden.
                long pcId = (id * 10) + level;
                if(powerCoreMasterList.ContainsKey(pcId))
                {
                    Ixvorio.GProject.Client.Models.PowerCoreMaster powerCoreMaster = powerCoreMasterList[pcId];
                    SceneManager.sceneManager.IconFactory.CreatePowerCoreIcon(powerCoreMaster, parent, bias, IconFactory.POWER_CORE_ICON_TYPE.NORMAL, (icon) =>
                    {
                        iconObj = icon.gameObject;
                        icon.SetPos(new Vector2(0, 0));
                        icon.SetScale(new Vector2(1, 1));
                    });
                }
                break;
            case AWAKE_ICON:
                if (awakeItemMasterList.ContainsKey(id))
                {
                    Ixvorio.GProject.Client.Models.AwakeItemMaster awakeMaster = awakeItemMasterList[id];

                    SceneManager.sceneManager.IconFactory.CreateAwakeIcon(awakeMaster, parent, bias, (icon) =>
                    {
                        iconObj = icon.gameObject;
                        icon.SetPos(new Vector2(0, 0));
                        icon.SetScale(new Vector2(1, 1));
                    });
                }
                break;
            case KAIJU_ICON:
                // Kaiju items are looked up by Param2, not by their own ItemMasterId, and Param1
                // is applied as the icon's level.
                if (kaijuMasterList.ContainsKey(kaiju_id))
                {
                    Ixvorio.GProject.Client.Models.KaijuMaster kaijuMaster = kaijuMasterList[kaiju_id];
                    SceneManager.sceneManager.IconFactory.CreateKaijuIcon(kaijuMaster, parent, bias, IconFactory.KAIJU_ICON_SIZE.MIDDLE, (icon) =>
                    {
                        iconObj = icon.gameObject;
                        icon.SetPos(new Vector2(0, 0));
                        icon.SetScale(new Vector2(1, 1));
                        icon.SetLevel((int)level);
                    });
                }
                break;
            default:
                // Items of any other kind keep the row's own sprite with the item's ImageName, and
                // the method returns null instead of a created icon.
                sprite.spriteName = itemMaster.ImageName;
                iconObj.SetActive(true);
                return null;
        }

        // Returns whatever iconObj holds when the switch ends: the hidden sprite's object, or the
        // created icon's object if the factory callback has already run.
        return iconObj;
    }

    /// <summary>
    /// イベント対象をチェック
    /// </summary>
    private void CheckSpecialAchievement()
    {
        // 一致するイベントカテゴリがあれば、イベントタブを表示する
        if (achievementMasterList.Where(x => x.AchievementTabType == 3).Any())
        {
            // Tab type 3 fills the third grid, so that grid's tab is shown only when the master
            // has at least one such entry.
            specialTabObj.SetActive(true);
        }
        else
        {
            specialTabObj.SetActive(false);
        }
    }

    /// <summary>
    /// タブ切り替え
    /// </summary>
    public void onClickTab()
    {
        // The tab control's index is used directly as a grid index, and every other grid is
        // hidden.
        var typeIndex = tabType.GetIdx();
        foreach(int i in Enumerable.Range(0, parentGrid.Length))
        {
            parentGrid[i].gameObject.SetActive(typeIndex == i);
        }
        // Moving the scroll view back to the origin and clearing the clip offset starts the newly
        // shown list at its top.
        scrollView.transform.SetLocalPosition(0, 0, 0);
        scrollView.panel.clipOffset = new Vector2(0, 0);
        scrollView.DisableSpring();
    }

    /// <summary>
    /// 外部からのタブ変更
    /// </summary>
    /// <param name="type"></param>
    public void ChangeTab(int type)
    {
        // Uses the same path as a click, so grids and scroll position update the same way.
        tabType.SetIdx(type);
        onClickTab();
    }

    /// <summary>
    /// 詳細表示
    /// </summary>
    public void OnClickDetail()
    {
        SceneManager.sceneController.EnableLoading(false);
        // The pressed button's GameObject name must be an achievement id; long.Parse throws on any
        // other text.
        long achievementId = long.Parse(UIButton.current.name);
        var list = achievementMasterList.Where(x => (x.AchievementMasterId == achievementId));
        if (!list.Any()) return;
        var master = list.First();

        SceneManager.ComManager.GameApi.CheckAchivementNewMasterProgress(master.AchievementMasterId,
            master.AchievementType,
            (res) =>
            {
                // Fallback target is AchievementCount for every type except the day-weekday type.
                int achieveMent = master.AchievementCount;
                if (master.AchievementType == ACHIVEMENT_TYPE_DAY_WEEKDAY)
                {
                    // Counts the week option rows for this achievement. With 5 rows and a server
                    // progress of 3, the label below reads 3/5.
                    achieveMent = achieveOptPointWeekMasterList.Count(x => x.AchievementMasterId == master.AchievementMasterId);
                }

                detailTitleLabel[0].text = master.AchievementTextBody;
                // res is the server's progress value, shown before the target count.
                detailTitleLabel[1].text = string.Format("進捗度({0}/{1})", res, achieveMent);

                var matchingData = achievementDataList.Where(x => (x.AchievementMasterId == achievementId));
                if (!matchingData.Any()) return;
                AchievementData achievementData = matchingData.First();

                GameObject icon = achievementData.ItemIconObj;
                // 既存のアイコンを削除
                foreach(GameObject obj in detailIconParent.GetChildren())
                {
                    if (obj != null)
                        Destroy(obj);
                }
                // Copies the row's reward icon object into the detail dialog after clearing the
                // dialog's previous children.
                GameObject tempObj = (GameObject)Instantiate(icon, new Vector3(0, 0, 0), Quaternion.identity);
                tempObj.transform.parent = detailIconParent.transform;
                // 配置調整
                tempObj.transform.SetLocalPosition(55 * (3 - achievementData.GetItemNum),0 , 0);
                tempObj.transform.SetLocalScale(1, 1, 1);

                // The detail dialog opens only after the progress response arrives and its labels
                // and icon are filled.
                DialogManager.ShowDialogAtName("DialogDetail");
                SceneManager.sceneController.DisableLoading(true);
            },
            (e) => {
                DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。",
                    () => {
                        SceneManager.sceneController.DisableLoading(true);
                        SceneManager.sceneController.SetNextScene("6");
                    });
            }
        );
    }

    /// <summary>
    /// アイテム受け取り
    /// </summary>
    public void OnClickGet()
    {
        // Like the detail button, the claim button's name carries the id. An id with no built row
        // returns before any request is sent.
        long achievementId = long.Parse(UIButton.current.name);
        var list = achievementDataList.Where(x => (x.AchievementMasterId == achievementId));
        if (!list.Any()) return;
        AchievementData achievementData = list.First();

        GameObject icon = achievementData.ItemIconObj;
        // 既存のアイコンを削除
        foreach (GameObject obj in getIconParent.GetChildren())
        {
            if (obj != null)
                Destroy(obj);
        }
        // The icon is copied into the get dialog before the request, so it is ready when the
        // dialog opens on success.
        GameObject tempObj = (GameObject)Instantiate(icon, new Vector3(0,0, 0), Quaternion.identity);
        tempObj.transform.parent = getIconParent.transform;
        tempObj.transform.SetLocalPosition(55 * (3 - achievementData.GetItemNum),0, 0);
        tempObj.transform.SetLocalScale(1, 1, 1);

        // Matched by DisableLoading(7014) on success; the error path calls DisableLoading(true).
        SceneManager.sceneController.EnableLoading(7014, 2);

        SceneManager.ComManager.GameApi.AddAchievement(achievementId.ToString(),
            info =>
            {
                SceneManager.sceneController.DisableLoading(7014);
                DialogManager.ShowDialogAtName("DialogGet");
                // Rebuilds from freshly fetched lists, so the claimed row changes state and the
                // counts and claim-all button are updated.
                StartCoroutine(CreateAchievementList(true));
            },
            error =>
            {
                SceneManager.sceneController.DisableLoading(true);
                DialogManager.ShowCommonDialogOneButton(
                    "エラー",
                    "通信エラーが発生しました。\nアイテムを受け取れませんでした。",
                    () =>
                    {
                        SceneManager.sceneController.DisableLoading(true);
                    });
            });
    }

    /// <summary>
    /// 一括受け取り
    /// </summary>
    public void OnClickGetAll()
    {
        List<string> idList = new List<string>();
        // Sends only ids that currently have a row. An id reported as claimable but outside the
        // shown tabs is left out.
        foreach (long id in canGetList)
        {
            var list = achievementDataList.Where(x => (x.AchievementMasterId == id));
            if (!list.Any()) continue;

            idList.Add(id.ToString());
        }

        SceneManager.sceneController.EnableLoading(4521);
        // The ids go in one comma-joined string, for example "101,102,105", to the same call a
        // single claim uses with one id.
        SceneManager.ComManager.GameApi.AddAchievement(String.Join(",", idList.ToArray()),
            info =>
            {
                SceneManager.sceneController.DisableLoading(4521);
                DialogManager.ShowCommonDialogOneButton("称号", "現在受け取れる報酬を全て\n受け取りました。\n※所持上限を超えている報酬は\nプレゼントボックスに送られます。", () => { });
                StartCoroutine(CreateAchievementList(true));
            },
            (ErrorResult error) =>
            {
                SceneManager.sceneController.DisableLoading(4521);
                // The list is rebuilt even after an error, so rows match whatever the server
                // recorded.
                StartCoroutine(CreateAchievementList(true));
                // Error texts are matched exactly. Only these two strings get specific dialogs,
                // and any other error message gets the generic one.
                if (string.Compare(error.ErrorMessage, "achievement not clear") == 0) {
                    DialogManager.ShowCommonDialogOneButton("エラー", "未達成の称号が含まれています。", () => { });
                }
                else if (string.Compare(error.ErrorMessage, "achievement added bonus") == 0) {
                    DialogManager.ShowCommonDialogOneButton("エラー", "受け取り済みの称号が含まれています。", () => { });
                }
                else {
                    DialogManager.ShowCommonDialogOneButton("エラー", "称号受け取りエラーです。", () => { });
                }
            });
    }
    
    /// <summary>
    /// The master properties are null until LoadMasterData has read the masters from Cache.
    /// </summary>
    public Ixvorio.GProject.Client.Models.RewardItemMaster[] RewardItemMasterList
    {
        get { return rewardItemMasterList; }
    }

    public Dictionary<long, Ixvorio.GProject.Client.Models.AwakeItemMaster> AwakeItemMasterList
    {
        get { return awakeItemMasterList; }
    }

    public Dictionary<long, Ixvorio.GProject.Client.Models.PowerCoreMaster> PowerCoreMasterList
    {
        get { return powerCoreMasterList; }
    }

    public Dictionary<long, Ixvorio.GProject.Client.Models.KaijuMaster> KaijuMasterList
    {
        get { return kaijuMasterList; }
    }
}
