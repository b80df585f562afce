/*
 * Lists the serial-code and keyword events whose display window contains the current server time,
 * each as a banner in a scrolling grid, and lets the player enter a code for the chosen one. Start
 * queues nine master tables, and WaitMasterData waits for them, builds id-keyed dictionaries and
 * calls AssignList to make the banners. ShowDialog stores selectEventId and selectInfo, which the
 * submit handlers read, so a banner must be clicked before any submission. Successful replies pass
 * through ItemLimitCheck before the reward dialog opens; recognised server error strings get their
 * own messages, and other errors lead to scene 6.
 */
using UnityEngine;
using System;
using System.Collections;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using Ixvorio.Core.Util;
using System.Collections.Generic;
using System.Linq;

using Assets.Scripts.lib;

public class SerialListController : MonoBehaviour
{
    public Dialog2 SerialDialog;
    public Dialog2 RewardDialog;
    public UIScrollView scroll;
    public UIGrid Grid;
    public DrawTicker ticker;

    /// <summary>
    /// Each dictionary is filled once by WaitMasterData and is null before that, so AssignList and
    /// the dialog handlers only work after loading finishes.
    /// </summary>
    private Dictionary<long, RewardGroupMaster> RewardGroupMasterDic;
    private Dictionary<long, EventSerialMaster> EventSerialMasterDic;
    private Dictionary<long, EventSerialRewardMaster> EventSerialRewardMasterDic;
    private Dictionary<long, EventKeywordMaster> EventKeywordMasterDic;
    private Dictionary<long, ItemMaster> ItemMasterDic;
    private Dictionary<long, RewardItemMaster> RewardItemMasterDic;
    private Dictionary<long, PowerCoreMaster> PowerCoreMasterDic;
    private Dictionary<long, AwakeItemMaster> AwakeItemMasterDic;
    private Dictionary<long, KaijuMaster> KaijuMasterDic;

    public GameObject SerialBanner;

    /// <summary>
    /// Holds the id parsed from the clicked banner's name and is set back to 0 after each server
    /// reply. selectInfo keeps the clicked banner's component and is not cleared.
    /// </summary>
    private long selectEventId;
    private SerialItemInfo selectInfo;

	public void Awake ()
	{
	}

	public void Start ()
	{
        // With this option on, the screen only shows a ticker message: no dialogs are registered,
        // no masters are loaded and no banners are built.
        if (Options.Is("ringo"))
        {
            SceneManager.sceneController.DisableLoading();
            ticker.Set("現在入力出来るシリアルコードはありません。");
            return;
        }
        
        DialogManager.AddDialog(SerialDialog);
        DialogManager.AddDialog(RewardDialog);

        // ローディング待ち状態解除
        Cache.ResetLoading();

        // マスターデータ読み込み
        SceneManager.sceneManager.Comon.LoadMaster<ItemMaster>( "item_master" );
        SceneManager.sceneManager.Comon.LoadMaster<RewardItemMaster>("reward_item_master");
        SceneManager.sceneManager.Comon.LoadMaster<RewardGroupMaster>("reward_group_master");
        SceneManager.sceneManager.Comon.LoadMaster<EventSerialMaster>("event_serial_master");
        SceneManager.sceneManager.Comon.LoadMaster<EventSerialRewardMaster>("event_serial_reward_master");
        SceneManager.sceneManager.Comon.LoadMaster<EventKeywordMaster>("event_keyword_master");
        SceneManager.sceneManager.Comon.LoadMaster<PowerCoreMaster>("power_core_master");
        SceneManager.sceneManager.Comon.LoadMaster<AwakeItemMaster>("awake_item_master");
        SceneManager.sceneManager.Comon.LoadMaster<KaijuMaster>("kaiju_master");

        // The loading overlay stays up until WaitMasterData has built the list and runs its
        // callback.
        SceneManager.sceneController.EnableLoading(false, 0, true);
        StartCoroutine(WaitMasterData( () => {
            SceneManager.sceneController.DisableLoading();
        }));

    }

