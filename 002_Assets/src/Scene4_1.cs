/*
 * Runs the staged reveal of pulled results. SetSSObjData takes the UserKaiju records and master
 * tables and builds animation objects: one per result for a multi-pull, or a single one otherwise.
 * It also picks the rarity effect and skip-button state. Each object is finished later in
 * WaitCreate, once the download list arrives: textures are fetched, the object is parented under
 * SSParentObj, hidden and moved to layer 10. After every expected object has passed through,
 * OnFinish fires once. Callers then step through results with UpdateSSObject and toggle the
 * current object with EnableSSObject and DisableSSObject.
 */
using UnityEngine;
using System.Collections;
using Ixvorio.GProject.Client.Models;
using System.Linq;
using System;
using System.Collections.Generic;

public class Scene4_1 : Scene {

    public Scene4 sceneScript;
    public GameObject SSParentObj;
    public GameObject[] effectObj;
    public GameObject[] multiAnimObj;
    public GameObject[] skipButton;
    public float[] delaySE;
    public GameObject blackObj;

    private UserKaiju[] resultKaijuArray;
    private KaijuMaster[] kaijuMasterArray;
    private KaijuLevelMaster[] kaijuLevelArray;
    private GameObject[] SSObjects;
    private GameObject SSObj;
    /// <summary>
    /// Counts results already revealed, so it runs one ahead of the object on screen; the getters
    /// below read currentIdx - 1.
    /// </summary>
    private int currentIdx;
    public override void Awake() {
    }
    public override void Start() {
    }
    public override void Update() {
    }
    public override void Reset() {
        // Flashes blackObj for 0.2 seconds each time the scene is reset.
        StartCoroutine(ShowStartBlack());
    }
    public IEnumerator ShowStartBlack() {
        blackObj.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        blackObj.SetActive(false);
    }

    /// <summary>
    /// Destroys both the current object and every object of the multi-pull array, skipping null
    /// slots.
    /// </summary>
    void ClearSSobjects() {
        if (SSObj != null) {
            Destroy(SSObj);
        }
        if (SSObjects != null && SSObjects.Length >= 1) {
            foreach (GameObject obj in SSObjects) {
                if (obj != null) {
                    Destroy(obj);
                }
            }
        }
    }

    public override void Release() {
        SoundManager.Instance.StopSE();

        // Rewinds the reveal so the next SetSSObjData starts from the first result again.
        currentIdx = 0;
    }

    public void EnableSSObject() {
        if (SSObj != null) {
            SSObj.SetActive(true);
        }
    }

    public void DisableSSObject() {
        if (SSObj != null) {
            SSObj.SetActive(false);
        }
    }

    public string GetCurrentKaijuName() {
        string result = string.Empty;

        // The shown result is the one before currentIdx; before any reveal this is -1 and an empty
        // name is returned.
        int idx = currentIdx - 1;
        if (idx < 0 || resultKaijuArray.Length <= idx) {
            return result;
        }
        if (sceneScript.CharacterMasterData == null) {
            return result;
        }
        IEnumerable<CharacterMaster> matchData = sceneScript.CharacterMasterData.Where(x => x.CharacterMasterId == resultKaijuArray[idx].CharacterMasterId);
        if (matchData == null || matchData.Count() <= 0) {
            return result;
        }

        return matchData.First().CharacterName;
    }

    /// <summary>
    /// Falls back to element 1 when nothing has been revealed, the master table is empty or no
    /// master matches the record's KaijuMasterId.
    /// </summary>
    public int GetCurrentElementId() {
        int idx = currentIdx - 1;
        if (idx < 0 || resultKaijuArray.Length <= idx) {
            return 1;
        }
        if (kaijuMasterArray == null || kaijuMasterArray.Length <= 0) {
            return 1;
        }
        IEnumerable<KaijuMaster> matchData = kaijuMasterArray.Where(x => x.KaijuMasterId == resultKaijuArray[idx].KaijuMasterId);
        if (matchData == null || matchData.Count() <= 0) {
            return 1;
        }

        return matchData.First().ElementId;
    }

