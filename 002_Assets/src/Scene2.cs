/*
 * Runs the map scene. Start finds CommunicationDataController, or shows an error dialog that leads
 * to scene "6" if the object is missing. It then resets the map and starts coroutines that hide
 * the loader once data arrives, load masters, fill the limited-area mini banner and toggle the
 * shop sale badge. Update waits for loading to end, then, once per Reset, enables dragging, plays
 * the start tweens and opens the current mission's block 0.6 s later. Reset re-arms that sequence
 * by clearing resetBlock. The tutorial end time is fetched asynchronously and exposed through
 * UserTutorialEnd.
 */
using UnityEngine;
using System.Collections.Generic;
using Ixvorio.GProject.Client.Models;
using System.Linq;
using System;


public class Scene2 : Scene
{
    // ドラッグ有効範囲の設定
    public GameObject DragScrollObj;
    public Map mapScript;
    public MissionData misData;
    
    // section2 ､デザインデータを出す関連
    public GameObject[] startAnimationObj;
    public GameObject[] startDrawObj;

    public BannerController bannerCtrl;

    public NaviComment naviComment;

    public UISprite EventBannerSprite;

    public UILabel EventTimeLabel;

    public GameObject shopSaleObj;

    // CommunicationDataController参照
    private CommunicationDataController comDataCtrl;

    // ドラッグ操作で画面移動が可能
    private bool isScroll = false;
    // リセットブロックではない(フィールドのみ。戦闘,ガチャ,ショップでの遷移後に「再度マップに戻った際」に呼ばれる処理)
    private bool resetBlock = false;

    /// <summary>
    /// Built lazily by FindAnimation and then reused by each later Reset.
    /// </summary>
    private List<UITweener> startAnimation = null;

    // フレンド対戦ユーザー情報
    private DateTime? userTutorialEnd;

    // ビギナー演出で使用する怪獣情報(開放ログボの順)
    private readonly List<long> kaijuIdss = new List<long>
        {
            1250136,
            10050121,
            12110125,
            16010114,
            23010216,
            24010134,
            26010145,
            27010112,
            8010116, 5010114, 3010146, 2050155, 2040134, 1290246,
            1250135
        };
    // ビギナー演出で使用するキャラ情報(開放ログボの順)
    private readonly List<long> charaIdss = new List<long>
        {
            125,
            1001,
            1215,
            1604,
            2306,
            2404,
            2605,
            2702,
            801, 501, 301, 205, 204, 129,
            125
        };

    private readonly List<long> coreIds = new List<long>
        {
            301111,
            302115,
            303113,
            304133,
            305114,
            306115,
            307112
        };
    /// <summary>
    /// IDs used only by IconTest to build awake item icons.
    /// </summary>
    private readonly List<long> awakeids = new List<long>
        {
            10201,
            10102,
            10403,
            10503,
            10602,
            10303,
            10301,
        };

    /// <summary>
    /// Parent grid that receives the icons created by IconTest.
    /// </summary>
    public GameObject DebugGrid;

