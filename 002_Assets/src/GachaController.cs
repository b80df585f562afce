/*
 * Builds and runs a gacha screen. Initialize waits for the kaiju master dictionary, then groups
 * gacha masters into three tabs, keeping those open now and not removed by account age or used-up
 * roll limits. It also builds lookup tables of recommend and hit entries and gacha monsters per
 * gacha, and starts the banner and skill icon atlas builds. Tab clicks and the arrow buttons pick
 * an entry of currentDispGachaMasterList. ChangeDispGacha then updates the banner, text, recommend
 * rotation and, once limitbox allows, the buttons. After the first recommend icon atlas is ready,
 * a coroutine shows the next recommended kaiju every eight seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Models.Gacha;

public class GachaController : MonoBehaviour
{
    /// <summary>
    /// Key suffix in recommendmasterDic: "id-1" holds the Recommend entries of a gacha and "id-2"
    /// its Hit entries, as built in Initialize.
    /// </summary>
    public const int RECOMMEND_ID_ALL = 1;
    public const int RECOMMEND_ID_LISTONLY = 2;

    /// <summary>
    /// Seconds UpdatetWithCoroutine waits between recommend kaiju changes.
    /// </summary>
    const float KAIJU_CHENGE_TIME = 8f;

    [SerializeField] GachaTopKaijuController topKaiju;
    [SerializeField] GachaKaijuListController kaijuList;
    [SerializeField] Scene4 scene4;
    [SerializeField] Tab gachaTab;
    [SerializeField] GameObject gachaTopObjects;
    [SerializeField] GameObject kaijuListObjects;
    [SerializeField] GachaBannerController gachaBannerController;
    [SerializeField] Dialog2 gachaDetailDialog;
    [SerializeField] UILabel gachaDetailLabel;
    [SerializeField] GameObject gachaBtnOneObj;
    [SerializeField] GameObject gachaBtnObj;
    [SerializeField] UILabel gachaNumLabel;
    [SerializeField] UILabel gachaNumLabelOnOneButton;
    [SerializeField] UILabel itemNumLabel;
    [SerializeField] UILabel itemNumLabelOne;
    [SerializeField] UISprite[] itemSprites;
    [SerializeField]
    UILabel canRollNumLabel;
    [SerializeField]
    GameObject canRollNumObj;
    [SerializeField]
    GameObject kaijuListBtnObj;
    [SerializeField]
    GameObject kaijuViewObj;
    [SerializeField]
    LimitBox limitbox;

    [SerializeField]
    GameObject[] arrowObjs;

    private float timerForKaijuChenge = 0f;
    /// <summary>
    /// Keyed by tab index 0 to 2. A value is null when that tab has no open gacha, so readers must
    /// check for null before use.
    /// </summary>
    private Dictionary<int, List<GachaMaster>> gachaMasterDic = new Dictionary<int, List<GachaMaster>>();
    /// <summary>
    /// Keyed by "GachaMasterId-suffix", for example "30-1", with one pair of keys for each gacha
    /// master passed to Initialize.
    /// </summary>
    private Dictionary<string, List<GachaRecommendMaster>> recommendmasterDic = new Dictionary<string, List<GachaRecommendMaster>>();
    private List<GachaMaster> currentDispGachaMasterList = new List<GachaMaster>();
    private List<GachaRecommendMaster> currentDispRecommendMasterList = new List<GachaRecommendMaster>();
    /// <summary>
    /// Empty until the kaiju master callback runs, and UpdatetWithCoroutine waits until it has
    /// entries.
    /// </summary>
    private Dictionary<long, KaijuMaster> allKaijuMasters = new Dictionary<long, KaijuMaster>();
    /// <summary>
    /// Keyed by GachaMasterId and read by OpenKaijuList for the gacha currently shown.
    /// </summary>
    private Dictionary<long, List<GachaMonsterMaster>> gachaMonsterMasterDic = new Dictionary<long, List<GachaMonsterMaster>>();
    public Texture2D skillIconAtlas { get; private set; }
    /// <summary>
    /// Assigned only when the texture packing coroutine reports its UV map, so it stays null until
    /// then even though skillIconAtlas already exists.
    /// </summary>
    public Dictionary<string, Rect> skillIconUvMap { get; private set; }

    /// <summary>
    /// Position in currentDispRecommendMasterList of the next kaiju to show, and wraps to 0 after
    /// the last entry.
    /// </summary>
    private int recommendIndex;
    private int gachaIndex;
    /// <summary>
    /// Makes sure the rotation coroutine and onFinish start only once, even if the atlas callback
    /// runs again.
    /// </summary>
    bool isFirst = true;
    private GachaMaster CurrentGachaMaster = null;
    /// <summary>
    /// Blocks repeated OpenKaijuList calls until the list setup callback clears it.
    /// </summary>
    bool isOnOpen = false;

    public void Start()
    {
    }

    /// <summary>
    /// All setup runs inside the kaiju master callback, so the dictionaries are filled only after
    /// it fires. onFinish is called only later, after the recommend icon atlas callback on the
    /// first run.
    /// </summary>
    public void Initialize(GachaMaster[] gachaMasters, GachaMonsterMaster[] gachaMonsterMasters, GachaRecommendMaster[] recommendMasters, GachaLimitedOpenMaster[] gachaLimitedOpenMasters, DownloadList2Master[] downloadListMasters, Action onFinish = null)
    {
        gachaTab.SetIdx(0);
        DialogManager.AddDialog(gachaDetailDialog);

        SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary(kaiju =>
        {
            // New dictionaries are made on each run, so calling Initialize again does not cause
            // duplicate-key Add failures from the previous data.
            gachaMasterDic = new Dictionary<int, List<GachaMaster>>();
            recommendmasterDic = new Dictionary<string, List<GachaRecommendMaster>>();
            gachaMonsterMasterDic = new Dictionary<long, List<GachaMonsterMaster>>();

            var allRecommend = new List<GachaRecommendMaster>();

            // Tab indexes 0, 1 and 2, each filtered through GetGachaListByTabType.
            for (int i = 0; i < 3; i++)
            {
                var gachas = GetGachaListByTabType(gachaMasters, gachaLimitedOpenMasters, i);
                gachaMasterDic.Add(i, gachas);

                // Only for tab 0: pairs every listed gacha with every recommend master and keeps
                // matching GachaMasterId. allRecommend therefore holds entries of both recommend
                // types, but only for open tab-0 gachas.
                if (i == 0 && gachas != null)
                    allRecommend.AddRange(
                        gachas.SelectMany(k => recommendMasters, (t, recomendMas) => new { gachaMas = t, recomendMas = recomendMas })
                                .Where(a => a.recomendMas.GachaMasterId == a.gachaMas.GachaMasterId)
                                .Select(a => a.recomendMas));
            }
            var bannerTextureUrlList = new List<string>();
            foreach (var gachaList in gachaMasterDic.Values)
            {
                if (gachaList == null)
                    continue;
                // Collects the banner image path of every gacha listed on any tab, so the banner
                // atlas covers all tabs.
                bannerTextureUrlList.AddRange(gachaList.Select(x => x.ImgPath03));
            }
            StartCoroutine(gachaBannerController.CreateBannerAtlas(bannerTextureUrlList));

            var allKaijuId = new List<KaijuMaster>();
            var recommendKaijuIdList = new List<long>();
            // Goes over every gacha master passed in, including those filtered out of the tabs. A
            // GachaMasterId that appears twice makes the dictionary Add calls throw.
            foreach (var gachaMas in gachaMasters)
            {
                var recommendsData = recommendMasters
                    .Where(x => x.GachaMasterId == gachaMas.GachaMasterId)
                    .ToList();

                var recommends = recommendsData
                    .Where(x => x.RecommendType == (int)eGachaRecommendType.Recommend)
                    .ToList();
                var hits = recommendsData
                    .Where(x => x.RecommendType == (int)eGachaRecommendType.Hit)
                    .ToList();

                // Example: gacha 30 gets "30-1" with its Recommend-type rows and "30-2" with its
                // Hit-type rows. Either list may be empty.
                recommendmasterDic.Add(string.Format("{0}-{1}", gachaMas.GachaMasterId, RECOMMEND_ID_ALL), recommends.ToList());
                recommendmasterDic.Add(string.Format("{0}-{1}", gachaMas.GachaMasterId, RECOMMEND_ID_LISTONLY), hits.ToList());

                var gachaMonster = gachaMonsterMasters
                    .Where(x => x.GachaMasterId == gachaMas.GachaMasterId)
                    .ToList();
                gachaMonsterMasterDic.Add(gachaMas.GachaMasterId, gachaMonster);

                // The kaiju[id] indexer throws if a gacha monster refers to a KaijuMasterId
                // missing from the dictionary.
                var gachaKaiju = gachaMonster
                    .Select(gachaMons => gachaMons.KaijuMasterId)
                    .Select(id => kaiju[id]);

                allKaijuId.AddRange(gachaKaiju);
                recommendKaijuIdList.AddRange(recommends.Select(x => x.KaijuMasterId).Distinct());
            }

            // Distinct removes kaiju that appear in more than one gacha, so each skill icon is
            // requested once.
            var kaijuMasterOnGacha = allKaijuId.Distinct().ToList();
            CreateSkillIconAtlas(kaijuMasterOnGacha, downloadListMasters);

            allKaijuMasters = kaiju;

            // The tab action is set before ChengeTab(0). If tab 0 has no open gacha, ChengeTab
            // returns without showing anything.
            gachaTab.SetAction(OnClickTab);
            ChengeTab(0);

            kaijuList.CreateRecommndKaijuIconAtlas(allRecommend, () =>
            {
                if (!isFirst) return;
                StartCoroutine(UpdatetWithCoroutine());

                isFirst = false;

                if (onFinish != null) onFinish();
            });
        });
        return;
    }

    /// <summary>
    /// Returns null, not an empty list, when no gacha of the tab is inside its StartTime to EndTime
    /// window. Without server time, the local clock moved back nine hours is used.
    /// </summary>
    private List<GachaMaster> GetGachaListByTabType(IEnumerable<GachaMaster> allGachaMaster, ICollection<GachaLimitedOpenMaster> allGachaLimitedOpenMaster, int tabIndex)
    {
        var now = DateTime.Now.AddHours(-9);
        if (SceneManager.ComManager != null && SceneManager.ComManager.User != null)
            now = SceneManager.ComManager.User.CurrentServerTime.ToLocalTime();

        var currentGachaMastersList = allGachaMaster
            .Where(x => x.GachaTabType == tabIndex)
            .Where(x => x.StartTime <= now)
            .Where(x => x.EndTime >= now)
            .ToList();
        if (!currentGachaMastersList.Any())
            return null;

        var user = scene4.user;
        // Without limited-open rows or a user, the time-filtered list is returned as is and not
        // sorted by SortId.
        if (allGachaLimitedOpenMaster == null || allGachaLimitedOpenMaster.Count <= 0 || user == null)
            return currentGachaMastersList;

        var rollableGachaMasters = new List<GachaMaster>();

        //user登録日から解放ガチャ取得のブロック
        var durationTime = (now - user.Created);
        foreach (var mas in currentGachaMastersList)
        {
            // A gacha is dropped when any of its limited-open rows has OpenDay at or below the
            // account age. Example: at 5 days, a row with OpenDay 3 drops it and a row with
            // OpenDay 7 keeps it.
            var limitedGachas = allGachaLimitedOpenMaster
                .Where(x => x.GachaMasterId == mas.GachaMasterId && x.OpenDay <= durationTime.Days);
            if (limitedGachas.Any()) continue;

            //残り回数
            var userRollLimit = scene4.userRollLimit;
            // Gachas without an entry in userRollLimit are kept. Those with 0 or fewer remaining
            // rolls are dropped.
            if (userRollLimit.ContainsKey(mas.GachaMasterId) && userRollLimit[mas.GachaMasterId] <= 0)
                continue;

            rollableGachaMasters.Add(mas);
        }
        // Ascending SortId.
        rollableGachaMasters.Sort((gacha1, gacha2) => gacha1.SortId - gacha2.SortId);

        return rollableGachaMasters;
    }

    /// <summary>
    /// Finds the asset bundles named "skill_" plus each kaiju's first skill icon file, and packs
    /// them into one 2048x2048 RGBA4444 texture while skillIconUvMap is filled later.
    /// </summary>
    private void CreateSkillIconAtlas(List<KaijuMaster> kaijuMasterOnGacha, DownloadList2Master[] downloadListMasters)
    {
        SceneManager.sceneManager.CacheMaster.GetSkillListMasterDictionary(skillListDic =>
        {
            var skillNameList = new List<string>();
            foreach (var km in kaijuMasterOnGacha)
            {
                // Throws if a kaiju's SkillListId is missing from the skill list dictionary. Kaiju
                // without an icon file name are skipped.
                var skillListMas = skillListDic[km.SkillListId];
                if (string.IsNullOrEmpty(skillListMas.SkillIconFileName0))
                    continue;
                skillNameList.Add(string.Format("skill_{0}", skillListMas.SkillIconFileName0));
            }

            // A HashSet keeps a download entry shared by several kaiju from being packed twice.
            var selectedDownloadLists = new HashSet<DownloadList2Master>();
            foreach (var name in skillNameList)
            {
                foreach (var list in downloadListMasters)
                {
                    if (list.DlcId == name)
                        selectedDownloadLists.Add(list);
                }
            }

            var downloader = gameObject.GetComponentInParent<AssetBundleDownloader>();
            skillIconAtlas = new Texture2D(2048, 2048, TextureFormat.RGBA4444, false);
            StartCoroutine(TexPack.makeTexturePackFromAssetBundle(selectedDownloadLists, skillIconAtlas, downloader,
                uv => { skillIconUvMap = uv; }));
        });
    }

    /// <summary>
    /// Polls each frame until both dictionaries have entries, then calls ChangeRecommendKaiju every
    /// eight seconds in an endless loop.
    /// </summary>
    public IEnumerator UpdatetWithCoroutine()
    {
        while (allKaijuMasters == null || gachaMasterDic == null
            || !allKaijuMasters.Any() || !gachaMasterDic.Any())
        {
            yield return null;
        }

        while (true)
        {
            yield return new WaitForSeconds(KAIJU_CHENGE_TIME);
            ChangeRecommendKaiju();
        }
    }

    /// <summary>
    /// Does nothing when the current gacha has no recommend entries. Otherwise it shows the entry
    /// at recommendIndex and moves on. Example: with 3 entries, showing index 2 sets the index back
    /// to 0.
    /// </summary>
    private void ChangeRecommendKaiju()
    {
        if (currentDispRecommendMasterList.Count == 0)
            return;

        var currentKaiju = allKaijuMasters[currentDispRecommendMasterList[recommendIndex].KaijuMasterId];
        var currentGachaMas = currentDispGachaMasterList[gachaIndex];
        // The last argument is true only for gachas whose tab type is 1.
        StartCoroutine(topKaiju.ChengeKaiju(currentKaiju, currentGachaMas.EffectType, currentGachaMas.GachaTabType == 1));

        recommendIndex++;
        if (recommendIndex >= currentDispRecommendMasterList.Count)
            recommendIndex = 0;
    }

    public void OnClickTab()
    {
        var index = gachaTab.GetIdx();
        ChengeTab(index);
    }

    private void ChengeTab(int index)
    {
        // Checks before assigning, so a tab with no open draws keeps the previous tab's
        // currentDispGachaMasterList and its rotation.
        var gachaList = gachaMasterDic[index];
        if (gachaList == null)
            return;
        currentDispGachaMasterList = gachaList;

        // Both indexes restart, so a new tab always opens on its first gacha and first recommend
        // kaiju.
        gachaIndex = 0;
        recommendIndex = 0;
        StartCoroutine(ChangeDispGacha(currentDispGachaMasterList[gachaIndex]));
        // The kaiju list button appears only on the COMMON tab.
        kaijuListBtnObj.SetActive(index == (int)eGachaType.COMMON);
        // The arrows appear only when the tab has more than one gacha to switch between.
        var isActiveArrow = (currentDispGachaMasterList.Count > 1);
        foreach (var arrowObj in arrowObjs)
        {
            arrowObj.SetActive(isActiveArrow);
        }
    }

    public void ChangeToNextGacha()
    {
        gachaIndex++;
        // Wraps forward. Example: with 3 gachas, index 2 moves to 0.
        if (gachaIndex >= currentDispGachaMasterList.Count)
            gachaIndex = 0;

        StartCoroutine(ChangeDispGacha(currentDispGachaMasterList[gachaIndex]));
    }

    public void ChangeToPrevGacha()
    {
        gachaIndex--;
        // Wraps backward. Example: with 3 gachas, index 0 moves to 2.
        if (gachaIndex < 0)
            gachaIndex = currentDispGachaMasterList.Count - 1;

        StartCoroutine(ChangeDispGacha(currentDispGachaMasterList[gachaIndex]));
    }

    private IEnumerator ChangeDispGacha(GachaMaster gachaMaster)
    {
        recommendIndex = 0;
        // The key is the gacha id, a dash and the int value of eGachaRecommendType.Recommend. The
        // indexer below throws if that key is not in recommendmasterDic.
        string recommendKey = string.Format("{0}", gachaMaster.GachaMasterId);
        recommendKey += "-" + (int)eGachaRecommendType.Recommend;
        currentDispRecommendMasterList = recommendmasterDic[recommendKey];
        // Shows the first recommend kaiju right away instead of after eight seconds. This leaves
        // recommendIndex at 1, or 0 when the list has one entry.
        ChangeRecommendKaiju();
        timerForKaijuChenge = 0f;

        // OpenKaijuList and NotEnoughDialog read this, so they depend on a gacha having been shown
        // first.
        CurrentGachaMaster = gachaMaster;

        StartCoroutine(gachaBannerController.ChengeBanner(gachaMaster, gachaMaster.EndTime, scene4));
        gachaDetailLabel.text = gachaMaster.TextLong;

        // The buttons are set up only after limitbox reports isCheckOk. The banner and text above
        // update without waiting for it.
        while (!limitbox.isCheckOk)
            yield return null;

        SetupGachaButton(gachaMaster);
        // Both buttons are checked in parallel, and each one polls the item count on its own.
        StartCoroutine(CheckCanRoll(gachaBtnOneObj.GetComponent<UIButton>(), gachaMaster));
        StartCoroutine(CheckCanRoll(gachaBtnObj.GetComponent<UIButton>(), gachaMaster));

        // Variable gachas show "1" on the single button. Other gachas show their fixed RollCount.
        gachaNumLabelOnOneButton.text = gachaMaster.IsVariable == 1 ? "1" : gachaMaster.RollCount.ToString();
    }

    List<GachaRecommendMaster> GetAllRecommend(GachaMaster gachaMaster)
    {
        // Copies the current Recommend list so that adding the Hit entries does not change the
        // list the rotation is using.
        var list = new List<GachaRecommendMaster>(currentDispRecommendMasterList);
        string listKey = string.Format("{0}-{1}", gachaMaster.GachaMasterId, (int)eGachaRecommendType.Hit);
        if (recommendmasterDic.ContainsKey(listKey))
            list.AddRange(recommendmasterDic[listKey]);

        return list;
    }


    public void OpenKaijuList()
    {
        if (isOnOpen) return;
        isOnOpen = true;

        // Needs CurrentGachaMaster to be set by ChangeDispGacha. The screen switches to the list
        // only in the setup callback, and isOnOpen is cleared only there.
        kaijuList.SetupKaijuList(GetAllRecommend(CurrentGachaMaster), gachaMonsterMasterDic[CurrentGachaMaster.GachaMasterId], this, CurrentGachaMaster, () =>
        {
            isOnOpen = false;
            gachaTopObjects.SetActive(false);
            kaijuViewObj.SetActive(false);
            kaijuListObjects.SetActive(true);
            kaijuList.OnChengeTab();
        });
    }

    /// <summary>
    /// Undoes the visibility changes made in the OpenKaijuList callback.
    /// </summary>
    public void CloseKaijuList()
    {
        gachaTopObjects.SetActive(true);
        kaijuViewObj.SetActive(true);
        kaijuListObjects.SetActive(false);
        kaijuList.OnCloseKaijuList();
    }


    public void OpenGachaDetailDialog()
    {
        DialogManager.ShowDialogAtName(gachaDetailDialog.DialogName);
    }

    public void CloseGachaDetailDialog()
    {
        DialogManager.CloseDialogAtName(gachaDetailDialog.DialogName);
    }


    void SetupGachaButton(GachaMaster master)
    {
        const int POS_X = 145;
        const int ONECOST_POS_X = -145;
        const int POS_Y = -390;

        string gachaItemId = master.ItemMasterId.ToString();
        string gachaPrice = master.Price.ToString();
        itemNumLabelOne.text = gachaPrice;

        // Variable gachas show two buttons at x -145 and 145. Example: Price 50 with a maximum of
        // 10 rolls gives a total label "500" and a count label "10". Fixed gachas show one centred
        // button.
        if (master.IsVariable == (int)eGachaIsVariable.Variable)
        {
            gachaBtnObj.SetActive(true);
            gachaBtnObj.transform.localPosition = new Vector3(POS_X, POS_Y);
            gachaBtnOneObj.transform.localPosition = new Vector3(ONECOST_POS_X, POS_Y);
            int rollCount = scene4.GetMaxRollCount(master);
            var itemQuantityAll = (master.Price * rollCount).ToString();
            itemNumLabel.text = itemQuantityAll;
            gachaNumLabel.text = rollCount.ToString();
        }
        else
        {
            gachaBtnObj.SetActive(false);
            gachaBtnOneObj.transform.localPosition = new Vector3(0, POS_Y);
        }

        foreach (var itemSprite in itemSprites)
        {
            // The sprite name is the item master id as text, so the atlas sprites are named by
            // item id.
            itemSprite.spriteName = gachaItemId;
        }
    }

    public void ExecGacha()
    {
        // Passes false. ExecGachaOne below passes true, and CheckCanRoll decides which one a
        // button gets.
        scene4.ExeGacha(currentDispGachaMasterList[gachaIndex], false);
    }

    public void ExecGachaOne()
    {
        scene4.ExeGacha(currentDispGachaMasterList[gachaIndex], true);
    }


    /// <summary>
    /// Polls GetItemNum every frame until it stops returning -1, then sets the button's click
    /// action, the held-count label and the enabled look.
    /// </summary>
    public IEnumerator CheckCanRoll(UIButton gachaButton, GachaMaster master)
    {
        const int SHIFRPOS_X = 145;
        const int MASTER_COMMON = 0;

        long holdCount = -1;
        while (holdCount == -1)
        {
            holdCount = scene4.GetItemNum(master.ItemMasterId);
            yield return null;
        }

        var messageType = GetGachaErrorMessageType(master);
        switch (messageType)
        {
            case (int)eGachaErrotType.NOITEM:
            case (int)eGachaErrotType.LACKITEM:
                // EventDelegate.Set replaces the button's earlier handlers, so a handler left from
                // the previous gacha does not remain.
                EventDelegate.Set(gachaButton.onClick, () => { NotEnoughDialog(); });
                break;
            case (int)eGachaErrotType.ROLLOVER:
                EventDelegate.Set(gachaButton.onClick, () => { KaijuOverDialog(); });
                break;
            default:
                // For a variable gacha, only the button named "ButtonGacha_Once" gets
                // ExecGachaOne. Every other case gets ExecGacha.
                EventDelegate.Set(gachaButton.onClick, (master.IsVariable == (int)eGachaIsVariable.Variable && gachaButton.name == "ButtonGacha_Once") ? new EventDelegate(ExecGachaOne) : new EventDelegate(ExecGacha));
                break;
        }
        canRollNumObj.SetActive(true);
        // The counter moves to x 145 for variable gachas, above the right-hand button, and to 0
        // otherwise.
        var transCanRollObj = (master.IsVariable == 1) ? SHIFRPOS_X : 0;
        canRollNumObj.transform.SetLocalPositionX(transCanRollObj);

        int rollNum = master.RollCount;
        int masterId = master.GachaMasterId;
        int masterType = master.GachaTabType;
        canRollNumLabel.text = "現在所持数：" + holdCount;

        Dictionary<int, int> limit = scene4.userRollLimit;
        var api = master.ApiMethod;

        // The enabled state comes from the master's RollCount, not from the user's remaining
        // limit. The remaining limit only changes the label text.
        if (rollNum > 0)
        {
            // The listed limited API methods with a userRollLimit entry show the remaining run
            // count instead of the held item count.
            if ((api == "RollBeginner" || api == "RollLimit" || api == "RollLimitDay" || api == "RollLimitBonus" || api == "RollLimitDayBonus" || api == "RollBeginnerBonus")
                && limit.ContainsKey(masterId))
            {
                canRollNumLabel.text = "残り実行回数" + limit[masterId] + "回";
            }
            else
            {
                // Common-tab gachas without a limit hide the counter. Other tabs keep showing the
                // held item count.
                if (masterType == MASTER_COMMON)
                {
                    canRollNumObj.SetActive(false);
                }
            }

            gachaButton.isEnabled = true;

            var widgets = gachaButton.GetComponentsInChildren<UIWidget>(true);
            foreach (var w in widgets)
            {
                w.color = Color.white;
                var label = w as UILabel;
                if (label == null)
                    continue;

                var col = label.effectColor;
                // Sets the label effect alpha back to 1, undoing the 0 set in the disabled branch,
                // because the same button is reused across gachas.
                label.effectColor = new Color(col.r, col.g, col.b, 1f);
            }
        }
        else if (rollNum <= 0)
        {
            gachaButton.isEnabled = false;

            if ((api == "RollBeginner" || api == "RollLimit" || api == "RollLimitDay" || api == "RollLimitBonus" || api == "RollLimitDayBonus" || api == "RollBeginnerBonus")
                            && limit.ContainsKey(masterId))
            {
                canRollNumLabel.text = "残り実行回数:[ff0000]上限に到達しました！[-]";
            }
            else
            {
                if (masterType == MASTER_COMMON)
                {
                    canRollNumObj.SetActive(false);
                }
            }

            var widgets = gachaButton.GetComponentsInChildren<UIWidget>(true);
            foreach (var w in widgets)
            {
                w.color = Color.gray;
                var label = w as UILabel;
                if (label == null)
                    continue;

                var col = label.effectColor;
                // Alpha 0 hides the label effect on the greyed-out button.
                label.effectColor = new Color(col.r, col.g, col.b, 0f);
            }
        }
    }


    /// <summary>
    /// rollNum is the roll count for the gacha, and reachableNum is the count the held items allow.
    /// Variable gachas check rollNum first, so 0 rolls reports ROLLOVER even when items also run
    /// short.
    /// </summary>
    private int GetGachaErrorMessageType(GachaMaster gacha)
    {
        int rollNum = scene4.GetRollCount(gacha);
        int reachableNum = scene4.GetRollCount(gacha, scene4.GetItemNum(gacha.ItemMasterId));

        if (gacha.IsVariable == (int)eGachaIsVariable.Variable)
        {
            if (rollNum == 0)
                return (int)eGachaErrotType.ROLLOVER;
            if (reachableNum == 0)
                return (int)eGachaErrotType.LACKITEM;
        }
        else
        {
            // Fixed gachas never report ROLLOVER, only NOITEM when the held items allow no roll.
            if (reachableNum == 0)
                return (int)eGachaErrotType.NOITEM;
        }

        return (int)eGachaErrotType.NONE;
    }

    //回数オーのとき
    public void KaijuOverDialog()
    {
        DialogManager.ShowDialogAtName("BoxLimitDialog");
    }

    public void NotEnoughDialog()
    {
        // For gold point gachas the shortage is Price minus the user's GoldPoint. Example: 300
        // minus 120 shows 180, and confirming moves to scene "6-50". Other items show a one-button
        // error.
        if (currentDispGachaMasterList[gachaIndex].ItemMasterId == (long)eItemMasterId.goldPoint)
        {
            var lackGoldPt = (CurrentGachaMaster.Price - scene4.user.UserStatus.GoldPoint);
            DialogManager.ShowCommonDialog("アイテムが足りません", string.Format("Gオパールが[ff0000]{0}[-]個不足しています。\nSHOPに行って購入しますか？", lackGoldPt), () =>
            {
                SceneManager.sceneController.SetNextScene("6-50");
            });
        }
        else
        {
            DialogManager.ShowCommonDialogOneButton("ガチャエラー", "アイテムが不足しています。", () => { });
        }
    }
}