    /// <summary>
    /// Rarity slot of the result being shown, used to pick multiAnimObj, effectObj and the sound
    /// delay.
    /// </summary>
    private int currentRarity;
    /// <summary>
    /// Advances a multi-pull by one result. It hides every rarity animation and destroys the
    /// previous object, then takes the prebuilt object for currentIdx from SSObjects. The object
    /// stays inactive here because WaitCreate deactivated it; EnableSSObject shows it. Once the
    /// last result is taken, the skip buttons swap back to the single-pull state. Calls after the
    /// end do nothing.
    /// </summary>
    public void UpdateSSObject() {
        if (currentIdx < resultKaijuArray.Length) {
            for (int i = 0; i < multiAnimObj.Length; i++) {
                multiAnimObj[i].SetActive(false);
            }

            if (SSObj != null) {
                Destroy(SSObj);
            }

            SSObj = GetKaijuSS(currentIdx);

            currentRarity = GetRareForRank(resultKaijuArray[currentIdx].Rank);
            for (int h = 0; h < multiAnimObj.Length; h++) {
                multiAnimObj[h].SetActive(currentRarity == h ? true : false);
            }
            currentIdx++;

            if (currentIdx >= resultKaijuArray.Length) {
                skipButton[0].SetActive(true);
                skipButton[1].SetActive(false);
            }

        }
    }

    System.Action OnFinish = null;
    /// <summary>
    /// Entry point for a new result set. It stores the arrays and callback, then returns early
    /// without building anything if the first record has no matching KaijuMaster. kaijuSetupCounter
    /// is set to the result count before any object is created, so each WaitCreate run can count
    /// down toward OnFinish.
    /// </summary>
    public void SetSSObjData(UserKaiju[] result, KaijuMaster[] masterArray, KaijuLevelMaster[] levelArray, Action onFinish) {
        ClearSSobjects();
        OnFinish = onFinish;
        resultKaijuArray = result;
        kaijuMasterArray = masterArray;
        kaijuLevelArray = levelArray;

        KaijuMaster km = SelectKaijuMaster(resultKaijuArray[0].KaijuMasterId);
        if (km == null) {
            return;
        }

        kaijuSetupCounter = resultKaijuArray.Length;

        if (SSObjects != null) {
            foreach (GameObject obj in SSObjects) {
                if (obj != null) {
                    Destroy(obj);
                }
            }
        }

        int rare = 0;
        if (resultKaijuArray.Length > 1) {
            //一体目の演出が単発用と異なるのでスキップボタンが演出完了まで表示されない、
            //とりあえず演出完了まで表示しないようにしておく
            skipButton[0].SetActive(false);
            skipButton[1].SetActive(true);

            // A multi-pull always enables effectObj slot 5 instead of a rarity-based one. If
            // effectObj has fewer than six entries, no effect is enabled.
            rare = DEFAULT_RARE;
            SSObjects = CreatekaijuSSWithArray();
            SSObj = SSObjects[0];
            // Reads currentIdx, which is expected to be 0 here after Release, so the first
            // result's rarity animation is shown.
            currentRarity = GetRareForRank(resultKaijuArray[currentIdx].Rank);
            for (int i = 0; i < multiAnimObj.Length; i++) {
                multiAnimObj[i].SetActive(currentRarity == i ? true : false);
            }
        } else {
            skipButton[0].SetActive(true);
            skipButton[1].SetActive(false);

            if (SSObj != null) {
                Destroy(SSObj);
            }
            SSObj = CreateKaijuSS(km.KaijuMasterId);

            // The single-pull path shows the rarity effect directly and schedules the rarity
            // sound; the multi-pull path plays no sound here.
            rare = GetRareForRank(resultKaijuArray[0].Rank);
            currentRarity = rare;
            SetKaijuSE();
        }
        for (int r = 0; r < effectObj.Length; r++) {
            effectObj[r].SetActive(rare == r ? true : false);
        }
        // Marks the first result as revealed, so the next UpdateSSObject moves on to the second
        // one.
        currentIdx++;
    }

    private void SetKaijuSE() {
        // Schedules PlayKaijuSE by name after the per-rarity delay. A rarity with no delaySE entry
        // plays nothing.
        if (0 <= currentRarity && currentRarity < delaySE.Length) {
            Invoke("PlayKaijuSE", delaySE[currentRarity]);
        }
    }

