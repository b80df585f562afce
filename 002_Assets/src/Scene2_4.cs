/*
 * Drives the result screen shown after a mission or a PvP duel, reading the outcome from a shared
 * CommunicationDataController found by name in the scene. Start requests six master tables. Update
 * polls until they are cached and no fade or loading is active, then runs a one-time setup that
 * registers dialogs, starts the prize and kaiju animations, builds lookup dictionaries and fills
 * the dialogs. When the kaiju animations finish, a win reveals the reward box and a loss opens a
 * return dialog. The reward, destroy-reward, level-up and unlock dialogs then chain through OK
 * callbacks until ChangeToMissionTop picks the next scene and clears the shared result data.
 * Whether pvpPrizaInfo is null selects PvP or mission handling throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using Master = Ixvorio.GProject.Client.Models;
using UnityEngine;

public class Scene2_4 : MonoBehaviour
{
     // デフォルトダイアログ
    [SerializeField]
    RewardDialog rewardDialog;
    // 失敗ダイアログ
    [SerializeField]
    Dialog2 retryDialog;
    // プレイヤーレベルアップダイアログ
    [SerializeField]
    UserLevelupDialog userLevelupDialog;
    // プレイヤーレベルMAXアップダイアログ
    [SerializeField]
    UserLevelupDialog userLevelMaxDialog;

    [SerializeField]
    PrizeAnimationController prizeAnimationController;

    [SerializeField]
    KaijuStatusObjectController kaijuStatusObjController;

    [SerializeField]
    UILabel pointName;

    [SerializeField]
    GameObject rewardBox;

    [SerializeField]
    GameObject particleRoot;

    [SerializeField]
    DestroyRewardDialog destroyRewardDialog;

    [SerializeField]
    UILabel returnDialogTextLabel;

    public Header header;

    /// <summary>
    /// Shared result data, cached on first lookup and read by nearly every method, so nothing here
    /// works until GetSceneObjectsAndCompornents has found it.
    /// </summary>
    CommunicationDataController comDataCtlr;

    /// <summary>
    /// Set once Update's one-time setup has run, so masters are not re-read and dialogs not
    /// re-registered on every frame.
    /// </summary>
    bool isSetuped;

    /// <summary>
    /// Set after Update has revealed the reward box or opened the return dialog, so that step
    /// happens only once.
    /// </summary>
    bool isRewordDialogOpened;

    bool isDatagetted;

    Ixvorio.GProject.Client.Models.User userAfterMission;
    Ixvorio.GProject.Client.Models.User userBeforeMission;
    bool isLevelup;

    /// <summary>
    /// Lookups built in Update's setup and passed to the dialogs. allCore is keyed by
    /// PowerCoreMasterId * 10 + Level, e.g. id 300005 at level 3 gives 3000053.
    /// </summary>
    private Dictionary<long, KaijuMaster> allKaiju;
    private Dictionary<long, PowerCoreMaster> allCore;
    private Dictionary<long, AwakeItemMaster> allAwakeItem;
    private Dictionary<long, ItemMaster> allItem;
    /// <summary>
    /// Set in SetUp from whether pvpPrizaInfo exists; other methods test pvpPrizaInfo directly.
    /// </summary>
    bool isPvpMode;

    /// <summary>
    /// Reward group ids earned by PvP achievements, filled by SelectPvpAchievementRewardGroupId and
    /// consumed one per OK press in the PvP reward dialog.
    /// </summary>
    List<long> pvpAchieveRewardGroupIds;

    public void Awake()
    {
    }

    public void Start()
    {
        GetSceneObjectsAndCompornents();
        // A PvP result switches the header's stamina display.
        if (comDataCtlr.pvpPrizaInfo != null)
        {
            header.ChangeStaminaDraw(true);
        }

        Cache.ResetLoading();
        SceneManager.sceneController.EnableLoading(false);
        // The masters load asynchronously, and Update waits on Cache.IsPrepared with these same
        // six names, so the two lists must stay in step.
        SceneManager.sceneManager.Comon.LoadMaster<KaijuLevelMaster>("kaiju_level_master");
        SceneManager.sceneManager.Comon.LoadMaster<AwakeItemMaster>("awake_item_master");
        SceneManager.sceneManager.Comon.LoadMaster<KaijuMaster>("kaiju_master");
        SceneManager.sceneManager.Comon.LoadMaster<PlayerLevelMaster>("player_level_master");
        SceneManager.sceneManager.Comon.LoadMaster<ItemMaster>("item_master");
        SceneManager.sceneManager.Comon.LoadMaster<AchievementPvpMaster>("achievement_pvp_master");
    }
    void SetUp()
    {
        GetSceneObjectsAndCompornents();
        // SetUp runs only from Update's one-time setup, after the masters are cached and
        // comDataCtlr has been looked up.
        isPvpMode = comDataCtlr.pvpPrizaInfo == null ? false : true;

        AddDialogs();
        if (isPvpMode)
        {
            pointName.text = "大決闘場";
            // A level-up is detected by comparing before and after levels, e.g. 4 then 5 sets
            // isLevelup, 5 then 5 does not.
            this.isLevelup = comDataCtlr.pvpPrizaInfo.beforeLevel < comDataCtlr.pvpPrizaInfo.afterLevle;
            prizeAnimationController.StartAnimations(comDataCtlr.pvpPrizaInfo);
            kaijuStatusObjController.CreateKaijuInfomationObjects(comDataCtlr);
        }
        else
        {
            pointName.text = comDataCtlr.PointMaster.Name;
            // Rank bonus money exists only when destroy data is present; otherwise the prize
            // animation gets 0.
            long rankBonusMoney = comDataCtlr != null && comDataCtlr.destroyInfo != null ? comDataCtlr.destroyInfo.rankBonusMoney : 0;
            this.isLevelup = comDataCtlr.missionPrizeInfo.beforeLevel < comDataCtlr.missionPrizeInfo.afterLevel;
            prizeAnimationController.StartAnimations(comDataCtlr.missionPrizeInfo, rankBonusMoney);
            kaijuStatusObjController.CreateKaijuInfomationObjects(comDataCtlr);

        }

    }

    void GetSceneObjectsAndCompornents()
    {
        // Returns early once cached, so SetUp can call this again without another scene search.
        if(comDataCtlr != null)
        {
            return;
        }
        // Looks up the controller by object name; if it is absent, comDataCtlr stays null and the
        // search is retried on the next call.
        GameObject comDataController = GameObject.Find("CommunicationDataController");
        if(comDataController == null)
        {
            Debug.Log("communicationDataController not found");
            return;
        }
        comDataCtlr = comDataController.GetComponent<CommunicationDataController>();
    }

    //ダイアログの登録
    void AddDialogs()
    {
        // Each dialog is registered without being shown; a failure is only logged and registration
        // of the rest continues.
        if (!DialogManager.AddDialog(rewardDialog, false))
        {
            Debug.Log("AddDialog(rewordDialog) failed");
        }
        if (!DialogManager.AddDialog(retryDialog, false))
        {
            Debug.Log("AddDialog(retryDialog) failed");
        }
        if (!DialogManager.AddDialog(userLevelupDialog, false))
        {
            Debug.Log("AddDialog(userLevelupDialog) failed");
        }
        if (!DialogManager.AddDialog(userLevelMaxDialog, false))
        {
            Debug.Log("AddDialog(userLevelMaxDialog) failed");
        }
        if (!DialogManager.AddDialog(destroyRewardDialog, false))
        {
            Debug.Log("AddDialog(destroyRewardDialog) failed");
        }
    }

    List<long> SelectPvpAchievementRewardGroupId()
    {
        // Collects achievements whose count exactly equals the current stat, so a record only
        // matches on the result where that count is reached, e.g. type 1002 with count 10 matches
        // only when winCount is 10.
        var achievementMasters = Cache.GetMaster<AchievementPvpMaster>("achievement_pvp_master");
        var prize = comDataCtlr.pvpPrizaInfo;
        List<long> rewardGroupIds = new List<long>();
        List<AchievementPvpMaster> resultAchievements = new List<AchievementPvpMaster>();

        // 連勝カウント、総勝利数、大会勝利数から条件を満たすレコードの順に追加する。
        resultAchievements.AddRange(achievementMasters.Where(x => x.AchievementType == 10 && x.AchievementCount == prize.dayWinCount));
        resultAchievements.AddRange(achievementMasters.Where(x => x.AchievementType == 1002 && x.AchievementCount == prize.winCount));
        resultAchievements.AddRange(achievementMasters.Where(x => x.AchievementType == 2000 && x.AchievementCount == prize.eventWinCount));
        // イベント時の大会勝利数更新した場合すべての大会勝利数から条件をみたすか追加する。
        if (prize.isEventWinsMaxCountUpdate)
        {
            // Type 2002 records are checked only when this result updated the event wins maximum.
            resultAchievements.AddRange(achievementMasters.Where(x => x.AchievementType == 2002 && x.AchievementCount == prize.eventWinsCount));
        }

        // Returns null instead of an empty list when nothing matched, and in that case the field
        // keeps its earlier value.
        if (!resultAchievements.Any())
        {
            return null;
        }

        rewardGroupIds.AddRange(resultAchievements.Select(x => x.RewardGroupMasterId));

        // Stores the list in pvpAchieveRewardGroupIds as well as returning it; the order follows
        // the additions above, so daily-win rewards come first.
        return pvpAchieveRewardGroupIds = rewardGroupIds;
    }

    void CreateRewardIconAtlas(Action OnFinish)
    {
        List<KaijuMaster> kMasters = new List<KaijuMaster>();
        List<PowerCoreMaster> coreMasters = new List<PowerCoreMaster>();
        List<AwakeItemMaster> awakeMasters = new List<AwakeItemMaster>();
        var rewardItem = new RewardItemMaster();

        // Runs once the reward item dictionary is available; OnFinish is called only inside this
        // callback, so the caller's follow-up waits for it.
        SceneManager.sceneManager.CacheMaster.GetRewardItemMasterDictionary((rewardItemDic)=> {
            if (comDataCtlr.pvpPrizaInfo != null)
            {
                // For PvP, takes the first reward item whose group matches the prize's group; a
                // group id of 0 yields null, which leaves rewardItem as the empty instance created
                // above.
                RewardItemMaster reward = comDataCtlr.pvpPrizaInfo.rewardGroupMasterId != 0 ? rewardItemDic.First(x => x.Value.RewardGroupMasterId == comDataCtlr.pvpPrizaInfo.rewardGroupMasterId).Value : null;
                if (reward != null)
                {
                    rewardItem = reward;
                }
            }
            else
            {
                // For missions, only the first item in the reward list is used; an empty or null
                // list gives null.
                rewardItem = comDataCtlr.missionPrizeInfo.rewardItemMasterList != null && comDataCtlr.missionPrizeInfo.rewardItemMasterList.Count > 0 ? comDataCtlr.missionPrizeInfo.rewardItemMasterList[0] : null;
            }

            if (rewardItem != null)
            {
                SelectMasterFromItem(kMasters, coreMasters, awakeMasters, rewardItem);
            }
            // The destroy reward likewise contributes only its first item.
            RewardItemMaster destroyReward = comDataCtlr.destroyInfo != null && comDataCtlr.destroyInfo.rewardItemMasterList != null && comDataCtlr.destroyInfo.rewardItemMasterList.Count > 0 ? comDataCtlr.destroyInfo.rewardItemMasterList[0] : null;
            if (destroyReward != null)
            {
                SelectMasterFromItem(kMasters, coreMasters, awakeMasters, destroyReward);
            }

            OnFinish();

        });
    }

    void SelectMasterFromItem(List<KaijuMaster> kMasters, List<PowerCoreMaster> coreMasters, List<AwakeItemMaster> awakeMasters, RewardItemMaster rewardItem)
    {
        var itemMasterId = rewardItem.ItemMasterId;
        // The item category is the id divided by 10000 with truncation, e.g. 90012 gives 9 and
        // 300005 gives 30.
        var itemType = (int)(itemMasterId / 10000);
        var characterMasterId = rewardItem.Param1;
        // Kaiju rewards are looked up by Param2, not by the item id.
        var id = rewardItem.Param2;
        switch (itemType)
        {
            //覚醒アイテム
            case 1:
                if (allAwakeItem.ContainsKey(itemMasterId))
                {
                    var awake = allAwakeItem[itemMasterId];
                    awakeMasters.Add(awake);
                }
                break;

            //カイジュー
            case 9:
                if (allKaiju.ContainsKey(id))
                {
                    var kaiju = allKaiju[id];
                    kMasters.Add(kaiju);
                }
                break;

            //核
            case 30:
            case 31:
                //key値は101のように10倍して格納されてるので、計算して取得
                var key = itemMasterId * 10 + characterMasterId;
                // Matches the allCore key built in Update, with Param1 in the place of Level, e.g.
                // item 300005 with Param1 2 gives key 3000052.
                if (allCore.ContainsKey(key))
                {
                    var core = allCore[key];
                    coreMasters.Add(core);
                }
                break;
            // Other categories contribute no master.
            default:
                break;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // The error is cleared first so the dialog opens once per error, and its button sends the
        // scene to "2"; the rest of Update still runs this frame.
        if (Cache.HasError)
        {
            Cache.ResetError();
            Debug.Log("masterData get failed");

            DialogManager.ShowCommonDialogOneButton(
                "Error",
                "データの読み込みに失敗しました。" +
                "ミッショントップ画面へ戻ります。",
                () =>
                {
                    SceneManager.sceneController.SetNextScene("2");
                });
        }

        // Nothing below runs until all six masters requested in Start are cached.
        if (!Cache.IsPrepared(new string[] { 
            "kaiju_level_master",
            "awake_item_master",
            "kaiju_master",
            "player_level_master",
            "item_master",
            "achievement_pvp_master",
        }))
        {
            return;
        }

        // Also waits while a fade or loading screen is active.
        if(SceneManager.sceneController.IsFade || SceneManager.sceneController.IsLoading())
        {
            return;
        }

        if (!isSetuped)
        {
            // The level master must reach the kaiju controller before SetUp creates the kaiju
            // information objects.
            kaijuStatusObjController.AllkaijuLevelMasters = Cache.GetMaster<KaijuLevelMaster>("kaiju_level_master");

            SetUp();

            var destroyInfo = comDataCtlr.destroyInfo;
            var awakeItemMaster = Cache.GetMaster<AwakeItemMaster>("awake_item_master");
            var kaijuMaster = Cache.GetMaster<KaijuMaster>("kaiju_master");

            var coreMaster = comDataCtlr.allPowerCoreMaster;
            // The dictionaries are built before CreateRewardIconAtlas because SelectMasterFromItem
            // reads them. ToDictionary throws on a repeated key, so each PowerCoreMasterId and
            // Level pair must give a distinct key.
            allCore = coreMaster.ToDictionary(x => x.PowerCoreMasterId * 10 + x.Level);
            allAwakeItem = awakeItemMaster.ToDictionary(x => x.AwakeItemMasterId);
            allKaiju = kaijuMaster.ToDictionary(x => x.KaijuMasterId);
            allItem = Cache.GetMaster<ItemMaster>("item_master").ToDictionary(x => x.ItemMasterId);

            //アイコン作成
            CreateRewardIconAtlas(() =>
            {

                // The destroy-reward dialog is filled only when destroy data exists and the
                // mission was won.
                if (destroyInfo != null && comDataCtlr.missionPrizeInfo.isWin)
                {
                    destroyRewardDialog.Assing(destroyInfo.rewardGroupMaster, destroyInfo.rewardItemMasterList, allItem, allCore, allAwakeItem, allKaiju, destroyInfo);
                }


                // Levels come from whichever prize info is present, so the level-up dialog is
                // filled in both modes.
                int beforelevel = comDataCtlr.pvpPrizaInfo != null ? (int)comDataCtlr.pvpPrizaInfo.beforeLevel : (int)comDataCtlr.missionPrizeInfo.beforeLevel;
                int afterLevel = comDataCtlr.pvpPrizaInfo != null ? (int)comDataCtlr.pvpPrizaInfo.afterLevle : (int)comDataCtlr.missionPrizeInfo.afterLevel;
                userLevelupDialog.SetData(Cache.GetMaster<PlayerLevelMaster>("player_level_master"), beforelevel, afterLevel);
                userLevelMaxDialog.SetData();


                // The loading screen is lifted only after the dialogs have been filled.
                SceneManager.sceneController.DisableLoading();

            });

            //① ダイアログ追加完了、大怪獣撃破情報Assign完了したので次に進める
            isSetuped = true;
        }

        // Waits each frame until every kaiju animation has finished; after the step below, the
        // flag stops Update here on every later frame.
        if (isRewordDialogOpened || !kaijuStatusObjController.CheckAllKaijuAnimationFinished())
        {
            //アイテムの演出と怪獣の演出をしている間は報酬ダイアログ起動を開始しない
            return;
        }
        // Win or loss is read from the PvP prize when present, otherwise from the mission prize.
        bool isWin = comDataCtlr.pvpPrizaInfo != null ? comDataCtlr.pvpPrizaInfo.isWin : comDataCtlr.missionPrizeInfo.isWin;
        if (isWin == true)
        {
            rewardBox.SetActive(true);
            particleRoot.SetActive(true);
        }
        else
        {
            // A loss skips the rewards and goes straight to the return dialog.
            OpenReturnMissiontopDialog();
        }
        isRewordDialogOpened = true;
    }
    //ここまでに起動するダイアログをチェック
    public void CheckOpenDialig()
    {

        // Opens exactly one dialog, in priority order: destroy reward, level-up, level cap in a
        // mission, level cap in PvP, then the plain reward dialog.
        var isDestroyRewardDialogOpened = comDataCtlr.destroyInfo != null ? true : false;
        if (isDestroyRewardDialogOpened)
        {
            // The destroy-reward OK handler goes on to the level-up or reward dialog itself.
            OpenDestroyRewardDialog();
        }
        else if (isLevelup)
        {
            DialogManager.ShowDialogAtName(userLevelupDialog.DialogName);
        }
        else if (comDataCtlr.pvpPrizaInfo == null && comDataCtlr.missionPrizeInfo.isOverLevelUp)
        {
            DialogManager.ShowDialogAtName(userLevelMaxDialog.DialogName);
        }
        else if (comDataCtlr.missionPrizeInfo == null && comDataCtlr.pvpPrizaInfo.isOverLevelUp)
        {
            DialogManager.ShowDialogAtName(userLevelMaxDialog.DialogName);
        }
        else
        {
            OpenRewordDialog();
        }
    }

    void OpenDestroyRewardDialog()
    {

        destroyRewardDialog.ShowRewardDialog();
        destroyRewardDialog.SetOnOkTouch(() =>
        {
            DialogManager.CloseDialogAtName(destroyRewardDialog.DialogName);
            SceneManager.sceneManager.CacheMaster.GetItemMasterDictionary(itemMaster =>
            {
                // Item limit warnings for overflowing items come first; the level-up or reward
                // dialog follows only after they complete.
                ItemLimitCheck.ItemLimitDialog(comDataCtlr.destroyInfo.overItemIds, itemMaster, () => 
                {
                    if (isLevelup)
                    {
                        DialogManager.ShowDialogAtName(userLevelupDialog.DialogName);
                    }
                    else
                    {
                        DialogManager.CloseDialogAtName(rewardDialog.DialogName);
                        OpenRewordDialog();
                    }
                });
            });
        });
    }

    //41 レベル解放は、好きなタイミングでレベルアップした時関係なく
    // << < v14からの開発引継ぎ use >>>>
    //< v14で実装できてなかったこと>
    //・setuprewordDialogが完了しないと、そもそもレベル解放確認をする前の処理に進めないため
    //　サーバレスポンス時に挟み込めず、このタイミングで実施
    public void CheckLevelAndSelectDialog()
    {
        var title = "制限解除";
        var txt = "「大決闘場」に参戦可能になりました！";
        // The unlock notice appears only on the result that crosses level 5, e.g. 4 to 6 shows it
        // and 5 to 6 does not; its button then opens the reward dialog.
        var openLevel = 5;
        if (comDataCtlr.pvpPrizaInfo != null)
        {
            if (comDataCtlr.pvpPrizaInfo.afterLevle >= openLevel && comDataCtlr.pvpPrizaInfo.beforeLevel < openLevel)
            {
                DialogManager.ShowCommonDialogOneButton(title, txt, OpenRewordDialog);
                return;
            }

        }
        else
        {
            if (comDataCtlr.missionPrizeInfo.afterLevel >= openLevel && comDataCtlr.missionPrizeInfo.beforeLevel < openLevel)
            {
                DialogManager.ShowCommonDialogOneButton(title, txt, OpenRewordDialog);
                return;
            }
        }

        OpenRewordDialog();

    }

    //報酬ダイアログの表示
    //同時にOkボタン押下時の登録も行う
    public void OpenRewordDialog()
    {
        // The three dictionaries are fetched one inside another, so the dialog is filled only
        // after all of them are available.
        SceneManager.sceneManager.CacheMaster.GetRewardGroupMasterDictionary(groupMasterDic =>
        {
            SceneManager.sceneManager.CacheMaster.GetRewardItemMasterDictionary(rewardItemMasters =>
            {
                SceneManager.sceneManager.CacheMaster.GetItemMasterDictionary(itemDic =>
                {

                    if (comDataCtlr.pvpPrizaInfo != null)
                    {
                        var prize = comDataCtlr.pvpPrizaInfo;
                        var rewardItems = rewardItemMasters.Values.Where(x => x.RewardGroupMasterId == prize.rewardGroupMasterId).ToList();
                        // The group master is read by indexer, so the prize's group id must exist
                        // in the dictionary.
                        var rewardMaster = groupMasterDic[prize.rewardGroupMasterId];

                        rewardDialog.Assing(rewardMaster, rewardItems, itemDic, allCore, allAwakeItem, allKaiju);
                        rewardDialog.SetOnOkTouch(() =>
                        {

                            SceneManager.sceneManager.CacheMaster.GetItemMasterDictionary(itemMaster =>
                            {

                                DialogManager.CloseDialogAtName(rewardDialog.DialogName);

                                //報酬画面対応 ユーザレベルアップでは無くなったので、達成報酬が無くなったら挙動がおかしくなるので注意
                                if (this.pvpAchieveRewardGroupIds != null && pvpAchieveRewardGroupIds.Count >= 1)
                                {
                                    // Each OK shows the next earned achievement reward in the same
                                    // dialog and removes that id, so the list shrinks by one per
                                    // press; once it is empty, the next OK moves on to the item
                                    // limit check.
                                    var rewardId = pvpAchieveRewardGroupIds.First();
                                    var achieveGroupMaster = groupMasterDic[rewardId];

                                    var achieveRewardItems = rewardItemMasters.Values.Where(x => x.RewardGroupMasterId == rewardId).ToList();

                                    this.rewardDialog.Assing(achieveGroupMaster, achieveRewardItems, allItem, allCore, allAwakeItem, allKaiju);

                                    this.rewardDialog.ShowRewardDialog();
                                    this.pvpAchieveRewardGroupIds.Remove(rewardId);
                                    return;
                                }

                                var overItemIds = comDataCtlr.pvpPrizaInfo != null ? comDataCtlr.pvpPrizaInfo.overLimitItemIds : comDataCtlr.missionPrizeInfo.overItemIds;
                                // After the item limit check, ChangeToMissionTop leaves the scene.
                                ItemLimitCheck.ItemLimitDialog(overItemIds, itemMaster, ChangeToMissionTop);

                            });

                        });
                        // The OK handler is registered before the dialog is shown.
                        rewardDialog.ShowRewardDialog();
                    }
                    else
                    {
                        //マスターセットは外人部隊ミッションと一緒

                        var missionPrize = comDataCtlr.missionPrizeInfo;
                        // Mission rewards come straight from the prize info rather than from the
                        // reward dictionaries.
                        rewardDialog.Assing(missionPrize.rewardGroupMaster, missionPrize.rewardItemMasterList, allItem, allCore, allAwakeItem, allKaiju);
                        rewardDialog.SetOnOkTouch(() =>
                        {

                            SceneManager.sceneManager.CacheMaster.GetItemMasterDictionary(itemMaster =>
                            {
                                DialogManager.CloseDialogAtName(rewardDialog.DialogName);

                                ItemLimitCheck.ItemLimitDialog(comDataCtlr.missionPrizeInfo.overItemIds, itemMaster, ChangeToMissionTop);

                            });


                        });
                        rewardDialog.ShowRewardDialog();
                    }
                });
            });
        });
    }
    public void OnOkAtRewardDialog()
    {
        // Opens the same return dialog that a loss opens.
        OpenReturnMissiontopDialog();
    }
    public void OpenReturnMissiontopDialog()
    {

        // A PvP loss rewrites the retry dialog's label before showing it; a mission loss shows the
        // dialog registered under the name "DialogAdvice".
        if (comDataCtlr.pvpPrizaInfo != null)
        {
            returnDialogTextLabel.text = "決闘に敗北してしまいました。\n対戦相手選択へ戻ります。";
            DialogManager.ShowDialogAtName(retryDialog.DialogName);
            return;
        }

        DialogManager.ShowDialogAtName("DialogAdvice");

    }
    // ミッショントップへ遷移(どちらのシーンからでもできるように、遷移先シーンをキーに各タブの遷移を制御してます。)
    public void ChangeToMissionTop()
    {
        SoundManager.Instance.PlayBGM("bgm_0011", () => { });
        // All dialogs close before the user data refresh, and the choice of scene waits for its
        // callback.
        DialogManager.CloseAllDialog();
        SceneManager.ComManager.UpdateUser(true, (user) =>
        {
            var isTutorial = false;
            isTutorial = comDataCtlr.isTutorial;

            SceneManager.sceneController.DisableLoading();

            // Recording is stopped only if an object named KamcordPrefab exists in the scene.
            var kamcordController = GameObject.Find("KamcordPrefab") != null ? GameObject.Find("KamcordPrefab").GetComponent<KamcordController>() : null;
            if (kamcordController != null)
            {
                kamcordController.StopRecording(comDataCtlr.PointMaster, comDataCtlr.AreaMaster);
            }

            //最初のミッション完了でミッショントップへ戻るので分岐
            if (isTutorial)
            {
                SceneManager.sceneController.SetNextScene("6-30");
            }
            else if (comDataCtlr.pvpPrizaInfo != null)
            {
                SceneManager.sceneController.SetNextScene("2-10");
            }
            else
            {

                if (comDataCtlr.missionPrizeInfo.isWin)
                {
                    // A won mission shows a selection dialog instead of changing scene.
                    DialogManager.ShowDialogAtName("SelectDialog");
                }
                else
                {
                    SceneManager.sceneController.SetNextScene("2_2-1");
                }
            }

            // Shared data is cleared only after the branches above have read isTutorial,
            // pvpPrizaInfo and missionPrizeInfo.
            Resetinfos();

        });
    }
    /// <summary>
    /// Clears the result data on the shared controller so a later result screen does not reuse it;
    /// Start and SetUp treat a null pvpPrizaInfo as a mission result.
    /// </summary>
    public void Resetinfos()
    {
        comDataCtlr.ResetUserMonsterList();
        comDataCtlr.destroyInfo = null;
        comDataCtlr.enemyMainMembers = null;
        comDataCtlr.enemySubMembers = null;
        comDataCtlr.missionPrizeInfo = null;
        comDataCtlr.UserKaijuSkillLevelOnMission = null;
        comDataCtlr.pvpPrizaInfo = null;
    }
}
