/*
 * Shows the result detail screen. SetResultData stores the pulled UserKaiju records and master
 * tables; Reset then draws the entry at currentIdx, filling kaijuStatus and replacing the
 * animation object under ssParentObj. Cursor clicks call UpdateCurrent, which moves the index with
 * wrap-around and rewrites the numbered title. Separately, Update shows a one-shot item dialog
 * once ResultItemList is assigned while isShowItem is true. CloseDialog runs the item-limit check
 * before closing it, and ResetIsShowItem re-arms it. Other screens can get newly built animation
 * objects or the current record through the public getters.
 */
using UnityEngine;
using System.Collections;
using Ixvorio.GProject.Client.Models;
using System.Linq;
using System;
using System.Collections.Generic;

public class Scene4_2 : Scene {

    public Scene4 sceneScript;
    public UILabel titleText;
    public GameObject cursorObj;
    public GachaResultKaijuStatus kaijuStatus;
    public GameObject ssParentObj;
    public UISprite itemIconImage;
    public UILabel itemNameLabel;
    public UILabel itemTextLabel;

    private int currentIdx;
    private int length;
    private UserKaiju[] resultKaijuArray;
    private KaijuMaster[] kaijuMasterArray;
    private KaijuLevelMaster[] kaijuLevelArray;
    private List<Dictionary<string, long>> resultItemList;
    private List<long> resultItemOverList;
    private GameObject ssObj;
    private static Action awx;
    /// <summary>
    /// Gate for the item dialog: true means the next Update with a result item list will show it.
    /// </summary>
    private bool isShowItem = true;

    public override void Awake() {
        
    }

    public override void Start() {
    }

    public override void Update() {
        // ShowGetItem clears isShowItem, so the dialog opens once per arming rather than every
        // frame.
        if (!isShowItem) {
            return;
        }
        if (resultItemList != null) {
            ShowGetItem();
        }
    }

    public void SetResultData(UserKaiju[] result, KaijuMaster[] masterArray, KaijuLevelMaster[] levelArray) {
        resultKaijuArray = result;
        kaijuMasterArray = masterArray;
        kaijuLevelArray = levelArray;
    }


    public override void Reset() {
        // Does nothing until SetResultData has supplied all three arrays. currentIdx is kept as
        // is, so an index set through SetCurrentIdx is the one drawn.
        if (resultKaijuArray == null || kaijuMasterArray == null || kaijuLevelArray == null) {
            return;
        }

        length = resultKaijuArray.Length;
        if (length > 1) {
            cursorObj.SetActive(true);
        } else {
            cursorObj.SetActive(false);
        }
        UpdateCurrent();
    }

    void UpdateKaijuDraw(int idx) {
        if (idx < 0 && length <= idx) {
            return;
        }
        // The status panel needs both the master and its level row matched by AttributeId; if
        // either is missing, the previous drawing stays.
        KaijuMaster kaijuMaster = SelectKaijuMaster(resultKaijuArray[idx].KaijuMasterId);
        if (kaijuMaster == null) {
            //エラーが発生した場合は戻る
            return;
        }
        KaijuLevelMaster kaijuLevelMaster = SelectLevelMaster(resultKaijuArray[idx].Level, kaijuMaster.AttributeId);
        if (kaijuLevelMaster == null) {
            //エラーが発生した場合は戻る
            return;
        }
        List<KaijuLevelMaster> levelMasterList = new List<KaijuLevelMaster>();
        levelMasterList.Add(kaijuLevelMaster);
        kaijuStatus.SetUpkaijuStatus(kaijuMaster, levelMasterList);

        //SS生成
        if (ssObj != null) {
            // The old object is destroyed before the new one is built, so only one model sits
            // under ssParentObj.
            GameObject.Destroy(ssObj);
        }

        ssObj = GetKaijuSS(kaijuMaster.KaijuMasterId, ssParentObj);
        if (ssObj != null) {
            // Reparents the object and resets its local position to the origin and its scale to
            // one.
            ssObj.transform.parent = ssParentObj.transform;
            ssObj.transform.SetLocalPosition(0f, 0f, 0f);
            ssObj.transform.SetLocalScale(1f, 1f, 1f);
        }
    }

