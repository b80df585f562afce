/*
 * Drives a gacha's kaiju list with five element tabs. SetupKaijuList fetches the kaiju, skill-list
 * and character master dictionaries from the cache and then rebuilds everything. Recommended kaiju
 * become instantiated objects grouped by tab, and every kaiju in the gacha becomes part of one
 * formatted text block per tab. A tab change swaps which group is parented under kaijuObjGrid and
 * shown, and the full-list panel shows the stored text for the selected tab. Tab index i pairs
 * with ElementId i + 1.
 */
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Models.Gacha;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GachaKaijuListController : MonoBehaviour {
    /// <summary>
    /// Full-list text per tab, indexed by ElementId - 1; SetupkaijuDatas fills it and
    /// SetupAllkaijuList reads it.
    /// </summary>
    private string[] allKaijuTextWithTabIndex = new string[5] { string.Empty, string.Empty,string.Empty,string.Empty,string.Empty };

    [SerializeField]
    private GameObject RecommendKaijuObjectPref;
    [SerializeField]
    private UIScrollView recommendScroll;
    [SerializeField]
    private UIScrollView allKaijuScroll;
    [SerializeField]
    private Tab tabForElement;

    [SerializeField]
    private UILabel allKaijuLabel;
    [SerializeField]
    private GameObject allKaijuObj;

    [SerializeField]
    private UIGrid kaijuObjGrid;

    /// <summary>
    /// Recommended kaiju objects keyed by tab index 0 to 4; they live until ClearKaijuList destroys
    /// them.
    /// </summary>
    Dictionary<int, List<GameObject>> allRecommendKaijuObjWithTabIndex = new Dictionary<int, List<GameObject>>();

    /// <summary>
    /// The list currently shown under kaijuObjGrid; it is the same list instance as one of the
    /// dictionary's values, not a copy.
    /// </summary>
    List<GameObject> recommendKaijuObjectsOnTab = new List<GameObject>();

    [SerializeField]
    private UILabel gachaNameLabel;
    [SerializeField]
    private UILabel gachaNameLabelOnAllkaijuList;

    /// <summary>
    /// Every tab selection change calls OnChengeTab.
    /// </summary>
    public void Start () {
        tabForElement.SetAction(OnChengeTab);
    }

    public IEnumerator UpdatetWithCoroutine()
    {
        while (true)
        {
            yield return null;
        }
    }

    public void Initialize(List<GachaRecommendMaster> recommendMasters, List<GachaMonsterMaster> gachaMonsterMasters,Texture2D skillIconAtlas, Dictionary<string,Rect> skillIconUvMap)
    {
        StartCoroutine(UpdatetWithCoroutine());
    }
    public void CreateRecommndKaijuIconAtlas(List<GachaRecommendMaster> allRecommend,Action onFinish)
    {
        // onFinish runs only after the kaiju dictionary has been delivered; a recommended id
        // missing from it throws KeyNotFoundException before onFinish is reached.
        SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary((kaijuDic) =>
        {
            KaijuMaster[] recommnedKaiju = allRecommend.Select(x => x.KaijuMasterId).Select(x => kaijuDic[x]).Distinct().ToArray();
            onFinish();
        });
    }

    public void SetupKaijuList(List<GachaRecommendMaster> recommendMasters, List<GachaMonsterMaster> gachaMonsterMasters,GachaController gachaController,GachaMaster gachaMaster,Action onFinish)
    {
        // Each of the three dictionaries is requested inside the previous one's callback, so the
        // rebuild starts only once all three are available.
        SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary((kaijuMasterDic) =>
        {
            SceneManager.sceneManager.CacheMaster.GetSkillListMasterDictionary((skillListDic) =>
            {
                SceneManager.sceneManager.CacheMaster.GetCharacterMasterDictionary((charaMasterDic) =>
                {
                    // Keeps the order of gachaMonsterMasters; First throws if a gacha monster has
                    // no kaiju master.
                    var allGachaKaiju = gachaMonsterMasters.Select(gachaMas => kaijuMasterDic.Values.First(x => x.KaijuMasterId == gachaMas.KaijuMasterId)).ToList();
                    // Every recommended id must also be a gacha monster, since it is looked up in
                    // allGachaKaiju.
                    var recommendKaiju = recommendMasters.Select(x => x.KaijuMasterId).ToList()
                        .Select(x => allGachaKaiju.First(k => k.KaijuMasterId == x)).ToList();

                    // Previous objects are destroyed before new ones are built, so repeated setups
                    // do not stack objects.
                    ClearKaijuList();
                    SetupkaijuDatas(recommendKaiju, charaMasterDic, skillListDic, allGachaKaiju, gachaController, onFinish);
                    // The name labels are set after SetupkaijuDatas, which has already called
                    // onFinish by then.
                    string gachaName = gachaMaster.GachaName;
                    gachaNameLabelOnAllkaijuList.text = gachaName;
                    gachaNameLabel.text = gachaName;
                });
            });
        });
    }

    private void ClearKaijuList()
    {
        if (allRecommendKaijuObjWithTabIndex.Any() == false)
        {
            return;
        }

        foreach (List<GameObject> kaijuObjcts in allRecommendKaijuObjWithTabIndex.Values.Where(list => list != null && list.Any()))
        {
            foreach (GameObject kaijuObj in kaijuObjcts)
            {
                // Unity objects that are already destroyed compare equal to null and are skipped.
                if (kaijuObj == null)
                {
                    continue;
                }
                // Detached first because Destroy takes effect only at the end of the frame; a
                // Reposition in the same frame would otherwise still count the object as a grid
                // child.
                kaijuObj.transform.parent = null;
                Destroy(kaijuObj);
            }
            kaijuObjcts.Clear();
        }
        allRecommendKaijuObjWithTabIndex.Clear();
        recommendKaijuObjectsOnTab.Clear();
    }

    private void SetupkaijuDatas(List<KaijuMaster> recommendKaiju, Dictionary<string,CharacterMaster> charaMasterDic,Dictionary<long,SkillListMaster> skillListDic, List<KaijuMaster> allGachaKaiju, GachaController gachaController,Action onFinish)
    {
        // One list per element tab, filled from the recommended kaiju in their given order.
        List<GameObject>[] kaijuObjListWithTabIndex = new List<GameObject>[5];
        for(int i = 0; i < kaijuObjListWithTabIndex.Length; i++)
        {
            kaijuObjListWithTabIndex[i] = new List<GameObject>();
        }
        foreach (KaijuMaster mas in recommendKaiju)
        {
            GameObject obj = (GameObject)Instantiate(RecommendKaijuObjectPref);
            // The character key is CharacterMasterId and VariationId joined by a hyphen, e.g. 12
            // and 3 give "12-3"; a missing key throws.
            CharacterMaster chara = charaMasterDic[string.Format("{0}-{1}", mas.CharacterMasterId, mas.VariationId)];
            SkillListMaster skillListMas = skillListDic[mas.SkillListId];

            UIDragScrollView drag = obj.GetComponent<UIDragScrollView>();
            drag.scrollView = recommendScroll;
            RecommendKaijuObj kaijuObj = obj.GetComponent<RecommendKaijuObj>();
            // SetUp runs as a coroutine on this controller, so it may finish after this method
            // returns.
            StartCoroutine(kaijuObj.SetUp(chara.CharacterName, mas, skillListMas, gachaController));

            // New objects are not parented here; OnChengeTab later moves a tab's objects under
            // kaijuObjGrid.
            int index = getTabIndex(mas.ElementId);

            kaijuObjListWithTabIndex[index].Add(obj);
        }
        allRecommendKaijuObjWithTabIndex.Clear();
        for (int i = 0; i < kaijuObjListWithTabIndex.Length; i++)
        {
            allRecommendKaijuObjWithTabIndex.Add(i, kaijuObjListWithTabIndex[i]);
            if (i == 0) continue;//先頭以外非表示に
            foreach (var obj in kaijuObjListWithTabIndex[i])
            {
                obj.SetActive(false);
            }
        }
        // Tab 0 becomes the shown group after every rebuild, whatever tab the control currently
        // has selected.
        recommendKaijuObjectsOnTab = allRecommendKaijuObjWithTabIndex[0];

        // Distinct keeps one entry when several kaiju share a skill list, which ToDictionary would
        // otherwise reject as a duplicate key.
        Dictionary<long, SkillListMaster> skillListDicWithSkillListId = allGachaKaiju
            .Select(kMas => skillListDic.Values.First(x => x.SkillListMasterId == kMas.SkillListId)).Distinct().ToDictionary(x => x.SkillListMasterId);

        // ElementId 1 to 5 fill text slots 0 to 4; kaiju with any other element id appear in no
        // tab's text.
        for (int elementIndex = 1; elementIndex <= 5; elementIndex++)
        {
            string allKaijuText = string.Empty;
            var kaijuMastersOnElementTab = allGachaKaiju.Where(x => x.ElementId == elementIndex);
            foreach (KaijuMaster mas in kaijuMastersOnElementTab)
            {
                CharacterMaster chara = charaMasterDic[string.Format("{0}-{1}", mas.CharacterMasterId, mas.VariationId)];
                SkillListMaster skillListMas = skillListDicWithSkillListId[mas.SkillListId];
                // Each entry holds the name with its rank stars, "スキル：" and the first skill name,
                // the skill detail, then a bold rule line in NGUI markup. For example, rank 3 adds
                // ★★★ after the name.
                allKaijuText += chara.CharacterName;
                allKaijuText += SelectStarText(mas.Rank);
                allKaijuText += "\n";
                allKaijuText += string.Format("スキル：{0}\n",skillListMas.SkillName0);
                allKaijuText += skillListMas.SkillDetail0;
                allKaijuText += "\n";
                allKaijuText += "[b]━━━━━━━━━━━━━━━━━━━━━━[/b]\n";
            }
            allKaijuTextWithTabIndex[elementIndex - 1] = allKaijuText;
        }

        kaijuObjGrid.repositionNow = true;
        kaijuObjGrid.Reposition();
        onFinish();
    }

    private int getTabIndex(int element)
    {
        // ElementId 1 to 5 map to tab 0 to 4; any other value indexes outside the five tab lists.
        return element - 1;
    }

    public void OnChengeTab()
    {
        // The full-list text is refreshed even while that panel is open, so it follows the tab;
        // the recommended objects are swapped only while the panel is closed.
        int idx = tabForElement.GetIdx();
        SetupAllkaijuList(idx);
        if (allKaijuObj.activeSelf)
        {
            return;
        }

        //先に当たり判定を古い物をに
        allKaijuLabel.GetComponent<BoxCollider>().size = allKaijuLabel.localSize;


        // Outgoing objects are hidden and detached so the grid lays out only the new tab's
        // objects.
        foreach (GameObject obj in recommendKaijuObjectsOnTab)
        {
            obj.SetActive(false);
            obj.transform.parent = null;
        }

        recommendKaijuObjectsOnTab = allRecommendKaijuObjWithTabIndex[idx];
        foreach (GameObject obj in recommendKaijuObjectsOnTab)
        {
            obj.transform.parent = kaijuObjGrid.transform;
            // Scale is reset to one after reparenting, because assigning transform.parent keeps
            // the world scale rather than the local scale.
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
        }
        kaijuObjGrid.repositionNow = true;
        kaijuObjGrid.Reposition();
    }

    public void OnCloseKaijuList()
    {
        // Only hides the panel; unlike CloseAllKaijuList, it does not bring the recommended
        // objects back.
        allKaijuObj.SetActive(false);

    }
    public void OpenAllKaijuList()
    {
        //まずオブジェクト消す
        foreach (GameObject obj in recommendKaijuObjectsOnTab)
        {
            obj.SetActive(false);
        }
        int idx = tabForElement.GetIdx();
        SetupAllkaijuList(idx);
        allKaijuObj.SetActive(true);

    }

    private void SetupAllkaijuList(int idx)
    {
        allKaijuLabel.text = allKaijuTextWithTabIndex[idx];
        BoxCollider collider = allKaijuLabel.GetComponent<BoxCollider>();
        // The center is computed from the collider's current size, so the box extends right and
        // down from the label's origin; e.g. size 400 by 800 gives center (200, -400).
        collider.center = new Vector3(collider.size.x / 2, -collider.size.y / 2);

        // The scroll returns to its start so each tab's text is shown from its beginning.
        allKaijuScroll.ResetPosition();
    }

    public void CloseAllKaijuList()
    {
        // The order matters: the panel must be inactive before OnChengeTab runs, or OnChengeTab
        // returns early and the recommended objects stay hidden.
        allKaijuObj.SetActive(false);
        OnChengeTab();
    }


    private string SelectStarText(int rank)
    {
        // Ranks 1 to 6 give that many stars; any other rank gives no stars.
        switch (rank)
        {
            case 1:
                return "★";
            case 2:
                return "★★";
            case 3:
                return "★★★";
            case 4:
                return "★★★★";
            case 5:
                return "★★★★★";
            case 6:
                return "★★★★★★";
            default:
                return string.Empty;
        }
    }
}