    private void PlayKaijuSE() {
        string kaijuSEId = string.Empty;
        // currentRarity is read when the delayed call fires, not when it was scheduled. rare5 and
        // any other value give an empty sound id.
        switch (currentRarity) {
            case (int)kobanzameGachaResultForm.rare1:
                kaijuSEId = "70001";
                break;
            case (int)kobanzameGachaResultForm.rare2:
                kaijuSEId = "70002";
                break;
            case (int)kobanzameGachaResultForm.rare3:
                kaijuSEId = "70003";
                break;
            case (int)kobanzameGachaResultForm.rare4:
                kaijuSEId = "70004";
                break;
            default:
                kaijuSEId = string.Empty;
                break;
        }

        SoundManager.Instance.PlaySE(kaijuSEId);
    }

    /// <summary>
    /// Maps rank thresholds to rarity slots. Rank 0 or below becomes rare1, rank 3 becomes rare3,
    /// and anything above 4 (such as 7) becomes rare5.
    /// </summary>
    private int GetRareForRank(int rank) {
        const int rare1Rank = 1;
        const int rare2Rank = 2;
        const int rare3Rank = 3;
        const int rare4Rank = 4;
        int res = 0;
        if (rank <= rare1Rank) {
            res = (int)kobanzameGachaResultForm.rare1;
        } else if (rank <= rare2Rank) {
            res = (int)kobanzameGachaResultForm.rare2;
        } else if (rank <= rare3Rank) {
            res = (int)kobanzameGachaResultForm.rare3;
        } else if (rank <= rare4Rank) {
            res = (int)kobanzameGachaResultForm.rare4;
        } else {
            res = (int)kobanzameGachaResultForm.rare5;
        }
        return res;
    }

    public GameObject[] CreatekaijuSSWithArray() {
        GameObject[] objArray = new GameObject[resultKaijuArray.Length];

        for (int k = 0; k < resultKaijuArray.Length; k++) {

            GameObject ssObj = CreateKaijuSS(k);

            objArray[k] = ssObj;

        }

        return objArray;
    }

    const int DEFAULT_RARE = 5;

    /// <summary>
    /// Builds from the master's own id when one is found; otherwise it passes the record's id on
    /// unchanged, and GetKaijuPath then picks the fallback path.
    /// </summary>
    GameObject CreateKaijuSS(int idx) {
        KaijuMaster km = SelectKaijuMaster(resultKaijuArray[idx].KaijuMasterId);
        if (km == null) {
            return CreateKaijuSS(resultKaijuArray[idx].KaijuMasterId);
        }

        return CreateKaijuSS(km.KaijuMasterId);
    }

    /// <summary>
    /// Reading request.asset waits for the load to finish. If the asset is missing, the fallback
    /// model is used instead. The local SSObj shadows the field of the same name. Finishing is
    /// deferred to WaitCreate, which starts once the download list callback runs.
    /// </summary>
    public GameObject CreateKaijuSS(long kaijuMasterId) {
        string path = GetKaijuPath(kaijuMasterId);

        ResourceRequest request = Resources.LoadAsync(path);
        GameObject SSObj;
        if (request == null || request.asset == null) {
            SSObj = GetKaijuSSDefault();
        } else {
            SSObj = (GameObject)Instantiate(request.asset);
        }

        SceneManager.ComManager.GetDownLoadList((res) => {
            StartCoroutine(WaitCreate(SSObj, res));
        });
        if (SSObj == null) {
            return GetKaijuSSDefault();
        }

        return SSObj;
    }

    /// <summary>
    /// Returns a prebuilt multi-pull object by index; valid only after CreatekaijuSSWithArray has
    /// filled SSObjects.
    /// </summary>
    public GameObject GetKaijuSS(int idx) {
        return SSObjects[idx];
    }

    /// <summary>
    /// The path is built from the master's CharacterMasterId followed by VariationId padded to two
    /// digits. For example, id 12345 with variation 1 gives
    /// SsObjects/Kaiju/1234501_anime_p/1234501_anime_Control. Ids from 300000 to 309999 divide to
    /// 30 and use SsObjects/Arms/front/ instead. armStr only matters on that branch, and an unknown
    /// id uses the fixed 11801 path.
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

