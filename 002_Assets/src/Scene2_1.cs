/*
 * Drives a difficulty-selection screen. Update runs Reset whenever isStart is false, so Reset runs
 * once at start and again after each Release. Reset loads area info, awake item and kaiju master
 * data into the info dialog. It then waits in a coroutine until mission data and the communication
 * controller are ready before initializing the difficulty UI. SetStageData stores the chosen
 * difficulty, fills the area list with that difficulty's points and then gathers boss kaiju for
 * the wave groups of difficulties 1 to 3.
 */
using Ixvorio.GProject.Client.Models;
using System.Collections;
using System.Linq;
using UnityEngine;
using System;
using System.Collections.Generic;

// 難易度選択スクリプト
public class Scene2_1 : Scene {
	// ミッションデータ
	public MissionData misData = null;

	public AreaList areaList;

	public Difficulty difficulty;

	public AreaInfoDialog areaInfoDialog;

	public LimitBox limitDialog;

    private CommunicationDataController comDataCtrl;
    private bool isStart = false;

    private static Action anz;

    // 初期化
    public override void Awake() {

    }

    // ローカル変数の初期化
    public override void Start() {
        // Looked up by object name only when not already set; CreateBossIconAtlas repeats the same
        // lookup.
        if (this.comDataCtrl == null) {
            this.comDataCtrl = GameObject.Find("CommunicationDataController").GetComponent<CommunicationDataController>();
        }

        if (this.limitDialog != null) {
            this.limitDialog.CheckBoxLimit();
        }

        // Registers the info dialog with DialogManager; ShowInfomationDialog and
        // CloseInfomationDialog later address it by its DialogName.
        DialogManager.AddDialog(this.areaInfoDialog);
    }

    // エリア情報ダイアログのセットアップ
    private void SetUpAreaInfoDialog(long areaMasterid)
    {
        // マスターデータのロード
        SceneManager.sceneManager.Comon.LoadMaster<AreaInfoMaster>("area_info_master");
        SceneManager.sceneManager.Comon.LoadMaster<AwakeItemMaster>("awake_item_master");
        SceneManager.sceneManager.Comon.LoadMaster<KaijuMaster>("kaiju_master");

        // The callback runs only after the coroutine sees all three caches prepared.
        StartCoroutine(this.GetMasterData((info, kaiju, awake) =>
        {
            // ToDictionary throws if two entries share an AreaMasterId; an id with no entry passes
            // null to the dialog.
            var dict = info.ToDictionary(x => x.AreaMasterId);
            this.areaInfoDialog.SetUp(dict.ContainsKey(areaMasterid) ? dict[areaMasterid] : null, kaiju, awake);
        }));
    }