    void ShowGetItem() {
        // Name and icon come from the first entry only. If its item id has no master, the id
        // itself is shown and the icon is left unchanged.
        long itemId = resultItemList[0]["item_master_id"];
        IEnumerable<ItemMaster> linqData = sceneScript.ItemMasterData.Where(x => x.ItemMasterId == itemId);

        //アイテム名表記
        string itemName = itemId.ToString();
        if (linqData.Count() > 0) {
            ItemMaster item = linqData.First();
            itemIconImage.spriteName = item.ImageName;
            itemName = item.Name;
        }

        //複数個獲得していた場合は合計を表示する
        long getitemNum = 0;
        // Sums item_num over all entries, so entries of 3 and 2 display as name  ×  5.
        foreach (Dictionary<string, long> itemRes in resultItemList) {
            getitemNum += itemRes["item_num"];
        }
        itemNameLabel.text = itemName + "  ×  " + getitemNum;

        DialogManager.ShowDialogAtName("WithItem", true, true);
        isShowItem = false;
    }

    public void CloseDialog() {
        // The item-limit dialog gets the over-limit list once the item master dictionary is
        // loaded, and the reward dialog is closed in the same callback.
        SceneManager.sceneManager.CacheMaster.GetItemMasterDictionary((dic) => {
            ItemLimitCheck.ItemLimitDialog(resultItemOverList, dic, () => { });
            DialogManager.CloseDialogAtName("WithItem", true);
        });
    }

    public void ResetIsShowItem() {
        isShowItem = true;
    }

    KaijuMaster SelectKaijuMaster(long kaijuMasterId) {
        foreach (KaijuMaster tmpKaijuMaster in kaijuMasterArray) {
            if (kaijuMasterId == tmpKaijuMaster.KaijuMasterId) {
                return tmpKaijuMaster;
            }
        }
        //エラー時の初期値
        return null;
    }

    KaijuLevelMaster SelectLevelMaster(int level, int attributeId) {
        foreach (KaijuLevelMaster tmpKaijuLevel in kaijuLevelArray) {
            if (tmpKaijuLevel.AttributeId == attributeId &&
                tmpKaijuLevel.Level == level) {
                return tmpKaijuLevel;
            }
        }
        //エラー時の初期値
        return null;
    }

    public void OnClickedCursor(GameObject obj) {
        // The button's GameObject name must be an integer step such as 1 or -1.
        int move = int.Parse(obj.name);
        UpdateCurrent(move);
    }

    public void UpdateCurrent(int move = 0) {
        if (length > 0) {
            // Adding length keeps the value non-negative for steps down to -length. With three
            // results at index 0 and a step of -1, (0 + 3 - 1) % 3 gives index 2.
            currentIdx = (currentIdx + length + move) % length;

            if (length > 1) {
                // Both numbers are padded to two digits, so the second of three reads 02/03.
                string lengthStr = string.Format("{0:D2}", length);
                int currentIdx2 = currentIdx + 1;
                string currentIdxStr = string.Format("{0:D2}", currentIdx2);
                titleText.text = "怪獣情報(" + currentIdxStr + "/" + lengthStr + ")";
            } else {
                titleText.text = "怪獣情報";
            }

            UpdateKaijuDraw(currentIdx);
        }
    }

    public GameObject SSObj {
        get { return ssObj; }
    }

    public GameObject GetKaijuSS(int idx) {
        KaijuMaster km = SelectKaijuMaster(resultKaijuArray[idx].KaijuMasterId);
        if (km == null) {
            return null;
        }

        return GetKaijuSS(km.KaijuMasterId, ssParentObj);
    }

    /// <summary>
    /// Builds the model for the current result. When a status panel is passed, it is filled first,
    /// and null is returned without building anything if the level row is missing. The returned
    /// object is not parented; the caller owns it.
    /// </summary>
    public GameObject GetKaijuSS(GachaResultKaijuStatus resSta = null, GameObject kaijuParent = null) {
        KaijuMaster km = SelectKaijuMaster(resultKaijuArray[currentIdx].KaijuMasterId);
        if (km == null) {
            return null;
        }

        if (resSta != null) {
            KaijuLevelMaster kaijuLevelMaster = SelectLevelMaster(resultKaijuArray[currentIdx].Level, km.AttributeId);
            if (kaijuLevelMaster == null) {
                //エラーが発生した場合は戻る
                return null;
            }
            List<KaijuLevelMaster> levelMasterList = new List<KaijuLevelMaster>();
            levelMasterList.Add(kaijuLevelMaster);

            resSta.SetUpkaijuStatus(km, levelMasterList);
        }

        return GetKaijuSS(km.KaijuMasterId, kaijuParent);
    }