    public GameObject GetKaijuSS(long kaijuMasterId) {
        string path = GetKaijuPath(kaijuMasterId);

        ResourceRequest request = Resources.LoadAsync(path);
        if (request == null || request.asset == null) {
            return GetKaijuSSDefault();
        }
        GameObject SSObj = (GameObject)Instantiate(request.asset);

        SceneManager.ComManager.GetDownLoadList((res) => {
            StartCoroutine(WaitCreate(SSObj, res));
        });
        if (SSObj == null) {
            return GetKaijuSSDefault();
        }

        return SSObj;
    }

    /// <summary>
    /// Result objects still waiting for WaitCreate; -1 means no set is pending.
    /// </summary>
    int kaijuSetupCounter = -1;
    IEnumerator WaitCreate(GameObject SSObj, Dictionary<string, DownloadList2Master> downloadList) {
        if (SSObj == null) {
            yield return null;
        }
        // Polls every frame until the parts root component exists in the object's children.
        while (SSObj.GetComponentInChildren<Script_SpriteStudio_PartsRoot>() == null) {
            yield return null;
        }

        Script_SpriteStudio_PartsRoot[] scripts = SSObj.GetComponentsInChildren<Script_SpriteStudio_PartsRoot>();
        Material[] TableMaterial = scripts[0].TableMaterial;

        // Material names lose their last four characters, and duplicates collapse. A name like
        // body_mat becomes body, which must match a key in the download list and later a texture
        // name.
        string[] nameList = TableMaterial.Select(x => x.name.Remove(x.name.Length - 4)).ToArray();
        nameList = (new HashSet<string>(nameList)).ToArray();

        var Downloader = GetComponentInParent<AssetBundleDownloader>();
        var dlDic = downloadList;
        foreach (var n in nameList) {
            if (dlDic.ContainsKey(n)) {
                var dl = dlDic[n];
                // Each downloaded texture is assigned to every material whose trimmed name equals
                // the texture name.
                Downloader.GetTextureSS(dl, (res) => {
                    foreach (Material m in TableMaterial) {
                        if (res.name == m.name.Remove(m.name.Length - 4)) {
                            m.mainTexture = res;
                        }
                    }
                });
            }
        }

        // Parenting, scaling and the position adjuster happen only here, after the component wait,
        // which is why the finished object comes back inactive.
        SSObj.transform.parent = SSParentObj.transform;
        SSObj.transform.localScale = GameConst.VEC3_ONE;

        KaijuPositionAdjuster adjust = SSObj.AddComponent<KaijuPositionAdjuster>();
        adjust.SSObject = SSObj;
        adjust.KaijuParent = SSParentObj;

        SSObj.SetActive(false);

        kaijuSetupCounter--;
        GameObject[] parts = SSObj.GetChildren(true);
        foreach (GameObject part in parts) {
            part.layer = 10;
        }
        SSObj.layer = 10;
        // Only the run that brings the counter to exactly 0 calls OnFinish; resetting it to -1
        // keeps later runs from firing it again.
        if (kaijuSetupCounter == 0 && OnFinish != null) {
            kaijuSetupCounter = -1;
            OnFinish();
        }
    }

    /// <summary>
    /// Last-resort model under the fixed 11801 path; returns null if even that is missing.
    /// </summary>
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
    /// Linear search by KaijuMasterId; the first match wins.
    /// </summary>
    KaijuMaster SelectKaijuMaster(long kaijuMasterId) {
        foreach (KaijuMaster tmpKaijuMaster in kaijuMasterArray) {
            if (kaijuMasterId == tmpKaijuMaster.KaijuMasterId) {
                return tmpKaijuMaster;
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the level row whose attribute and level both match.
    /// </summary>
    KaijuLevelMaster SelectLevelMaster(int level, int attributeId) {
        foreach (KaijuLevelMaster tmpKaijuLevel in kaijuLevelArray) {
            if (tmpKaijuLevel.AttributeId == attributeId &&
                tmpKaijuLevel.Level == level) {
                return tmpKaijuLevel;
            }
        }
        return null;
    }
}