    public override void Awake()
    {
        // Background music is started only when a SoundManager instance exists.
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlayBGM("bgm_0011", () => { });
        }
    }

    public override void Start()
    {
        SceneManager.sceneController.EnableLoading();

        GameObject c = GameObject.Find("CommunicationDataController");
        // Without the controller the dialog's button sends the player to scene "6", and the return
        // skips the rest of Start.
        if (c == null)
        {
            SceneManager.sceneController.DisableLoading();
            DialogManager.ShowCommonDialogOneButton("error", "ComDataCtrlNone",
            delegate
            {
                SceneManager.sceneController.DisableLoading();
                SceneManager.sceneController.SetNextScene("6");
                return;
            }, null, true, "OK");
            return;
        }
        comDataCtrl = c.GetComponent<CommunicationDataController>();

        // CommunicationDataControllerからデータを取得
        if (comDataCtrl != null)
        {
            // ミッションのリセット
            comDataCtrl.ResetMissionData();
        }
        else
        {
            // Shows the same dialog with a different message when the object exists but has no
            // controller component.
            SceneManager.sceneController.DisableLoading();
            DialogManager.ShowCommonDialogOneButton("error", "ComDataScrNone",
            delegate
            {
                SceneManager.sceneController.DisableLoading();
                SceneManager.sceneController.SetNextScene("6");
                return;
            }, null, true, "OK");
        }

        // コルーチン、ロード完了まで待機
        StartCoroutine(StopLoading());

        // 各情報を初期化
        Reset();

        // Starts the master download alongside the other coroutines. Start does not wait for it.
        StartCoroutine(Cache.LoadDownloadMastersMaster(SceneManager.sceneManager.Comon.updateMessage, SceneManager.sceneManager.Comon.errorMessage));

        StartCoroutine(SetEventAreaMiniBanner());
        StartCoroutine(CheckShopSale());
        LoadUserTutorialEnd();
    }

    private void LoadUserTutorialEnd()
    {
        // Until one of the two callbacks runs, userTutorialEnd stays null. Success converts Unix
        // seconds to local time, and failure stores default(DateTime).
        SceneManager.ComManager.GameApi.GetUserTutorialEndUnixTime(
            (long res) =>
            {
                userTutorialEnd = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(res).ToLocalTime();
                //取ってきた値がnullならAddSecondも通らず「DateTime?型のnull」が代入される。
                //?が付かない値なので「defaultのDateTime値」にnullだった場合は置き換える。
                if (userTutorialEnd == null) userTutorialEnd = default(DateTime);
            },
            (Ixvorio.GProject.Client.Messages.ErrorResult error) =>
            {
                userTutorialEnd = default(DateTime);
            }
        );
    }

    private System.Collections.IEnumerator CheckShopSale(System.Action onFinish = null)
    {
        SceneManager.sceneManager.Comon.LoadMaster<ShopBonusMaster>("shop_bonus_master");
        SceneManager.sceneManager.Comon.LoadMaster<ShopDisplayMaster>("shop_display_master");

        // Polls once per frame until both shop masters are cached. ResetError clears the flag, so
        // each error raises one dialog rather than one per frame.
        while (!Cache.IsPrepared("shop_bonus_master", "shop_display_master"))
        {
            if(Cache.HasError)
            {
                Cache.ResetError();
                SceneManager.sceneController.AllDisableLoading();
                DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。",
                    delegate
                    {
                        SceneManager.sceneController.AllDisableLoading();
                        SceneManager.sceneController.SetNextScene("6");
                    }, null, true, "はい");
                
            }
            yield return null;
        }

        ShopBonusMaster[] shopBonusList = Cache.GetMaster<ShopBonusMaster>("shop_bonus_master");
        ShopDisplayMaster[] shopDisplayList = Cache.GetMaster<ShopDisplayMaster>("shop_display_master");

        // Used only when no user or server time is available; otherwise the server's current time
        // replaces it.
        DateTime nowTime = DateTime.Now.AddHours(-9);
        if (SceneManager.ComManager != null && SceneManager.ComManager.User != null)
        {
            nowTime = SceneManager.ComManager.User.CurrentServerTime.ToLocalTime();
        }

        // Both bounds are inclusive. Any active bonus shows the badge; without one, an active
        // display entry with TabType 3 shows it; otherwise the badge is hidden.
        var sbList = shopBonusList.Where(x => x.StartTime <= nowTime && x.EndTime >= nowTime);

        if(sbList.Any()){

            shopSaleObj.SetActive(true);

        }else{

            var sdList = shopDisplayList.Where(x => x.StartTime <= nowTime && x.EndTime >= nowTime && x.TabType == 3);

            if(sdList.Any()){

                shopSaleObj.SetActive(true);
                
            }else{

                shopSaleObj.SetActive(false);

            }
        }
    }

    // 日限定,時間限定ミッションエリアをミニバナーに表示する。（限定エリアが複数の場合、同日でも終了時間が違うなら、時間が遅く終る方を表示する。）
    private System.Collections.IEnumerator SetEventAreaMiniBanner()
    {
        var EventAreaList = SceneManager.ComManager.AllMissionList;
        
        // データ取得待ち
        while (EventAreaList == null)
        {
            // Re-reads the list every frame until it is non-null.
            EventAreaList = SceneManager.ComManager.AllMissionList;
            yield return null;
        }
            
        // 開催中の期間限定エリアがない場合は早期リターン
        var result = EventAreaList.AreaEventMaster.FirstOrDefault();
        // With no area events the banner keeps whatever it already showed.
        if (result == null) yield break;

        // 「表示すべき」期間限定エリアを求める処理。現状は同種のエリアが複数同時に開催されることはない設計であるため下記処理が必要ないが、将来的なシステムとして実装。
        foreach (var areaEventMaster in EventAreaList.AreaEventMaster)
        {
            // Keeps the highest Type and, within that Type, the highest id. For example, (Type 1,
            // id 5), (Type 2, id 3), (Type 2, id 7) ends on (2, 7), and a later (Type 1, id 9) is
            // ignored.
            if (areaEventMaster.Type == result.Type)
            {
                result = (areaEventMaster.AreaEventMasterId > result.AreaEventMasterId) ? areaEventMaster : result;
                continue;
            }
            if (areaEventMaster.Type > result.Type)
            {
                result = areaEventMaster;
                continue;
            }
        }
         
        // バナーに表示画像をセットする
        EventBannerSprite.spriteName = result.ImageName ?? "banner_mission_ltd01";
        // The button's normal sprite is set to the same name, so the banner shows that sprite when
        // the button returns to its normal state.
        EventBannerSprite.transform.parent.GetComponent<UIButton>().normalSprite = EventBannerSprite.spriteName;
        // バナーに終了までの残り時間をセットする処理。
        EventTimeLabel.text = CheckEventTime(result);
    
    }

    private string CheckEventTime(AreaEventMaster eventMaster)
    {
        String returnValue = String.Empty;
        switch (CheckScheduleType(eventMaster))
        {
            case AreaDisp.SCHEDULE_TYPE.ALLWEEKDAY_ALLTIME:
                // Subtracting 1 ms turns an exact hour boundary into the minute before it. EndDate
                // 5/10 00:00 with EndHour 0 shows "5/9  23時59分 まで".
                DateTime result = eventMaster.EndDate.ToLocalTime().AddHours(eventMaster.EndHour).AddMilliseconds(-1);
                return result.ToString("M/d  H時m分 まで");

            case AreaDisp.SCHEDULE_TYPE.ALLWEEKDAY_LIMITTIME:
            case AreaDisp.SCHEDULE_TYPE.SPECIFICWEEKDAY_LIMITTIME:
                // Remaining time until today's EndHour; only the Hours component is printed. At
                // 14:20 with EndHour 18, this gives 3 hours 40 minutes.
                var t1 = DateTime.Today.AddHours(eventMaster.EndHour) - DateTime.Now;
                return string.Format("あと{0}時間{1}分", t1.Hours, t1.Minutes);
            
            case AreaDisp.SCHEDULE_TYPE.SPECIFICWEEKDAY_ALLTIME:
                // Counts to EndHour on the following day and casts TotalHours, so more than 24
                // hours still prints. At 22:30 with EndHour 4, this gives 5 hours 30 minutes.
                var t2 = DateTime.Today.AddDays(1).AddHours(eventMaster.EndHour) - DateTime.Now;
                return string.Format("あと{0}時間{1}分", (int)t2.TotalHours, t2.Minutes);
        }
        
        // Returned only for a schedule type that none of the cases handle.
        return returnValue;
    }

    private AreaDisp.SCHEDULE_TYPE CheckScheduleType(AreaEventMaster eventMaster)
    {
        // A Weekday of -1 selects the all-weekday types, and IsOneDay then separates the 24-hour
        // variant from the time-limited one.
        if(eventMaster.Weekday == -1){
            //全曜日で24時間
                if(IsOneDay(eventMaster)){
                        return AreaDisp.SCHEDULE_TYPE.ALLWEEKDAY_ALLTIME;

                //全曜日で時間指定
                    }else{
                        return AreaDisp.SCHEDULE_TYPE.ALLWEEKDAY_LIMITTIME;
                }

            //固有曜日で24時間
            }else if(IsOneDay(eventMaster)){
                return AreaDisp.SCHEDULE_TYPE.SPECIFICWEEKDAY_ALLTIME;
            }

        //固有曜日で時間指定
        return AreaDisp.SCHEDULE_TYPE.SPECIFICWEEKDAY_LIMITTIME;                   
    }

    private bool IsOneDay(AreaEventMaster eventMaster)
    {
        // Equal start and end hours, such as 5 and 5, count as a full 24-hour window.
        if(eventMaster.StartHour == eventMaster.EndHour)
        {
            return true;
        }
        return false;
    }

    private void disable_test()
    {
        SceneManager.sceneController.DisableLoading(203);
    }

    // 一定時間でフィールドが表示を開始する(ドラッグ&演出用)
    private System.Collections.IEnumerator StopLoading()
    {
        // Waits until the controller reports a data set id of at least 1 before hiding the loader.
        // Update's start sequence is gated on that same loading state.
        while (comDataCtrl.DataSetId < 1)
        {
            yield return null;
        }

        SceneManager.sceneController.DisableLoading(9011);
    }

    // ドラッグによる画面移動とマップ上のフィールド描画開始
    public override void Update()
    {
        // リセットブロック(フィールド)からきたらマップの移動,ブロックの描画
        if (!resetBlock)
        {
            // Setting resetBlock below makes this block run once per Reset, on the first frame
            // after loading ends.
            if (!SceneManager.sceneController.IsLoading())
            {
                // ドラッグ可能時に演出用テキスト等を削除していく
                if (!isScroll)
                {
                    DragScrollObj.SetActive(true);
                    isScroll = true;
                }

                StartAnimation();

                // The block opens 0.6 s after the start tweens begin. Invoke finds the method by
                // its string name.
                Invoke("OpenBlock", 0.6F);

                // 処理終了を記録
                resetBlock = true;
            }
        }

        // 王冠アイコン,怪獣の大使アイコンを更新
        gameObject.GetComponentInChildren<NotificationLoader>().SetIcon();
    }

    private void OpenBlock()
    {
        mapScript.OpenBlock(misData.CurrentMission[1]);
    }

    public override void Reset()
    {
        // ドラッグ可能範囲を描画
        DragScrollObj.SetActive(false);
        isScroll = false;

        resetBlock = false;

        // ブロックの描画状態をfalseにリセット
        mapScript.CloseBlock();
        // The tweens are disabled so they stay still until StartAnimation enables them.
        FindAnimation();
        foreach (var t in startAnimation)
        {
            t.enabled = false;
        }

        foreach (var t in startDrawObj)
        {
            t.SetActive(false);
        }

        // バナーは再度ランダムに表示
        bannerCtrl.IsDrawBanner = false;
        //とりあえずすぐ透過させる
        bannerCtrl.ResetbannerData(1, null);
    }

    public void OnClickedEventMission()
    {
        var pointMasterList = misData.MissionList.PointMasterList;
        if (pointMasterList != null)
        {
            // The limited area counts as unlocked when any point id is above 10117; otherwise, or
            // when the list is null, the unlock dialog is shown.
            if(pointMasterList.Any(x => x.PointMasterId > 10117))
            {
                misData.SetCurrentMission(1, 100);
                SceneManager.sceneController.SetScene("2-3");
            }
            else
            {
                DialogManager.ShowCommonDialogOneButton("限定エリア", "限定エリアは『EASYモード　品川駅周辺_7』をクリアすると解放されます。", null, null, true, "はい");
            }
        }
        else
        {
            DialogManager.ShowCommonDialogOneButton("限定エリア", "限定エリアは『EASYモード　品川駅周辺_7』をクリアすると解放されます。", null, null, true, "はい");
        }
    }

    #region Tween
    // Tween
    private void FindAnimation()
    {
        // Collects the tweens only once, so UITweener components added to these objects later are
        // not picked up.
        if (startAnimation != null) return;
        startAnimation = new List<UITweener>();

        // アニメーションオブジェクトの数繰り返す
        foreach (var t in startAnimationObj)
        {
            // オブジェクトに設定されているUITweenerコンポーネント(親クラス)を抽出する
            var tweenList = t.GetComponents<UITweener>();

            // 抽出したUITweenerをList化
            if (tweenList.Length > 0)
            {
                startAnimation.AddRange(tweenList);
            }
        }
    }

    // マップシーンに戻った際に表示するアニメーションを開始する
    private void StartAnimation()
    {
        // 各アニメーションの動きを開始する
        foreach (UITweener anim in startAnimation)
        {
            // Enabling, rewinding and playing in this order restarts each tween from its start,
            // even one that finished on an earlier visit.
            anim.enabled = true;
            anim.ResetToBeginning();
            anim.PlayForward();
        }
    }

    /// <summary>
    /// Undoes Reset's hiding of the design objects and allows banners to draw again.
    /// </summary>
    public void EnableDrawObj()
    {
        // 画面統一デザインを表示
        foreach (GameObject t in startDrawObj)
        {
            t.SetActive(true);
        }

        // バナーを表示
        bannerCtrl.IsDrawBanner = true;
    }
    #endregion
	
    public void OnClickPvp()
    {
        SceneManager.sceneController.SetNextScene("2-10");
    }

    /// <summary>
    /// Null until the tutorial end request answers; after either callback it holds a value.
    /// </summary>
    public DateTime? UserTutorialEnd
    {
        get { return userTutorialEnd; }
    }

    #region [Debug]
    // positionは TopBar内,BottomBar内であり, x:82px~723px, y:-48px~-230px であれば見える
    // scaleは0.98px~1.95px辺りが見える(1.96は右端が切れる，0.97以下は表示されない)
    // 表示位置の範囲 756px * 172.6px、1アイコンのサイズは 140px * 140px、範囲内かつ間隔を10px以上保っていれば間隔は任意で良い
    public void IconTest()
    {
#region [AwakeIcon]
        // The stubs carry only an id, which is all this icon creation call is given.
        var awakeList = new List<AwakeItemMaster>();
        foreach (var t in awakeids)
        {
            var awake = new AwakeItemMaster();
            awake.AwakeItemMasterId = t;
            awakeList.Add(awake);
        }
        SceneManager.sceneManager.IconFactory.CreateAwakeIcon(awakeList, DebugGrid, 6000,
            icons =>
            {
                // Repositions the grid after the icons are created, so they are laid out in rows.
                DebugGrid.GetComponent<UIGrid>().repositionNow = true;
            }, null);
#endregion
    }
    #endregion

}
