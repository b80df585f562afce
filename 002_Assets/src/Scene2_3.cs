/*
 * Drives a block-selection screen. Reset shows loading, may switch the current mission from
 * ChangeParam, and calls SetStageData; when that finds data it sets the title, map position and
 * banner and hides loading. Otherwise Update keeps calling SetStageData each frame until isSet
 * becomes true. That happens when area ids exist or 30 seconds have passed. Update then sets the
 * title and map position and hides loading, without the banner step.
 */
using Ixvorio.GProject.Client.Models;
using UnityEngine;
using System.Collections.Generic;

// ブロック選択スクリプト
public class Scene2_3 : Scene {
    // ミッションデータ
    [SerializeField]
    private MissionData misData;

    // エリア親タグ
    [SerializeField]
    private GameObject parentObj;

    // ブロックデータタグ
    [SerializeField]
    private GameObject areaData;

    // 戻るボタン
    [SerializeField]
    private UIButton backBtn;

    // 次へボタン
    [SerializeField]
    private UIButton nextBtn;

    // エリアリスト
    [SerializeField]
    private AreaList_Area areaList;

    // 見出し
    [SerializeField]
    private AreaTitle titleText;

    // マップスクロールスクリプト
    [SerializeField]
    private MapMove mapScript;

    [SerializeField]
    private BannerController bannerController;

    [SerializeField]
    private UIPanel scrollPanel;

    public LimitBox limitDialog;

    // プレハブ格納用
    private GameObject blockPf;

    // ブロックオブジェクト格納用
    private GameObject blockObj;

    // セットフラグ
    private bool isSet = false;

    // 待機時間
    private float waitTime;

    // 初期化
    public override void Awake() {

    }

    public override void Start() {
        if (this.limitDialog != null) {
            this.limitDialog.CheckBoxLimit();
        }
    }

    // 更新
    public override void Update() {
        if (this.isSet == false) {
            // ブロックの設定
            this.SetStageData();

            if (this.isSet == true) {
                var block = this.misData.GetBlockFromId(-1);
                this.titleText.Set(block.Name);               
                this.mapScript.SetBlockPosition(block.BlockMasterId);
                SceneManager.sceneController.DisableLoading(827);
            }
        }
    }

    // 初期化
    public override void Reset() {
        SceneManager.sceneController.EnableLoading(827, 2, true);
        this.isSet = false;
        // Restarting waitTime makes the 30-second timeout in SetStageData count from this Reset.
        this.waitTime = 0;

        if (!string.IsNullOrEmpty(SceneManager.sceneManager.ChangeParam)) {
            // Only the second '*' field is used: "x*42" calls SetCurrentMission(1, 42) and clears
            // ChangeParam. long.Parse throws if that field is not a number, and an id of 0 or less
            // leaves ChangeParam unchanged.
            var param = SceneManager.sceneManager.ChangeParam.Split('*');
            if (param.Length >= 2 && !string.IsNullOrEmpty(param[1])
                && long.Parse(param[1]) > 0) {
                this.misData.SetCurrentMission(1, long.Parse(param[1]));
                SceneManager.sceneManager.ChangeParam = string.Empty;
            }
        }

        // ブロックの設定
        this.SetStageData();

        if (this.isSet == true) {
            var block = this.misData.GetBlockFromId(-1);
            this.titleText.Set(block.Name);
            this.mapScript.SetBlockPosition(block.BlockMasterId);
            SceneManager.sceneController.DisableLoading(827);

            //Bannerの設置
            bannerController.IsDrawBanner = true;
            // Only block 100 gets a callback, which resizes the scroll panel when a banner exists.
            if (block.BlockMasterId == 100){
                bannerController.ResetbannerData(100,(hasBanner) => {
                    if(hasBanner){
                        this.scrollPanel.SetRect(0f, 85f, 600f, 480f);
                    }
                });
            }else{
                bannerController.ResetbannerData((int)block.BlockMasterId);
            }
        }

        if (this.limitDialog != null) {
            this.limitDialog.CheckBoxLimit();
        }
    }

    // ブロック設定
    public void SetStageData() {
        List<long> sectionId = this.misData.GetAreaId();

        //最初にブロックが無いデータが欲しいと予想 
        if(sectionId.Count > 0){
            // Setting isSet stops Update from calling this again.
            this.isSet = true;
            List<AreaMaster> sectionList = new List<AreaMaster>();

            // セクションマスタリストの作成
            foreach(var id in sectionId){
                sectionList.Add(this.misData.GetAreaFromId(id));
            }

            // 名前の定義
            string[] pointName = new string[sectionId.Count];

            if (this.misData.MissionList != null) {
                for(int i=0;i<sectionId.Count;i++){
                    // Names are looked up as points by the area ids, cast to int; when MissionList
                    // is null each name stays null.
                    pointName[i] = this.misData.GetPointFromId((int)sectionId[i]).Name;
                }
            }

            areaList.SetAreaList(sectionList, sectionId, pointName);
        }else{
            // waitTime adds up frame time over repeated calls; at 60 frames per second the
            // 30-second limit is reached after about 1800 calls, and the area list is then set
            // with nulls.
            this.waitTime += Time.deltaTime;
            if(this.waitTime >= 30f){
                this.isSet = true;
                areaList.SetAreaList(null, null, null);
            }
        }
    }
}