    /// <summary>
    /// Only a successfully loaded model gets a KaijuPositionAdjuster tied to kaijuParent; a
    /// fallback object is returned without one.
    /// </summary>
    public GameObject GetKaijuSS(long kaijuMasterId, GameObject kaijuParent) {
        string path = GetKaijuPath(kaijuMasterId);

        ResourceRequest request = Resources.LoadAsync(path);
        if (request == null || request.asset == null) {
            return GetKaijuSSDefault();
        }
        GameObject ssObj = (GameObject)Instantiate(request.asset);
        if (ssObj == null) {
            return GetKaijuSSDefault();
        }

        KaijuPositionAdjuster adjust = ssObj.AddComponent<KaijuPositionAdjuster>();
        adjust.SSObject = ssObj;
        adjust.KaijuParent = kaijuParent;

        return ssObj;
    }

    GameObject GetKaijuSSDefault() {
        Debug.Log("default kaiju ss data");
        string kaijuMasterId = "11801";
        string path = "SsObjects/Kaiju/" + kaijuMasterId + "_anime_p/" + kaijuMasterId + "_anime_Control";
        ResourceRequest request = Resources.LoadAsync(path);
        if (request == null || request.asset == null) {
            return null;
        }
        GameObject obj = (GameObject)Instantiate(request.asset);
        return obj;
    }

    /// <summary>
    /// Same naming rule as the reveal scene: CharacterMasterId plus a two-digit variation, an
    /// Arms/front/ folder for ids 300000 to 309999, and the fixed 11801 path when the id is
    /// unknown.
    /// </summary>
    public string GetKaijuPath(long kaijuMasterId) {
        string kaijuPath = string.Empty;
        string defaultPath = "SsObjects/Kaiju/";
        string Path_anime_part = "_anime_p/";
        string Path_anime_Control = "_anime_Control";
        int defaultKMId = 11801;

        KaijuMaster matchData = null;
        if (kaijuMasterArray != null) {
            IEnumerable<KaijuMaster> linqData = kaijuMasterArray.Where(x => x.KaijuMasterId == kaijuMasterId);
            if (linqData.Count() > 0) {
                matchData = linqData.First();
            }
        }

        if (matchData != null) {
            long id = matchData.CharacterMasterId;
            long vat = matchData.VariationId;
            string vat2 = string.Format("{0:D2}", vat);

            bool isArm = (id / 10000) == 30;
            string armStr = isArm ? "front/" : "back/";
            defaultPath = isArm ? "SsObjects/Arms/" + armStr : defaultPath;

            kaijuPath = defaultPath + id + vat2 + Path_anime_part + id + vat2 + Path_anime_Control;
        } else {
            kaijuPath = defaultPath + defaultKMId + Path_anime_part + defaultKMId + Path_anime_Control;
        }

        return kaijuPath;
    }

    public int GetCurrentIdx() {
        return currentIdx;
    }

    public void SetCurrentIdx(int idx) {
        currentIdx = idx;
    }

    public UserKaiju GetCurrentUserKaiju() {
        return resultKaijuArray[currentIdx];
    }

    public KaijuMaster GetCurrentKaijuMaster() {
        // Same lookup as SelectKaijuMaster, keyed on the record at currentIdx.
        IEnumerable<KaijuMaster> linqData = kaijuMasterArray.Where(x => x.KaijuMasterId == GetCurrentUserKaiju().KaijuMasterId);
        if (linqData.Count() > 0) {
            return linqData.First();
        }
        return null;
    }

    /// <summary>
    /// Assigning a list arms the item dialog for the next Update while isShowItem is true.
    /// </summary>
    public List<Dictionary<string, long>> ResultItemList {
        set {
            resultItemList = value;
        }
    }

    public List<long> ResultItemOverList {
        set {
            resultItemOverList = value;
        }
    }

    public bool IsShowItem {
        get {
            return isShowItem;
        }
        set {
            isShowItem = value;
        }
    }
}