    private IEnumerator WaitMasterData( Action onFinish = null )
    {
        // Polls once per frame until all nine tables are cached. On a cache error it resets the
        // error flag and shows a dialog whose button leads to scene 6, while the loop keeps
        // polling.
        while( !Cache.IsPrepared("item_master","reward_item_master","reward_group_master","event_serial_master","event_serial_reward_master","event_keyword_master","power_core_master","awake_item_master","kaiju_master") )
        {
            if( Cache.HasError )
            {
                //通信エラー
                Cache.ResetError();
                DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。", ()=>{
                    SceneManager.sceneController.DisableLoading();
                    SceneManager.sceneController.SetNextScene( "6" );
                },null,true,"はい");
            }
            yield return null;
        }

        EventSerialMasterDic = Cache.GetMaster<EventSerialMaster>("event_serial_master").ToDictionary(x => x.EventSerialMasterId);

        // Keyed by EventSerialMasterId like the serial table, so each serial event has exactly one
        // reward row. ToDictionary throws if two rows share a key.
        EventSerialRewardMasterDic = Cache.GetMaster<EventSerialRewardMaster>("event_serial_reward_master").ToDictionary(x => x.EventSerialMasterId);

        EventKeywordMasterDic = Cache.GetMaster<EventKeywordMaster>("event_keyword_master").ToDictionary(x => x.EventKeywordMasterId);

        RewardGroupMasterDic = Cache.GetMaster<RewardGroupMaster>("reward_group_master").ToDictionary(x => x.RewardGroupMasterId);

        ItemMasterDic = Cache.GetMaster<ItemMaster>("item_master").ToDictionary(x => x.ItemMasterId);

        RewardItemMasterDic = Cache.GetMaster<RewardItemMaster>("reward_item_master").ToDictionary(x => x.RewardItemId);
        
        // Packs id and level into one key: id 3 at level 2 gives 32. Two rows giving the same key
        // would make ToDictionary throw.
        PowerCoreMasterDic = Cache.GetMaster<PowerCoreMaster>("power_core_master").ToDictionary(x => x.PowerCoreMasterId*10+x.Level);

        AwakeItemMasterDic = Cache.GetMaster<AwakeItemMaster>("awake_item_master").ToDictionary(x => x.AwakeItemMasterId);

        KaijuMasterDic = Cache.GetMaster<KaijuMaster>("kaiju_master").ToDictionary(x => x.KaijuMasterId);
        
        // AssignList runs before the callback, so the banners exist before the loading overlay is
        // removed.
        AssignList();

        if( onFinish != null )onFinish();

    }

    public void AssignList()
    {
        //現在の時間読み込み
        var now = SceneManager.ComManager.UserData.User.CurrentServerTime.ToLocalTime();

        //表示時間になってるシリアルを読み込む
        var tmpSerial = EventSerialMasterDic.Where(x => Ixvorio.Core.Util.Time.IsBetween(now, x.Value.StartTime, x.Value.EndTime)).ToList();

        //ひとつづつ読み込む
        foreach (var c in tmpSerial)
        {
            //インスタンス生成
            var obj = (GameObject)Instantiate(SerialBanner);
            obj.transform.parent = Grid.transform;
            // The banner's name carries the event id, and ShowDialog parses it back with
            // long.Parse. Serial and keyword banners use the same scheme and are told apart only
            // by EventType.
            obj.name = "" + c.Value.EventSerialMasterId;
            obj.transform.localScale = GameConst.VEC3_ONE;
            //情報コンポーネント読み込み
            var info = obj.GetComponent<SerialItemInfo>();
            //バナーの画像セット
            info.BannerImage.spriteName = c.Value.Banner;
            //終了時刻
            info.LimitText.text = "交換期限 " + c.Value.EndTime.Value.ToString("yyyy年MM月dd日まで");
            //スクロールビュー入れる
            info.BannerScroll.scrollView = scroll;
            info.ItemScroll.scrollView = scroll;

            //タイプ設定
            info.EventType = 1;

            // The reward group is found through the serial reward row. A missing row or group
            // throws KeyNotFoundException and stops the remaining banners from being built.
            info.RewardGroup = RewardGroupMasterDic[EventSerialRewardMasterDic[c.Value.EventSerialMasterId].RewardGroupMasterId];

            //クリックデリゲート登録
            var d = new EventDelegate(this, "ShowDialog");
            // EventDelegate calls ShowDialog by its string name and passes this banner GameObject
            // as its first argument, so the method name and its single parameter must stay as they
            // are.
            d.parameters[0].obj = obj;
            info.Banner.onClick.Add(d);
            info.Banner.normalSprite = info.BannerImage.spriteName;

        }

        //表示時間になってるシリアルを読み込む
        var tmpKeyword = EventKeywordMasterDic.Where(x => Ixvorio.Core.Util.Time.IsBetween(now, x.Value.StartTime, x.Value.EndTime)).ToList();

        //ひとつづつ読み込む
        foreach (var c in tmpKeyword)
        {
            //インスタンス生成
            var obj = (GameObject)Instantiate(SerialBanner);
            obj.transform.parent = Grid.transform;
            obj.name = "" + c.Value.EventKeywordMasterId;
            obj.transform.localScale = GameConst.VEC3_ONE;
            //情報コンポーネント読み込み
            var info = obj.GetComponent<SerialItemInfo>();
            //バナーの画像セット
            info.BannerImage.spriteName = c.Value.Banner;
            //終了時刻
            info.LimitText.text = "交換期限 " + c.Value.EndTime.Value.ToString("yyyy年MM月dd日まで");
            //スクロールビュー入れる
            info.BannerScroll.scrollView = scroll;
            info.ItemScroll.scrollView = scroll;

            //タイプ設定
            info.EventType = 2;

            // Keyword events name their reward group directly instead of going through a separate
            // reward table.
            info.RewardGroup = RewardGroupMasterDic[c.Value.RewardGroupMasterId];

            //クリックデリゲート登録
            var d = new EventDelegate(this, "ShowDialog");
            d.parameters[0].obj = obj;
            info.Banner.onClick.Add(d);
            info.Banner.normalSprite = info.BannerImage.spriteName;
        }

        //一応グリッド整理しときましょ
        Grid.repositionNow = true;
    }

    //ダイアログを表示
    public void ShowDialog(GameObject obj)
    {
        //表示
        DialogManager.ShowDialogAtName(SerialDialog.name, true, true);

        //情報コンポーネント読み込み
        var info = SerialDialog.GetComponent<SerialInfo>();
        info.Keyword.SetActive(false);

        //対象のIDをセット
        //名前はIDになっているから、パースすれば対象がわかる。
        selectEventId = long.Parse(obj.name);
        //対象の情報コンポーネント読み込み
        selectInfo = obj.GetComponent<SerialItemInfo>();

        //その情報からバナー画像セット
        UISprite banner = SerialDialog.FindDeep("Banner", false).GetComponent<UISprite>();
        // The dialog reuses the clicked banner's sprite, so no master lookup is needed for the
        // image.
        banner.spriteName = selectInfo.BannerImage.spriteName;

        //取得型から対応したUI表示
        switch (selectInfo.EventType)
        {
            //リワード
            case 1:
                info.Keyword.SetActive(false);
                info.KeywordButton.SetActive(false);
                info.Serial.SetActive(true);
                info.SerialButton.SetActive(true);
                // This lookup relies on the reward table being keyed by the serial event id. The
                // next line reads that same id back out of the row to find the serial event's end
                // time.
                info.MainText.text = EventSerialRewardMasterDic[selectEventId].Comment;
                info.limitTimeText.text = "交換期限 " + EventSerialMasterDic[EventSerialRewardMasterDic[selectEventId].EventSerialMasterId].EndTime.Value.ToString("yyyy年MM月dd日まで");
                break;
            //キーワード
            case 2:
                // Type 2 shows the keyword input and button and hides the serial ones; type 1 does
                // the reverse. Any other EventType leaves the text unchanged.
                info.Keyword.SetActive(true);
                info.KeywordButton.SetActive(true);
                info.Serial.SetActive(false);
                info.SerialButton.SetActive(false);
                info.MainText.text = EventKeywordMasterDic[selectEventId].Description;
                info.limitTimeText.text = "交換期限 " + EventKeywordMasterDic[selectEventId].EndTime.Value.ToString("yyyy年MM月dd日まで");
                break;

        }

    }

    //シリアルを送信
    public void OnSubmitSerial()
    {
        //入力欄の入力状態取得
        string st = UIInput.current.value;

        //心ばかりのチェック
        if (string.IsNullOrEmpty(st))
        {
            // Empty input returns without a message, and the dialog stays open. Non-numeric input
            // is not caught, and long.Parse would throw FormatException.
            return;
        }

        //シリアルを数値化して送信
        long c = long.Parse(st);

        //ロードかける
        SceneManager.sceneController.EnableLoading(2663, 0, true);

        //入力が終わったので消しておく
        DialogManager.CloseDialogAtName(SerialDialog.name, true);
        //事前オープン用のイベントかで分岐
        if (selectEventId != 7L)
        {
            // Event id 7 alone goes through EnterPreopenCode. Both branches use loading id 2663,
            // which each callback releases with the same id.
            SceneManager.ComManager.GameApi.EnterCode(c, selectEventId,
            (res) =>
            {

                SceneManager.sceneController.DisableLoading(2663);
                //交換できました
                //しかしアイテム所持上限を超えると捨てられます
                ItemLimitCheck.ItemLimitDialog(res["OverLimitItemIds"], ItemMasterDic,()=>{

                    //当たりデータリセット
                    selectEventId = 0;

                    //リワードダイアログクラス読み込み
                    RewardDialog dialog = RewardDialog.GetComponent<RewardDialog>();
                        // The reward dialog shows the group stored from the clicked banner, not
                        // anything taken from the server reply. selectInfo therefore still has to
                        // point at the banner chosen before submitting.
                        dialog.Assing(selectInfo.RewardGroup, RewardItemMasterDic.Values.ToList(),
                        ItemMasterDic, PowerCoreMasterDic, AwakeItemMasterDic, KaijuMasterDic);
                    dialog.ShowRewardDialog();
                });
            },
            (e) =>
            {

                //当たりデータリセット
                selectEventId = 0;

                // エラーダイアログ表示
                SceneManager.sceneController.DisableLoading(2663);
                // The error strings are compared exactly as the server sends them, so any change
                // in their wording sends that case to the generic connection-error dialog instead.
                if (e.ErrorMessage == "InvalidCode")
                {
                    //交換できない
                    DialogManager.ShowCommonDialogOneButton("エラー", "コードが一致しませんでした。", null, null, true, "はい");
                }
                else if (e.ErrorMessage == "OtherReceived")
                {
                    //交換できなかった
                    DialogManager.ShowCommonDialogOneButton("エラー", "すでに受け取っています。", null, null, true, "はい");
                }
                else if (e.ErrorMessage == "Used Code")
                {
                    //交換できなかった
                    DialogManager.ShowCommonDialogOneButton("エラー", "そのコードはすでに使用されています。", null, null, true, "はい");
                }
                else if (e.ErrorMessage == "eventMasterId no much.")
                {
                    //交換できなかった
                    DialogManager.ShowCommonDialogOneButton("エラー", "別のイベントのコードです。", null, null, true, "はい");
                }
                else
                {
                    // エラー処理共通化
                    DialogManager.ShowCommonDialogWithConnectionErrorTemplate(()=>
                    {
                        SceneManager.sceneController.SetNextScene("6");
                    });
                }
            });
        }
        else
        {
            //事前オープンビンゴ招待のコード読み込み専用処理
            SceneManager.ComManager.GameApi.EnterPreopenCode(c, selectEventId,
    (res) =>
    {

        SceneManager.sceneController.DisableLoading(2663);
                //交換できました
                //しかしアイテム所持上限を超えると捨てられます
                ItemLimitCheck.ItemLimitDialog(res["OverLimitItemIds"], ItemMasterDic, () => {

                    //当たりデータリセット
                    selectEventId = 0;

            //リワードダイアログクラス読み込み
            RewardDialog dialog = RewardDialog.GetComponent<RewardDialog>();
                dialog.Assing(selectInfo.RewardGroup, RewardItemMasterDic.Values.ToList(),
                ItemMasterDic, PowerCoreMasterDic, AwakeItemMasterDic, KaijuMasterDic);
                dialog.ShowRewardDialog();
        });
    },
    (e) =>
    {

        //当たりデータリセット
        selectEventId = 0;

        // エラーダイアログ表示
        SceneManager.sceneController.DisableLoading(2663);
        if (e.ErrorMessage == "InvalidCode")
        {
            //交換できない
            DialogManager.ShowCommonDialogOneButton("エラー", "コードが一致しませんでした。", null, null, true, "はい");
        }
        else if (e.ErrorMessage == "OtherReceived")
        {
            //交換できなかった
            DialogManager.ShowCommonDialogOneButton("エラー", "すでに受け取っています。", null, null, true, "はい");
        }
        else if (e.ErrorMessage == "Used Code")
        {
            //交換できなかった
            DialogManager.ShowCommonDialogOneButton("エラー", "そのコードはすでに使用されています。", null, null, true, "はい");
        }
        else if (e.ErrorMessage == "eventMasterId no much.")
        {
            //交換できなかった
            DialogManager.ShowCommonDialogOneButton("エラー", "別のイベントのコードです。", null, null, true, "はい");
        }
        else
        {
            // エラー処理共通化
            SceneManager.sceneController.AllDisableLoading();
            // Unlike the regular-code branch, this branch clears every loading overlay before
            // showing the generic error dialog.
            DialogManager.ShowCommonDialogWithConnectionErrorTemplate(()=>
            {
                SceneManager.sceneController.SetNextScene("6");
            });
        }
    });
        }

    }

    //キーワードを送信
    public void OnSubmitKeyword()
    {
        //入力が終わったので消しておく
        DialogManager.CloseDialogAtName(SerialDialog.name, true);

        //入力欄の入力状態取得
        string st = UIInput.current.value;

        //ロードかける
        SceneManager.sceneController.EnableLoading();

        // キーワード交換 (キーワード交換アイテムが無い場合は、キーワード使用時に動的に新規キーワードアイテムが作成される)
        long id = -1;
        // If the selected id is not a keyword event, id stays -1 and the entered text is still
        // sent. The input is sent without the empty check used for serial codes.
        if( EventKeywordMasterDic.ContainsKey( selectEventId ) ) {
            id = EventKeywordMasterDic[ selectEventId ].KeyWordItemMasterId;
        }

        SceneManager.ComManager.GameApi.AddKeyWordItem( id, st,
            ( res ) => {
                // Unlike the serial path, the whole reply is handed to ItemLimitCheck rather than
                // its OverLimitItemIds field.
                SceneManager.sceneController.DisableLoading();
                // キーワード交換 成功
                ItemLimitCheck.ItemLimitDialog(res, ItemMasterDic, () => {
                    //当たりデータリセット
                    selectEventId = 0;

                    //リワードダイアログクラス読み込み
                    RewardDialog dialog = RewardDialog.GetComponent<RewardDialog>();
                    dialog.Assing(selectInfo.RewardGroup, RewardItemMasterDic.Values.ToList(),
                    ItemMasterDic, PowerCoreMasterDic, AwakeItemMasterDic, KaijuMasterDic);
                    dialog.ShowRewardDialog();
                });
            },
            ( e ) => {
                // キーワード交換 失敗
                SceneManager.sceneController.DisableLoading();
                //当たりデータリセット
                selectEventId = 0;

                // Only these two server strings get specific messages; every other failure returns
                // the player to scene 6.
                if( e.ErrorMessage == "key word item word error" ) {
                    // キーワードが違います。
                    DialogManager.ShowCommonDialogOneButton( "エラー", "コードが違います。", null, null, true, "はい" );
                } else if(e.ErrorMessage == "key word item added") {
                    // キーワード交換アイテムに登録済み
                    DialogManager.ShowCommonDialogOneButton("エラー", "すでに受け取っています。", null, null, true, "はい");
                } else {
                    // エラー処理の共通化
                    DialogManager.ShowCommonDialogWithConnectionErrorTemplate( ()=> {
                        SceneManager.sceneController.SetNextScene( "6" );
                    });
                }
            }
        );
    }

    //キャンセル
    public void OnClickCancel()
    {
        //入力が終わったので消しておく
        DialogManager.CloseDialogAtName(SerialDialog.name, true);
    }

    //リワードOKボタン
    public void OnClickRewardOk()
    {
        // Closes the reward dialog by its DialogName, while the serial dialog is closed by its
        // GameObject name.
        DialogManager.CloseDialogAtName( RewardDialog.DialogName, true);
    }

    // Update is called once per frame
    public void Update()
    {

    }

}
