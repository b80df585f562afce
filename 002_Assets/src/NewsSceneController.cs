/*
 * Runs the news scene that opens after login. Start queues master-table loads, begins a fade of
 * the caution sprite, and starts GetMasterData, which waits for eight tables, turns each into a
 * dictionary and bumps loadedNum. When the fade ends, ShowLoginBonus runs the download gauge and
 * waits for both the data and the gauge. It then shows today's login-bonus stamps and reward
 * icons, or goes straight to news if the bonus was already taken. The OK buttons claim the bonus,
 * step through any over-limit items, and then show the beginner campaign dialog, the new-notices
 * dialog and the news list in turn.
 */
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Models.Gacha;
using Ixvorio.OnlineGameBase.Client.ClientModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NewsSceneController : MonoBehaviour
{
    /// <summary>
    /// Item categories, each compared against ItemMasterId / 10000; for example item 310005 gives
    /// 31, a power core.
    /// </summary>
    private const int AWAKE_ICON = 1;
    private const int KAIJU_ICON = 9;
    private const int POWER_CORE_ICON = 30;
    private const int POWER_CORE_ICON_2 = 31;

    /// <summary>
    /// Equals the number of loadedNum increments in GetMasterData, so the gauge reads 8 / 8 only
    /// once every counted table has been turned into a dictionary.
    /// </summary>
    private const int LoadingMax = 8;

    /// <summary>
    /// Timing of the caution sprite: about 0.5 s to fade in, 2 s fully shown, about 1.5 s to fade
    /// out, driven each frame by CautionUpdateFade.
    /// </summary>
    private const float CautionFadeInSec = 0.5f;
    private const float CautionShowTime = 2f;
    private const float CautionFadeOutSec = 1.5f;

    private const int POWER_CORE_SEARCH_VALUE = 100000;
    private const int AWAKE_SEARCH_VALUE = 10000;
    private const int POWER_CORE = 3;
    private const int AWAKE = 1;

    /// <summary>
    /// Status 1 fades in, 2 holds, 3 fades out, and 0 means idle or finished; DelayCount
    /// accumulates seconds only during the hold.
    /// </summary>
    private class CautionState
    {
        public float DelayCount
        {
            get;
            set;
        }
        public int Status
        {
            get;
            set;
        }
    }

    public GameObject Caution;
    private readonly CautionState fadeStatus = new CautionState();

    public Dialog2 NewsDialog;
    public GameObject NewsListDialog;
    public Dialog2 LoginBonusDialog;
    public Dialog2 LoginBonusResult;
    public LoginBonusInfo info;
    public Animator compAnim;
    public NewsSceneGaugeInfo downloadGaugeInfo;
    public GameObject alertTextObj;
    public UILabel beginnerNumLabel;
    public ConvertibleDialog userCounterDialog;

    private Dictionary<long, RewardGroupMaster> RewardGroupMasterDic;
    private Dictionary<long, LoginBonusMaster> LoginBonusMasterDic;
    private Dictionary<long, LoginBonusScheduleMaster> LoginBonusScheduleMasterDic;
    private Dictionary<long, ItemMaster> ItemMasterDic;
    private Dictionary<long, RewardItemMaster> RewardItemMasterDic;
    private Dictionary<long, PowerCoreMaster> PowerCoreMasterDic;
    private Dictionary<long, AwakeItemMaster> AwakeItemMasterDic;
    private Dictionary<long, KaijuMaster> KaijuMasterDic;
    private Dictionary<int, OgbNewsBonusMaster> ogbNewsBonusMasterDic;
    /// <summary>
    /// Stays null until the tutorial-end request answers, success or failure; ShowBeginnerDialog
    /// polls it for that reason.
    /// </summary>
    private DateTime? userTutorialEnd;

    /// <summary>
    /// Counts finished tables during loading. UpdateLoadedNum then sets it to LoadingMax + 1 to
    /// mark the gauge animation as done.
    /// </summary>
    private int loadedNum;
    /// <summary>
    /// Set to 1 at the end of GetMasterData; ShowLoginBonus waits for it before it reads any
    /// dictionary.
    /// </summary>
    private int dataSetId;

    private bool isFadeStart;
    /// <summary>
    /// Latches true the first time Update sees the fade-out state with no loading shown, so the
    /// delayed check is scheduled at most once.
    /// </summary>
    private bool inCheckDialog;

    /// <summary>
    /// Item ids that the login-bonus API reported as over the holding limit; ItemLimitDialog
    /// consumes them from the front.
    /// </summary>
    private List<long> limitItems;

    /// <summary>
    /// The tutorial-end request is sent here, before Start, so the result may already be in by the
    /// time news is shown.
    /// </summary>
    public void Awake()
    {
        StartCoroutine(CancelAssetBundleLoading());
        LoadUserTutorialEnd();
    }

    // Use this for initialization
    public void Start()
    {
        downloadGaugeInfo.gameObject.SetActive(false);
        alertTextObj.SetActive(false);
        // The timing id is closed in the GetMasterData completion callback, so it measures the
        // whole master load.
        int timeId = ProcessingTimeTest.Start();
        fadeStatus.Status = 0;
        Cache.ResetLoading();
        // These calls only queue the tables by name. GetMasterData later waits on Cache.IsPrepared
        // for the ones this scene reads itself.
        SceneManager.sceneManager.Comon.LoadMaster<EventKeywordMaster>("event_keyword_master");
        SceneManager.sceneManager.Comon.LoadMaster<EventSerialMaster>("event_serial_master");
        SceneManager.sceneManager.Comon.LoadMaster<EventSerialRewardMaster>("event_serial_reward_master");
        SceneManager.sceneManager.Comon.LoadMaster<GachaLimitedOpenMaster>("gacha_limited_open_master");
        SceneManager.sceneManager.Comon.LoadMaster<GachaLimitDayMaster>("gacha_limit_day_master");
        SceneManager.sceneManager.Comon.LoadMaster<GachaLimitMaster>("gacha_limit_master");
        SceneManager.sceneManager.Comon.LoadMaster<KaijuLevelMaster>("kaiju_level_master");

        SceneManager.sceneManager.Comon.LoadMaster<GachaMaster>("gacha_master");
        SceneManager.sceneManager.Comon.LoadMaster<CharacterMaster>("character_master");
        SceneManager.sceneManager.Comon.LoadMaster<DownloadList2Master>("download_list_2_master");
        SceneManager.sceneManager.Comon.LoadMaster<PointMaster>("point_master");
        SceneManager.sceneManager.Comon.LoadMaster<ItemMaster>("item_master");
        SceneManager.sceneManager.Comon.LoadMaster<RewardItemMaster>("reward_item_master");
        SceneManager.sceneManager.Comon.LoadMaster<RewardGroupMaster>("reward_group_master");
        SceneManager.sceneManager.Comon.LoadMaster<LoginBonusMaster>("login_bonus_master");
        SceneManager.sceneManager.Comon.LoadMaster<LoginBonusScheduleMaster>("login_bonus_schedule_master");
        SceneManager.sceneManager.Comon.LoadMaster<PowerCoreMaster>("power_core_master");
        SceneManager.sceneManager.Comon.LoadMaster<PowerCoreCostMaster>("power_core_cost_master");
        SceneManager.sceneManager.Comon.LoadMaster<AwakeItemMaster>("awake_item_master");
        SceneManager.sceneManager.Comon.LoadMaster<KaijuMaster>("kaiju_master");
        SceneManager.sceneManager.Comon.LoadMaster<SkillListMaster>("skill_list_master");
        SceneManager.sceneManager.Comon.LoadMaster<KaijuGwaveMaster>("kaiju_gwave_master");
        SceneManager.sceneManager.Comon.LoadMaster<WaveMaster>("wave_master");
        SceneManager.sceneManager.Comon.LoadMaster<PlayerLevelMaster>("player_level_master");
        SceneManager.sceneManager.Comon.LoadMaster<DestroyObjectMaster>("destroy_object_master");
        SceneManager.sceneManager.Comon.LoadMaster<EnemyMaster>("enemy_master");
        SceneManager.sceneManager.Comon.LoadMaster<OgbNewsBonusMaster>("ogb_news_bonus_master");
        SceneManager.sceneManager.Comon.LoadMaster<SkillStatusMaster>("skill_status_master");



        // The callbacks only log, so these calls serve to fetch the battle-related dictionaries
        // ahead of time.
        SceneManager.sceneManager.CacheMaster.GetKaijuGWaveMasterDictionary((Dictionary<long, KaijuGwaveMaster> res) =>
        {
            Debug.Log("batteleTime:check1");
        });
        SceneManager.sceneManager.CacheMaster.GetTargetElementMasterDictionary((Dictionary<long, TargetElementMaster> res) =>
        {
            Debug.Log("batteleTime:check2");
        });
        SceneManager.sceneManager.CacheMaster.GetSkillStatusMasterDictionary((Dictionary<long, SkillStatusMaster> res) =>
        {
            Debug.Log("batteleTime:check3");
        });
        SceneManager.sceneManager.CacheMaster.GetSkillTargetMasterDictionary((Dictionary<long, SkillTargetMaster> res) =>
        {
            Debug.Log("batteleTime:check4");
        });
        SceneManager.sceneManager.CacheMaster.GetKaijuLevelMasterDictionary((Dictionary<string, KaijuLevelMaster> res) =>
        {
            Debug.Log("batteleTime:check5");
        });
        SceneManager.sceneManager.CacheMaster.GetEffectMasterDictionary((Dictionary<long, EffectMaster> res) =>
        {
            Debug.Log("batteleTime:check6");
        });
        SceneManager.sceneManager.CacheMaster.GetSkillCalcMasterDictionary((Dictionary<long, SkillCalcMaster> res) =>
        {
            Debug.Log("batteleTime:check7");
        });
        // Fading starts at the same time as loading; the end of the fade, not the end of loading,
        // triggers ShowLoginBonus, which then waits for the data.
        CautionFadeInOutStart();
        StartCoroutine(GetMasterData(() =>
        {
            ProcessingTimeTest.End(timeId);
        }));
        // Registers the scene's dialogs so that DialogManager can open and close them by name
        // later.
        DialogManager.AddDialog(NewsDialog);
        DialogManager.AddDialog(LoginBonusDialog);
        DialogManager.AddDialog(LoginBonusResult);
        DialogManager.AddDialog(userCounterDialog);
    }

    /// <summary>
    /// Converts Unix seconds to local time; for example, 0 gives midnight 1 January 1970 UTC. On
    /// error it stores default(DateTime), year 1, which the year &gt; 2010 test in
    /// ShowBeginnerDialog treats as no tutorial date.
    /// </summary>
    private void LoadUserTutorialEnd()
    {
        SceneManager.ComManager.GameApi.GetUserTutorialEndUnixTime(
            (long res) =>
            {
                userTutorialEnd = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(res).ToLocalTime();
                if (!userTutorialEnd.HasValue)
                {
                    userTutorialEnd = default(DateTime);
                }
            },
            (ErrorResult error) =>
            {
                userTutorialEnd = default(DateTime);
            }
        );
    }

    /// <summary>
    /// Watches for up to 60 frames. If loading indicator 50 is active, it is turned off once and
    /// the coroutine ends; otherwise the coroutine ends without effect.
    /// </summary>
    private IEnumerator CancelAssetBundleLoading()
    {
        int frameCnt = 0;
        while (frameCnt < (1 * 60))
        {
            if (SceneManager.sceneController.IsLoading(50))
            {
                Debug.Log("cancel loading 50");
                SceneManager.sceneController.DisableLoading(true);
                yield break;
            }
            yield return null;
            frameCnt++;
        }
    }

    /// <summary>
    /// Resets the sprite to fully transparent and enters the fade-in state; CautionUpdateFade does
    /// nothing until isFadeStart is set.
    /// </summary>
    private void CautionFadeInOutStart()
    {
        Caution.GetComponent<UISprite>().alpha = 0.0f;
        fadeStatus.Status = 1;
        fadeStatus.DelayCount = 0f;
        isFadeStart = true;
    }

    /// <summary>
    /// Called every frame from Update. Alpha moves by deltaTime divided by the phase length, so at
    /// 60 fps fade-in adds about 0.033 per frame and reaches 1 in about 30 frames.
    /// </summary>
    private void CautionUpdateFade()
    {
        if (isFadeStart)
        {
            switch (fadeStatus.Status)
            {
                case 1:
                    Caution.GetComponent<UISprite>().alpha += Time.deltaTime / CautionFadeInSec;
                    if (Caution.GetComponent<UISprite>().alpha > 1.0f)
                    {
                        fadeStatus.Status = 2;
                    }
                    break;

                // DelayCount is set to zero only in CautionFadeInOutStart, so the hold lasts
                // CautionShowTime from the first frame in state 2.
                case 2:
                    fadeStatus.DelayCount += Time.deltaTime;
                    if (fadeStatus.DelayCount >= CautionShowTime)
                    {
                        fadeStatus.Status = 3;
                    }
                    break;

                // When alpha goes below zero, the state returns to 0 so this branch cannot run
                // again, and ShowLoginBonus starts exactly once.
                case 3:
                    Caution.GetComponent<UISprite>().alpha -= Time.deltaTime / CautionFadeOutSec;
                    if (Caution.GetComponent<UISprite>().alpha < 0f)
                    {
                        fadeStatus.Status = 0;
                        StartCoroutine(ShowLoginBonus());
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Animates the gauge on the bottom bar. If loading is already past LoadingMax, it skips
    /// straight to 8 / 8; either way it ends by setting loadedNum above LoadingMax, which releases
    /// the wait in ShowLoginBonus.
    /// </summary>
    private IEnumerator UpdateLoadedNum()
    {
        int startNum = 0;
        downloadGaugeInfo.gameObject.SetActive(true);
        alertTextObj.SetActive(true);
        // Catches up to whatever has loaded so far, one step per 0.1 s, or 0.01 s once loading has
        // finished. It then tracks loadedNum every frame until it reaches 8.
        if (loadedNum < LoadingMax)
        {
            float wait = 0.1f;
            // The condition reads loadedNum again on every pass, so tables that finish during the
            // catch-up extend this loop.
            while (startNum < loadedNum)
            {
                SetDownloadGauge(startNum);
                startNum++;
                if (loadedNum >= LoadingMax)
                {
                    wait = 0.01f;
                }
                yield return new WaitForSeconds(wait);
            }
            while (loadedNum < LoadingMax)
            {
                SetDownloadGauge(loadedNum);
                yield return null;
            }
        }

        downloadGaugeInfo.loadedtext.text = string.Format("{0} / {1}", LoadingMax, LoadingMax);
        // Setting it one past the maximum is the signal ShowLoginBonus waits for; a value of
        // exactly 8 would keep it waiting.
        loadedNum = LoadingMax + 1;
    }

    /// <summary>
    /// Hides the label while it rewrites the text, and scales the meter bar along X to num / 8,
    /// clamped to 0 through 1; for example, num 3 gives 0.375.
    /// </summary>
    private void SetDownloadGauge(int num)
    {
        downloadGaugeInfo.loadedtext.enabled = false;
        downloadGaugeInfo.loadedtext.text = string.Format("{0} / {1}", num, LoadingMax);
        downloadGaugeInfo.Meter.transform.SetLocalScaleX(Mathf.Min(Mathf.Max(0, num / (float)LoadingMax), 1));
    }

    /// <summary>
    /// Loads the tables one after another, waiting for each to be prepared. Each completed table
    /// except reward_group_master increments loadedNum, giving eight steps in all. ToDictionary
    /// throws if a table has duplicate keys.
    /// </summary>
    private IEnumerator GetMasterData(Action onFinish = null)
    {
        loadedNum = 0;
        yield return StartCoroutine(CheckLoadMaster(new string[] { "login_bonus_master" }));
        LoginBonusMasterDic = Cache.GetMaster<LoginBonusMaster>("login_bonus_master").ToDictionary(x => x.LoginBonusMasterId);
        loadedNum++;

        yield return StartCoroutine(CheckLoadMaster(new string[] { "login_bonus_schedule_master" }));
        LoginBonusScheduleMasterDic = Cache.GetMaster<LoginBonusScheduleMaster>("login_bonus_schedule_master").ToDictionary(x => x.LoginBonusScheduleMasterId);
        loadedNum++;

        yield return StartCoroutine(CheckLoadMaster(new string[] { "reward_group_master" }));
        // No increment here; counting this table would make loadedNum pass LoadingMax before
        // kaiju_master is ready.
        RewardGroupMasterDic = Cache.GetMaster<RewardGroupMaster>("reward_group_master").ToDictionary(x => x.RewardGroupMasterId);

        yield return StartCoroutine(CheckLoadMaster(new string[] { "ogb_news_bonus_master" }));
        ogbNewsBonusMasterDic = Cache.GetMaster<OgbNewsBonusMaster>("ogb_news_bonus_master").ToDictionary(x => x.NewsMasterId);
        loadedNum++;

        yield return StartCoroutine(CheckLoadMaster(new string[] { "item_master" }));
        ItemMasterDic = Cache.GetMaster<ItemMaster>("item_master").ToDictionary(x => x.ItemMasterId);
        loadedNum++;

        yield return StartCoroutine(CheckLoadMaster(new string[] { "reward_item_master" }));
        RewardItemMasterDic = Cache.GetMaster<RewardItemMaster>("reward_item_master").ToDictionary(x => x.RewardItemId);
        loadedNum++;

        yield return StartCoroutine(CheckLoadMaster(new string[] { "power_core_master" }));
        // Combined key PowerCoreMasterId × 10 + Level; for example, id 300012 at level 3 gives
        // 3000123. The lookups in CreateIcon and AssingIcon rebuild it as ItemMasterId × 10 +
        // Param1.
        PowerCoreMasterDic = Cache.GetMaster<PowerCoreMaster>("power_core_master").ToDictionary(x => x.PowerCoreMasterId * 10 + x.Level);
        loadedNum++;

        yield return StartCoroutine(CheckLoadMaster(new string[] { "awake_item_master" }));
        AwakeItemMasterDic = Cache.GetMaster<AwakeItemMaster>("awake_item_master").ToDictionary(x => x.AwakeItemMasterId);
        loadedNum++;

        yield return StartCoroutine(CheckLoadMaster(new string[] { "kaiju_master" }));
        KaijuMasterDic = Cache.GetMaster<KaijuMaster>("kaiju_master").ToDictionary(x => x.KaijuMasterId);
        loadedNum++;

        // Both this flag and loadedNum are checked by ShowLoginBonus before it uses the
        // dictionaries.
        dataSetId = 1;
        if (onFinish != null)
        {
            onFinish();
        }
    }

    /// <summary>
    /// Polls once per frame until every listed table is prepared. On a cache error it clears the
    /// error and shows a dialog whose button moves to scene "6"; the loop keeps waiting meanwhile.
    /// </summary>
    private IEnumerator CheckLoadMaster(string[] tables)
    {
        while (!Cache.IsPrepared(tables))
        {
            if (Cache.HasError)
            {
                Cache.ResetError();
                SceneManager.sceneController.DisableLoading(true);
                DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。", () =>
                {
                    SceneManager.sceneController.DisableLoading(true);
                    SceneManager.sceneController.SetNextScene("6");
                });
            }
            yield return null;
        }
    }

    /// <summary>
    /// Drives the caution fade and, once, schedules a 10-second delayed call by name when the
    /// fade-out is running, loading is hidden and no dialog is open.
    /// </summary>
    public void Update()
    {
        CautionUpdateFade();

        if (!inCheckDialog && fadeStatus.Status == 3 && !SceneManager.sceneController.IsLoading())
        {
            inCheckDialog = true;
            if (!DialogManager.CheckAnyDialogShowing())
            {
                Invoke("CheckDialogOpenError", 10f);
            }
        }
    }

    /// <summary>
    /// Runs when the caution fade finishes. It shows loading indicator 630 and the gauge, then
    /// waits until dataSetId is set and UpdateLoadedNum has pushed loadedNum past LoadingMax.
    /// </summary>
    public IEnumerator ShowLoginBonus()
    {
        SceneManager.sceneController.EnableLoading(630, 0, true);
        StartCoroutine(UpdateLoadedNum());

        while ((dataSetId < 1 || loadedNum <= LoadingMax))
        {
            yield return null;
        }
        downloadGaugeInfo.gameObject.SetActive(false);
        alertTextObj.SetActive(false);

        // Records the server time of this bonus check, converted to local time, for
        // CurrentTimeChecker.
        CurrentTimeChecker.lastLoginBonusTime = SceneManager.ComManager.UserData.User.CurrentServerTime.ToLocalTime();

        // If today's bonus was already received, the scene skips the stamp card and goes to the
        // beginner and news flow.
        if (SceneManager.ComManager.User.TodayReceived == true)
        {
            ShowNews();
        }
        else
        {
            // Sets the sound name first, because PlaySE is invoked by name half a second later on
            // the sound manager.
            SoundManager.Instance.NextSEName = "10007";
            SoundManager.Instance.Invoke("PlaySE", 0.5f);
            AssingLoginBonus();
        }
    }

    /// <summary>
    /// Builds the login-bonus card for the schedule open now. It shows stamps up to today, chooses
    /// today's reward group, or the schedule's completion group once all days are used, places one
    /// icon per day, prepares the result dialog and then opens the card.
    /// </summary>
    private void AssingLoginBonus()
    {
        // 現在開催中のスケジュールを取得
        DateTime now = SceneManager.ComManager.UserData.User.CurrentServerTime.ToLocalTime();
        // FirstOrDefault on the dictionary pairs returns a default pair whose Value is null when
        // no schedule contains the current time.
        var openScheduleMaster = LoginBonusScheduleMasterDic.Where(x => now.IsBetween(x.Value.StartTime.Value.ToLocalTime(), x.Value.EndTime.Value.ToLocalTime())).FirstOrDefault().Value;
        if (openScheduleMaster == null)
        {
            DialogManager.ShowCommonDialogOneButton("エラー", "データの取得に失敗しました。\nトップページに戻ります。", () =>
            {
                SceneManager.sceneController.SetNextScene("6");
            });
            return;
        }
        // 開催スケジュールに紐づく報酬用マスターを取得
        List<LoginBonusMaster> categoryList = LoginBonusMasterDic.Where(item => item.Value.LoginBonusScheduleMasterId == openScheduleMaster.LoginBonusScheduleMasterId).Select(x => x.Value).OrderBy(x => x.Days).ToList();
        // ユーザーの現在のログイン回数
        User user = SceneManager.ComManager.User;
        // On the schedule's first calendar day the count is forced to 0, whatever the stored count
        // is.
        int loginCount = user.UserStatus.LoginBonusCount;
        if (now.Date == openScheduleMaster.StartTime.Value.ToLocalTime().Date)
        {
            loginCount = 0;
        }
        // 報酬用マスターIdを決める
        long rewardGroupId = 0;
        // スタンプ描画
        info.Period.text = "期間 " + openScheduleMaster.StartTime.Value.ToLocalTime().ToString("MM月dd日") + "～" +
                                     openScheduleMaster.EndTime.Value.ToLocalTime().ToString("MM月dd日");
        // Shows stamps 0 through loginCount, with their animators off; for example, loginCount 2
        // shows three stamps and hides the rest.
        var stamps = info.Stamps;
        int count = 0;
        foreach (StampInfo stamp in stamps)
        {
            if (count <= loginCount)
            {
                stamp.StampAnimator.enabled = false;
                stamp.gameObject.SetActive(true);
            }
            else
            {
                stamp.gameObject.SetActive(false);
            }
            count++;
        }
        // A count of at least the number of schedule days means every day is used, so the
        // schedule's own reward group and completion text are used.
        if (loginCount >= categoryList.Count)
        {
            // 全達成
            rewardGroupId = openScheduleMaster.RewardGroupMasterId;
            compAnim.enabled = true;
            info.Complete.gameObject.SetActive(true);
            info.OverDaysText.text = openScheduleMaster.OverDaysComment;
        }
        else
        {
            // Days values act as zero-based indexes that must match loginCount. For example, days
            // 0 to 6 with loginCount 2 pick the Days = 2 row; a missing day throws
            // KeyNotFoundException.
            Dictionary<int, LoginBonusMaster> dic = categoryList.ToDictionary(x => x.Days);
            LoginBonusMaster loginBinusMaster = dic[loginCount];
            rewardGroupId = loginBinusMaster.RewardGroupMasterId;
            compAnim.enabled = false;
            info.Complete.gameObject.SetActive(false);
            // Only today's stamp, at index loginCount, animates.
            stamps[loginCount].StampAnimator.enabled = true;
            info.OverDaysText.text = loginBinusMaster.DayComment;
        }

        // This group is the one passed to the result dialog below; the indexer requires
        // rewardGroupId to be a key of the dictionary.
        RewardGroupMaster rewardGroup = RewardGroupMasterDic[rewardGroupId];
        if (rewardGroup == null)
        {
            DialogManager.ShowCommonDialogOneButton("エラー", "データの取得に失敗しました。\nトップページに戻ります。", () =>
            {
                SceneManager.sceneController.SetNextScene("6");
            });
        }

        // 各報酬IDに従ってマスター値を取得
        List<RewardGroupMaster> rewardGroupList = categoryList.Where(item => RewardGroupMasterDic.ContainsKey(item.RewardGroupMasterId)).Select(item => RewardGroupMasterDic[item.RewardGroupMasterId]).ToList();
        // The list keeps only days whose group exists, in ascending Days order, so slot n below
        // shows day n's group.
        CreateIcon(rewardGroupList.ToArray());
        var items = info.Items;
        count = 0;
        // Pairs the nth item slot with the nth group; rewardGroupList must have at least as many
        // entries as info.Items. Each slot shows the first reward item found for its group.
        foreach (UISprite item in items)
        {
            GameObject obj = AssingIcon(info.ItemList, item, RewardItemMasterDic.Where(x => x.Value.RewardGroupMasterId == rewardGroupList[count].RewardGroupMasterId).FirstOrDefault().Value);
            count++;
            if (obj != null)
            {
                // Icon prefabs are sized to the slot width minus 10 and placed at the slot's local
                // position. Null means the slot sprite itself shows the image.
                SetIconScale(obj.GetComponent<Icon>(), item.localSize.x - 10);
                obj.GetComponent<Icon>().SetPos(item.transform.localPosition);
                obj.name = item.name;
            }
        }
        // The result dialog receives today's group and the masters now, ahead of the later claim
        // in OnClickLoginBonusOk.
        RewardDialog rewardDialog = LoginBonusResult.GetComponent<RewardDialog>();
        rewardDialog.Assing(rewardGroup, RewardItemMasterDic.Values.ToList(), ItemMasterDic, PowerCoreMasterDic, AwakeItemMasterDic, KaijuMasterDic);

        // dialog表示
        SceneManager.sceneController.DisableLoading(630);
        // Waits until every loading indicator is gone, not only 630, so the card never opens under
        // a loading overlay.
        StartCoroutine(ShowLoginBonusDialog());
    }

    private IEnumerator ShowLoginBonusDialog()
    {
        while (SceneManager.sceneController.IsLoading())
        {
            yield return null;
        }
        DialogManager.ShowDialogAtName(LoginBonusDialog.name);
    }

    /// <summary>
    /// For each group it takes the reward item with the smallest key (Min throws if the group has
    /// none) and sorts matching masters into three local lists by category.
    /// </summary>
    private void CreateIcon(IEnumerable<RewardGroupMaster> rewards)
    {
        List<KaijuMaster> kaijuList = new List<KaijuMaster>();
        List<AwakeItemMaster> awakeList = new List<AwakeItemMaster>();
        List<PowerCoreMaster> powerList = new List<PowerCoreMaster>();

        foreach (RewardGroupMaster reward in rewards)
        {
            long id = RewardItemMasterDic.Where(x => x.Value.RewardGroupMasterId == reward.RewardGroupMasterId).Min(x => x.Key);
            if (id <= 0)
            {
                continue;
            }
            RewardItemMaster itemMaster = RewardItemMasterDic[id];
            // The same category rule as AssingIcon: 1 awake item keyed by item id, 9 kaiju keyed
            // by Param2, 30 or 31 power core keyed by the combined id × 10 + Param1.
            long type = itemMaster.ItemMasterId / 10000; ;
            switch (type)
            {
                case AWAKE_ICON:
                    if (AwakeItemMasterDic.ContainsKey(itemMaster.ItemMasterId))
                    {
                        awakeList.Add(AwakeItemMasterDic[itemMaster.ItemMasterId]);
                    }
                    break;
                case KAIJU_ICON:
                    if (KaijuMasterDic.ContainsKey(itemMaster.Param2))
                    {
                        kaijuList.Add(KaijuMasterDic[itemMaster.Param2]);
                    }
                    break;
                case POWER_CORE_ICON_2:
                case POWER_CORE_ICON:
                    long powerKey = itemMaster.ItemMasterId * 10 + itemMaster.Param1;
                    if (PowerCoreMasterDic.ContainsKey(powerKey))
                    {
                        powerList.Add(PowerCoreMasterDic[powerKey]);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Creates an icon for awake, kaiju or power-core rewards under parent and returns it. Other
    /// categories reuse the slot sprite with the item's ImageName and return null.
    /// </summary>
    public GameObject AssingIcon(GameObject parent, UISprite sprite, RewardItemMaster itemMaster)
    {
        long itemId = itemMaster.ItemMasterId;
        int type = (int)(itemId / 10000);
        long param1 = itemMaster.Param1;
        long param2 = itemMaster.Param2;
        // The slot sprite is hidden up front. It is replaced by the new icon only if the factory
        // callback runs; if the master is missing, the hidden sprite is what gets returned.
        GameObject iconObj = sprite.gameObject;
        iconObj.SetActive(false);
        switch (type)
        {
            case 1:
                if (AwakeItemMasterDic.ContainsKey(itemId))
                {
                    AwakeItemMaster master = AwakeItemMasterDic[itemId];
                    SceneManager.sceneManager.IconFactory.CreateAwakeIcon(master, parent, 5000,
                        (AwakeIcon2 icon) =>
                        {
                            iconObj = icon.gameObject;
                        }
                    );
                }
                break;

            case 9:
                if (KaijuMasterDic.ContainsKey(param2))
                {
                    KaijuMaster master = KaijuMasterDic[param2];
                    SceneManager.sceneManager.IconFactory.CreateKaijuIcon(master, parent, 5000, IconFactory.KAIJU_ICON_SIZE.MIDDLE,
                        (KaijuIcon2 icon) =>
                        {
                            icon.SetLevel((int)param1);
                            iconObj = icon.gameObject;
                        }
                    );
                }
                break;
            case POWER_CORE_ICON_2:
            case POWER_CORE_ICON:
                // For example, item 300012 with Param1 3 looks up key 3000123, matching how
                // PowerCoreMasterDic was keyed in GetMasterData.
                long m_key = itemId * 10 + param1;
                if (PowerCoreMasterDic.ContainsKey(m_key))
                {
                    PowerCoreMaster master = PowerCoreMasterDic[m_key];
                    SceneManager.sceneManager.IconFactory.CreatePowerCoreIcon(master, parent, 5000, IconFactory.POWER_CORE_ICON_TYPE.NORMAL,
                        (PowerCoreIcon2 icon) =>
                        {
                            iconObj = icon.gameObject;
                        }
                    );
                }
                break;
            default:
                sprite.spriteName = itemMaster.ImageName;
                iconObj.SetActive(true);
                return null;
        }

        // Moves the object and its direct children to layer 12; deeper descendants keep their
        // layer.
        foreach (Transform t in iconObj.transform)
        {
            t.gameObject.layer = 12;
        }

        iconObj.gameObject.layer = 12;

        return iconObj;
    }

    /// <summary>
    /// Divides the target size by the prefab's base width, chosen from the name after "(Clone)" is
    /// removed. For example, a 110-wide slot gives 100 / 64 = 1.5625 for a power-core icon; unknown
    /// names keep scale 1.
    /// </summary>
    private void SetIconScale(Icon obj, float iconSize)
    {
        float scale = 1;
        string name = obj.name.Replace("(Clone)", string.Empty);

        if (name.StartsWith("KaijuIcon2"))
        {
            if (name.Contains("_L_"))
            {
                scale = iconSize / 188;
            }
            else if (name.Contains("_M_"))
            {
                scale = iconSize / 110;
            }
            else if (name.Contains("_S_"))
            {
                scale = iconSize / 80;
            }
        }
        else if (name.StartsWith("PowerCoreIcon2"))
        {
            scale = iconSize / 64;
        }
        else if (name.StartsWith("AwakeIcon2"))
        {
            scale = iconSize / 128;
        }

        obj.SetScale(new Vector2(scale, scale));
    }

    /// <summary>
    /// Entry point for the news flow after the login bonus, whether it was already taken or just
    /// claimed and closed.
    /// </summary>
    public void ShowNews()
    {
        StartCoroutine(ShowBeginnerDialog());
    }

    /// <summary>
    /// Shows the beginner campaign dialog for the first five days after the tutorial ends, in place
    /// of news; otherwise it falls through to ShowNewsOnly.
    /// </summary>
    private IEnumerator ShowBeginnerDialog()
    {
        bool isBeginner = false;
        var nowTime = DateTime.Now.AddHours(-9);
        if (SceneManager.ComManager != null && SceneManager.ComManager.User != null)
        {
            User user = SceneManager.ComManager.User;
            // Waits for LoadUserTutorialEnd; both its success and error paths assign a value, so
            // the wait ends once the request answers.
            while (!userTutorialEnd.HasValue)
            {
                yield return null;
            }
            // Rejects default(DateTime) and the 1970 value that an answer of 0 produces.
            if (userTutorialEnd.Value.Year > 2010)
            {
                nowTime = user.CurrentServerTime.ToLocalTime();
                // Counts whole days. For example, ended 2 days 5 hours ago gives 2, which is under
                // 5 and shows "終了まであと3日".
                int days = (nowTime - userTutorialEnd.Value).Days;
                int endDays = 5;
                if (days < endDays)
                {
                    SceneManager.sceneController.AllDisableLoading();
                    beginnerNumLabel.text = string.Format("終了まであと{0}日", endDays - days);
                    DialogManager.ShowDialogAtName("BeginnerCPDialog");
                    isBeginner = true;
                }
            }
        }
        if (!isBeginner)
        {
            ShowNewsOnly();
        }
    }

    /// <summary>
    /// Fetches the notice counters first, then runs viewNews. viewNews loads news created on or
    /// after the user's own creation time and goes to scene "2" if all of them are read; an empty
    /// list counts as all read.
    /// </summary>
    public void ShowNewsOnly()
    {
        Action viewNews = () =>
        {
            UnityEngine.Debug.Log("***************************************************************  1");

            var newsList = NewsListDialog.GetComponent<NewsList>();
            newsList.IsFriendScene = false;
            SceneManager.sceneController.EnableLoading();
            newsList.LoadNewsList((NewsMasterResult res) =>
            {
                UnityEngine.Debug.Log("***************************************************************  2");

                Ixvorio.OnlineGameBase.Client.ClientModels.NewsMaster[] masterList = res.NewsMasterList;
                User user = SceneManager.ComManager.User;
                if (user != null)
                {
                    masterList = masterList.Where(x => x.Created >= user.Created).ToArray();
                }
                if (masterList.All(x => x.Read))
                {
                    SceneManager.sceneController.SetNextScene("2");
                }
                else
                {
                    NewsListDialog.SetActive(true);
                    NewsListDialog.transform.localScale = GameConst.VEC3_ZERO;
                    // The dialog starts at scale zero and grows to full size over 0.2 s.
                    TweenScale.Begin(NewsListDialog, 0.2f, GameConst.VEC3_ONE);
                    newsList.SetNewsList(masterList);
                }
            });
        };
        SetupUserCount(viewNews);
    }

    /// <summary>
    /// Builds one line for each counter above zero and trims the last newline. If nothing is new,
    /// viewNews runs at once; otherwise it runs when the notice dialog is clicked. An API error
    /// also falls through to viewNews.
    /// </summary>
    private void SetupUserCount(Action viewNews)
    {
        SceneManager.sceneManager.GameApi.GetUserCounter(
            (Ixvorio.GProject.Client.Models.UserCounter userCounter) =>
            {
                string helpText = userCounter.HelpCount <= 0 ? string.Empty : string.Format("フレンドを助けた回数　{0}件\n", userCounter.HelpCount);
                string commentText = userCounter.CommentCount <= 0 ? string.Empty : string.Format("新着コメント　{0}件\n", userCounter.CommentCount);
                string requestText = userCounter.RequestCount <= 0 ? string.Empty : string.Format("新着フレンドリクエスト　{0}件\n", userCounter.RequestCount);
                string helloText = userCounter.HelloCount <= 0 ? string.Empty : string.Format("挨拶された回数　{0}件\n", userCounter.HelloCount);
                string pvpWinText = userCounter.PvpWinCount <= 0 ? string.Empty : string.Format("新着PvP防衛勝利数　{0}件\n", userCounter.PvpWinCount);
                string pvpLoseText = userCounter.PvpLoseCount <= 0 ? string.Empty : string.Format("新着PvP防衛敗北数　{0}件\n", userCounter.PvpLoseCount);
                string noticeText = helpText + commentText + requestText + helloText + pvpWinText + pvpLoseText;
                noticeText = noticeText.TrimEnd('\n');
                if (noticeText == string.Empty)
                {
                    viewNews();
                }
                else
                {
                    SceneManager.sceneController.AllDisableLoading();
                    userCounterDialog.SetText("新着通知", noticeText);
                    userCounterDialog.SetOnClick(viewNews);
                    userCounterDialog.Resize();
                    DialogManager.ShowDialogAtName(userCounterDialog.DialogName);
                }
            }
            , (ErrorResult e) =>
            {
                Debug.LogError(string.Format("GetUserCounter失敗=========={0}", e.ErrorMessage));
                viewNews();
            }
        );
    }

    /// <summary>
    /// Claims the bonus on the server, replaces the cached user with the returned one, keeps the
    /// over-limit ids and shows the prepared result dialog. Any error sends the player to scene
    /// "6".
    /// </summary>
    public void OnClickLoginBonusOk()
    {
        DialogManager.CloseDialogAtName(LoginBonusDialog.name);
        SceneManager.sceneController.EnableLoading();
        SceneManager.ComManager.GameApi.GetLoginBonus((GetLoginBonusResult res) =>
        {
            SceneManager.sceneController.DisableLoading(true);
            SceneManager.ComManager.UserData.User = res.user;
            limitItems = res.overLimitItemIds;
            // ログインボーナスを付与
            RewardDialog rewardDialog = LoginBonusResult.GetComponent<RewardDialog>();
            rewardDialog.ShowRewardDialog();
        }, (ErrorResult e) =>
        {
            SceneManager.sceneController.DisableLoading(true);
            DialogManager.ShowCommonDialogOneButton("エラー", "データの取得に失敗しました。\nトップページに戻ります。", () =>
            {
                SceneManager.sceneController.SetNextScene("6");
            });
        });
    }

    /// <summary>
    /// Before news is shown, each over-limit item is reported in turn.
    /// </summary>
    public void OnClickLoginBonusResultOk()
    {
        ItemLimitDialog(() => { ShowNews(); });
    }

    /// <summary>
    /// Shows one dialog for the first over-limit id, removes that id, and passes a callback that
    /// calls this method again. The chain therefore ends with onFinish once the list is empty or
    /// null.
    /// </summary>
    private void ItemLimitDialog(Action onFinish)
    {
        if (limitItems != null && limitItems.Count > 0)
        {
            long itemId = limitItems.First();
            // Chooses the hint text. Ids from 300000 to 399999 give the set-or-sell text, 10000 to
            // 19999 give the awaken text, and others give the use text. ItemMasterDic must contain
            // the id.
            long type1 = itemId / 100000;
            long type2 = itemId / 10000;
            ItemMaster item = ItemMasterDic[itemId];
            string use = string.Empty;
            if (type1 == 3)
            {
                use = "セットや売却など";
            }
            else if (type2 == 1)
            {
                use = "覚醒";
            }
            else
            {
                use = "使用するなど";
            }
            string mess = string.Format("【{0}】は所持上限に達しているためプレゼントBOXに送られました。受け取るには{1}で所持数を減らし、期限内にプレゼントBOXよりお受け取りください。", ItemMasterDic[itemId].Name, use);
            Action onStartOnFinish = () => { ItemLimitDialog(onFinish); };
            DialogManager.ShowCommonDialogOneButton("所持上限オーバー", mess, null, onStartOnFinish, false);
            // Removed right after the dialog call, so a callback run after this returns will see
            // the next id.
            limitItems.RemoveAt(0);
        }
        else
        {
            onFinish();
        }
    }

    /// <summary>
    /// Shrinks the news list over 0.2 s and moves to scene "2" only when that tween finishes.
    /// </summary>
    public void OnClickClose()
    {
        var tween = TweenScale.Begin(NewsListDialog, 0.2f, GameConst.VEC3_ZERO);
        tween.SetOnFinished(new EventDelegate(() =>
        {
            SceneManager.sceneController.SetNextScene("2");
        }));
    }

    /// <summary>
    /// Closes the single-news dialog and resets the list component.
    /// </summary>
    public void OnClickCancel()
    {
        DialogManager.CloseDialogAtName(NewsDialog.name);
        NewsList newsList = NewsListDialog.GetComponent<NewsList>();
        newsList.ResetNewsList();
    }
}