    // マスターデータ取得
    private IEnumerator<AreaInfoMaster> GetMasterData(Action<AreaInfoMaster[], KaijuMaster[], AwakeItemMaster[]> onFinish = null)
    {
        // Polls once per frame. On a cache error it resets the error and shows a dialog whose
        // button hides loading and moves to scene "6", but the loop itself keeps waiting.
        while (!Cache.IsPrepared("area_info_master") || !Cache.IsPrepared("kaiju_master") || !Cache.IsPrepared("awake_item_master"))
        {
            if (Cache.HasError)
            {
                Cache.ResetError();
                DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。", () =>
                {
                    SceneManager.sceneController.DisableLoading(true);
                    SceneManager.sceneController.SetNextScene("6");
                });
            }
            yield return null;
        }
        SceneManager.sceneController.DisableLoading(true);
        if (onFinish != null)
        {
            onFinish(Cache.GetMaster<AreaInfoMaster>("area_info_master"),
                Cache.GetMaster<KaijuMaster>("kaiju_master"),
                Cache.GetMaster<AwakeItemMaster>("awake_item_master"));
        }
    }

    //のボスアイコンを作成
    private void CreateBossIconAtlas(Action onFinish)
    {
        // comDataCtrlバグ対策
        if (comDataCtrl == null) {
            comDataCtrl = GameObject.Find("CommunicationDataController").GetComponent<CommunicationDataController>();
        }

        var pointIdList = new List<long>();

        // Point ids from difficulties 1, 2 and 3 are combined whichever difficulty was chosen; the
        // HashSet keeps each wave group once, so points in groups 5, 5 and 7 give {5, 7}.
        pointIdList.AddRange(this.misData.GetPointId(1));
        pointIdList.AddRange(this.misData.GetPointId(2));
        pointIdList.AddRange(this.misData.GetPointId(3));

        var group = new HashSet<long>();
        foreach (var id in pointIdList)
        {
            group.Add(this.misData.GetPointFromId(id).WaveGroupId);
        }

        var charIds = new List<long>();
        var variationIds = new List<long>();

        comDataCtrl.SerchAllBossKaijuFromWaveGroupArray(group, boss =>
        {
            // Every path, including a null or empty boss list, calls onFinish and then hides
            // loading.
            if (boss == null || boss.Count <= 0)
            {
                onFinish();
                SceneManager.sceneController.DisableLoading(true);
                return;
            }

            var c = boss.Select(x => x.CharacterMasterId);
            var v = boss.Select(x => x.VariationId);

            charIds.AddRange(c);
            variationIds.AddRange(v);

            if (charIds.Count <= 0 || variationIds.Count <= 0)
            {
                onFinish();
                SceneManager.sceneController.DisableLoading(true);
                return;
            }

            var chars = new long[charIds.Count];
            var variations = new long[variationIds.Count];
            charIds.CopyTo(chars, 0);
            variationIds.CopyTo(variations, 0);

            onFinish();
            SceneManager.sceneController.DisableLoading(true);
        });
    }

    // 更新
    public override void Update() {
        if (!this.isStart) {
            this.Reset();
        }
    }

    // 更新開始時に呼ぶ
    public override void Reset() {
        this.isStart = true;
        // The third CurrentMission entry is used as the area master id for the info dialog.
        this.SetUpAreaInfoDialog(this.misData.CurrentMission[2]);
        StartCoroutine(this.WaitResetDifficult());
    }

    public override void Release() {
        // Clearing isStart makes the next Update call Reset again.
        this.isStart = false;
    }

    // 待機してから再設定
    private IEnumerator WaitResetDifficult() {
        SceneManager.sceneController.EnableLoading(8270, 2, true);
        // Waits for the mission list, the controller and a DataSetId of at least 2; the loading
        // opened with 8270 is closed with the same value.
        while (this.misData.MissionList == null || this.comDataCtrl == null || this.comDataCtrl.DataSetId < 2) {
            yield return null;
        }
        SceneManager.sceneController.DisableLoading(8270);
        this.difficulty.Init(this.misData);
    }

    // ステージ設定
    public void SetStageData(int difNum) {
        // ミッションデータがない場合は処理を終了
        if (this.misData.MissionList == null) {
            return;
        }

        SceneManager.sceneController.EnableLoading(6290, 2, false);
        // The chosen difficulty is saved under "MissionDifficult" before the area list is built.
        UnityEngine.PlayerPrefs.SetInt("MissionDifficult", difNum);
        // ポイントIDの取得
        List<long> pointIdList = this.misData.GetPointId(difNum);

        // ポントIDが１以上だった場合はエリアポイントで生成
        if (pointIdList.Count > 0) {
			var points = new List<PointMaster>();

			// ミッションデータがない場合は移動しない
			if (this.misData.MissionList != null) {

				foreach(var id in pointIdList)
				{
					// The tutorial point is left out of the area list.
					if (id == GameConst.POINT_MASTER_ID_TUTRIAL) {
						continue;
					}
					points.Add(this.misData.GetPointFromId(id));
				}
			}
			this.areaList.SetAreaList(points, this, difNum);
        // ポイントIDが0以下ならモンスター
        }else{
            // A difficulty with no point ids passes null to the area list.
            this.areaList.SetAreaList(null, this, difNum);
        }
        SceneManager.sceneController.DisableLoading(6290);

        // Called after the list is set, with an empty callback; it fetches bosses for all three
        // difficulties, not just difNum.
        CreateBossIconAtlas(() => { });
    }

    // アイコン設定
    public void SetIcon(List<PointMaster> points) {
		this.areaList.SetIcon(points);
    }

    public void ShowInfomationDialog()
    {
        DialogManager.ShowDialogAtName(this.areaInfoDialog.DialogName, true, true);
    }

    public void CloseInfomationDialog()
    {
        DialogManager.CloseDialogAtName(this.areaInfoDialog.DialogName);
    }
}
