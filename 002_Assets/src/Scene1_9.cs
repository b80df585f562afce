/*
 * Runs the kaiju collection screen. Once the kaiju master table has loaded, it is split by
 * element. Each fetch then asks the server for the user's owned kaiju IDs, keeps one entry per
 * character for the chosen element and minimum rank, and lays out one page of up to 20 icons.
 * Update drives everything through isGetData: clearing it from SetPageData, OnClickedPager, Reset
 * or the request's error callback makes the next frame call GetCollectionData. Tab and pager
 * clicks are ignored while isClickAllow is set. Pooled placeholders fill each slot until its icon
 * is built, and clicking an owned icon opens scene "1-10".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using UnityEngine;

public class Scene1_9 : Scene
{
    /// <summary>
    /// Page size; it equals the default pool size in CreateLoadingObj, so every slot on a full page
    /// can borrow a placeholder.
    /// </summary>
    private const int one_page_count = 20; //1ページ当たりのキャラ数
    private GameApi api;
    /// <summary>
    /// True while a GetUserKaijuBook request is pending; GetCollectionData returns early so
    /// requests never overlap.
    /// </summary>
    private bool inCommunicate;
    /// <summary>
    /// While true, tab and pager clicks are ignored; set on click and cleared when the resulting
    /// fetch finishes or fails.
    /// </summary>
    private bool isClickAllow;
    /// <summary>
    /// False means Update should start a new fetch next frame; set as soon as a fetch starts.
    /// </summary>
    private bool isGetData;
    /// <summary>
    /// Every master with KaijuBookFlag 1; SetIcon looks up master records here by KaijuMasterId.
    /// </summary>
    private KaijuMaster[] kaijuMasterData; //有効な怪獣データ
    private KaijuMaster[] kaijuMasterData1; //有効な怪獣データ
    private KaijuMaster[] kaijuMasterData2; //有効な怪獣データ
    private KaijuMaster[] kaijuMasterData3; //有効な怪獣データ
    private KaijuMaster[] kaijuMasterData4; //有効な怪獣データ
    private KaijuMaster[] kaijuMasterData5; //有効な怪獣データ
    private GameObject[] monIconObj;
    private GameObject[] monsterObj;
    public GameObject monsterPf;
    private int curPage; //表示ページ
    public GameObject[] pagerBtn;
    public Transform parentTrans;

    private int pushElementId; //次画面に遷移する際にプッシュするエレメントID
    private int pushRank; //次画面に遷移する際にプッシュするランク情報
    public UIScrollView scrollView;

    public StatusDraw statusDraw;
    public Tab tab;

    public UserData_p1 userDataScript;

    //ローディング
    public GameObject loadingPf;
    public Transform loadingParent;
    /// <summary>
    /// Placeholder pool shown in slots until icons are ready; isDrawLoading marks which entries are
    /// in use.
    /// </summary>
    private GameObject[] loadingObj;
    private bool[] isDrawLoading;
    private int loadingObjLen;

    // 有効な怪獣　エレメントID毎に格納
    private readonly Dictionary<int, KaijuMaster[]> kaijuMasterDatas = new Dictionary<int, KaijuMaster[]>();

    public override void Awake()
    {
    }

    public override void Start()
    {
        //ローディング用のプレハブを作る
        CreateLoadingObj();

        // The master load started below is asynchronous; Update polls Cache.IsPrepared until the
        // table is available.
        api = SceneManager.ComManager.GameApi;
        Cache.ResetLoading();
        SceneManager.sceneManager.Comon.LoadMaster<KaijuMaster>("kaiju_master");

        // The first view is page 1 of element 1, from rank 1 upward.
        curPage = 1;
        pushElementId = 1;
        pushRank = 1;

        tab.SetAction(OnClickedTab);
    }

    /// <summary>
    /// Splits the book-flagged masters by ElementId 1 to 5. It must run once only, because
    /// Dictionary.Add throws on an existing key; Update calls it only while the dictionary is
    /// empty.
    /// </summary>
    private void KaijuMasterCache()
    {
        kaijuMasterData = Cache.GetMaster<KaijuMaster>("kaiju_master").Where(x => x.KaijuBookFlag == 1).ToArray();
        kaijuMasterData1 = kaijuMasterData.Where(x => x.ElementId == 1 && x.KaijuBookFlag == 1).ToArray();
        kaijuMasterData2 = kaijuMasterData.Where(x => x.ElementId == 2 && x.KaijuBookFlag == 1).ToArray();
        kaijuMasterData3 = kaijuMasterData.Where(x => x.ElementId == 3 && x.KaijuBookFlag == 1).ToArray();
        kaijuMasterData4 = kaijuMasterData.Where(x => x.ElementId == 4 && x.KaijuBookFlag == 1).ToArray();
        kaijuMasterData5 = kaijuMasterData.Where(x => x.ElementId == 5 && x.KaijuBookFlag == 1).ToArray();

        kaijuMasterDatas.Add(1, kaijuMasterData1);
        kaijuMasterDatas.Add(2, kaijuMasterData2);
        kaijuMasterDatas.Add(3, kaijuMasterData3);
        kaijuMasterDatas.Add(4, kaijuMasterData4);
        kaijuMasterDatas.Add(5, kaijuMasterData5);
    }

    public override void Update()
    {
        // Once a fetch has started, nothing happens here until something clears isGetData.
        if (isGetData) return;

        //通信エラー
        if (Cache.HasError)
        {
            Cache.ResetError();
            SceneManager.sceneController.AllDisableLoading();
            DialogManager.ShowCommonDialogWithConnectionErrorTemplate(
                        () => { SceneManager.sceneController.SetNextScene("6"); });
        }

        // Polls each frame until the master table has loaded.
        if (!Cache.IsPrepared("kaiju_master")) return;

        //怪獣マスタをデータベースとリンクさせて取得、未取得の場合
        if (kaijuMasterDatas.Count == 0)
        {
            // Caching and the first fetch fall on separate frames: after this call the dictionary
            // holds 5 entries, so the next Update reaches GetCollectionData.
            KaijuMasterCache();
        }
        else
        {
            GetCollectionData();
        }
    }

    private void GetCollectionData()
    {
        if (kaijuMasterDatas.Count == 0 || inCommunicate)
        {
            return;
        }

        // Both flags are set before the request, so Update stops calling here while the callback
        // is pending.
        isGetData = true;
        inCommunicate = true;
        api.GetUserKaijuBook(userKaijuBookIds =>
        {
            try
            {
                var kaijuMasterIds = new Dictionary<long, long>();
                var cmIds = new Dictionary<long, long>();
                var rank = new Dictionary<long, long>();

                // CMIdが重複してたら上のランク段を入れて隠す
                var kaijuMasterRankUp = kaijuMasterDatas[pushElementId].Where(x => x.Rank >= pushRank);
                foreach (var km in kaijuMasterRankUp)
                {
                    if (!cmIds.ContainsValue(km.CharacterMasterId))
                    {
                        kaijuMasterIds.Add(km.KaijuMasterId, km.KaijuMasterId);
                        cmIds.Add(km.KaijuMasterId, km.CharacterMasterId);
                        rank.Add(km.KaijuMasterId, km.Rank);
                    }
                    else
                    {
                        // A newcomer replaces the kept entry of the same character if the user
                        // owns the newcomer and it ranks higher, or if the kept entry ranks higher
                        // and is not owned. Example: kept rank 2 unowned, newcomer rank 1, so it
                        // is replaced; kept rank 1 owned, newcomer rank 3 owned, so it is
                        // replaced; kept rank 1 owned, newcomer rank 2 unowned, so the kept entry
                        // stays.
                        var exist = cmIds.Where(x => x.Value == km.CharacterMasterId);
                        if (exist.Any())
                        {
                            var first = exist.First();
                            var rankCheck = false;
                            if (userKaijuBookIds.Contains(km.KaijuMasterId) && rank[first.Key] < km.Rank)
                            {
                                rankCheck = true;
                            }
                            else
                            {
                                if (rank[first.Key] > km.Rank && !userKaijuBookIds.Contains(first.Key))
                                {
                                    rankCheck = true;
                                }
                            }

                            if (rankCheck)
                            {
                                kaijuMasterIds.Remove(first.Key);
                                cmIds.Remove(first.Key);
                                rank.Remove(first.Key);

                                kaijuMasterIds.Add(km.KaijuMasterId, km.KaijuMasterId);
                                cmIds.Add(km.KaijuMasterId, km.CharacterMasterId);
                                rank.Add(km.KaijuMasterId, km.Rank);
                            }
                        }
                    }
                }

                var kaijuMasterIdOne = kaijuMasterIds;
                // Example: 45 kept entries on page 3 give skip 40, take 20 (yielding the last 5),
                // lastPage 3 and isLast 1.
                var pager = GetPager(curPage, kaijuMasterIdOne.ToArray().Length);
                var kaijuMasters = kaijuMasterIdOne.Skip(pager["skip"]).Take(pager["take"]);

                // Prev appears past page 1; Next hides on the last page.
                pagerBtn[0].SetActive(curPage > 1);
                pagerBtn[1].SetActive(pager["isLast"] != 1);

                var data = kaijuMasters.Select(o => new KaijuData
                {
                    KaijuMasterId = kaijuMasterIds[o.Key],
                    Rank = rank[o.Key],
                    Have = userKaijuBookIds.Contains(kaijuMasterIds[o.Key])
                }).ToList();

                // The total counts book-flagged masters of all elements before duplicate
                // characters are collapsed, while the owned count is the length of the server's
                // list.
                var allDataCount = kaijuMasterDatas.Sum(km => km.Value.Count());
                var userDataCount = userKaijuBookIds.Count();
                statusDraw.SetStatus(0,
                                     new[]
                                     {
                                         string.Format("コレクション {0:D4}/{1:D4}", userDataCount, allDataCount),
                                         string.Format("{0:D3}/{1:D3}", curPage, pager["lastPage"])
                                     });

                // The flags are cleared only after the icons are rebuilt, which re-enables clicks;
                // isGetData stays true, so Update stays idle.
                SetIcon(data);
                inCommunicate = false;
                isClickAllow = false;
            }
            catch (Exception)
            {
                // After an exception here, isGetData remains true, so Update does not retry; the
                // dialog's action moves to scene 6.
                inCommunicate = false;
                isClickAllow = false;
                SceneManager.sceneController.AllDisableLoading();
                DialogManager.ShowCommonDialogWithConnectionErrorTemplate(
                            () => { SceneManager.sceneController.SetNextScene("6"); });

            }
        },
                                error =>
                                {
                                    // On request failure isGetData is cleared, so Update issues
                                    // the request again on the next frame.
                                    SceneManager.sceneController.AllDisableLoading();
                                    DialogManager.ShowCommonDialogWithConnectionErrorTemplate(
                                                () => { SceneManager.sceneController.SetNextScene("6"); });

                                    isGetData = false;
                                    inCommunicate = false;
                                    isClickAllow = false;
                                });
    }

    /// <summary>
    /// Destroys the previous page's frames and creates one frame per entry under parentTrans, each
    /// holding a pooled placeholder. It then resets the scroll view, returns each placeholder to
    /// the pool and requests the real icon from IconFactory.
    /// </summary>
    private void SetIcon(List<KaijuData> data)
    {
        if (monsterObj != null)
        {
            for (int kaijuCnt = 0; kaijuCnt < monsterObj.Length; kaijuCnt++)
            {
                Destroy(monsterObj[kaijuCnt]);
            }
            monsterObj = null;
            monIconObj = null;
        }

        var kmIds = data.Select(kaiju => kaiju.KaijuMasterId).ToArray();
        var kaijuNum = kmIds.Count();
        // Master records for this page, keyed by id, used to build each icon.
        var kms = kaijuMasterData.Where(x => kmIds.Contains(x.KaijuMasterId)).ToDictionary(x => x.KaijuMasterId);

        monsterObj = new GameObject[kaijuNum];
        monIconObj = new GameObject[kaijuNum];

        {
            UIGrid grid = parentTrans.gameObject.GetComponent<UIGrid>();
            grid.repositionNow = true; // Required for refresh each object

            grid.Reposition();
        }

        for (int kaijuCnt = 0; kaijuCnt < kaijuNum; kaijuCnt++)
        {
            //怪獣の枠を作る
            monsterObj[kaijuCnt] = Instantiate(monsterPf, new Vector3(0, 0, 0), Quaternion.identity);
            monsterObj[kaijuCnt].transform.parent = parentTrans;
            monsterObj[kaijuCnt].transform.localPosition = new Vector3(0, 0, 0);
            monsterObj[kaijuCnt].transform.localScale = new Vector3(1, 1, 1);

            // The frame name carries the KaijuMasterId; OnClickedMonster parses it back.
            monsterObj[kaijuCnt].name = kmIds[kaijuCnt].ToString();
            monsterObj[kaijuCnt].SetActive(true);
            monsterObj[kaijuCnt].GetComponent<UIDragScrollView>().scrollView = scrollView;

            // EnableLoadingObj returns null once the pool is used up, so a page must not hold more
            // entries than the pool.
            monIconObj[kaijuCnt] = EnableLoadingObj();
            monIconObj[kaijuCnt].transform.SetParent(monsterObj[kaijuCnt].transform);
            monIconObj[kaijuCnt].transform.localPosition = new Vector3(0, 0, 0);
        }

        if (scrollView != null && scrollView.panel != null)
        {
            scrollView.transform.localPosition = new Vector3(0, 0, 0);
            scrollView.panel.clipOffset = new Vector2(0, 0);
            scrollView.DisableSpring();
        }

        for (int kaijuCnt = 0; kaijuCnt < kaijuNum; kaijuCnt++)
        {
            // The placeholder is returned first because this reparents it under loadingParent; the
            // child cleanup below would otherwise destroy the pooled object.
            DisableLoadingObj(monIconObj[kaijuCnt]);

            var objChildren = monsterObj[kaijuCnt].GetChildren(true);
            if (objChildren != null)
            {
                foreach (var go in objChildren)
                {
                    if (go != null)
                    {
                        Destroy(go);
                    }
                }
            }

            // Copies the loop index so that each callback writes to its own slot.
            int slot = kaijuCnt;
            SceneManager.sceneManager.IconFactory.CreateKaijuIcon(kms[kmIds[kaijuCnt]],
                                                                  monsterObj[kaijuCnt], 10,
                                                                  IconFactory.KAIJU_ICON_SIZE.MIDDLE,
                                                                  icon =>
                                                                  {
                                                                      monIconObj[slot] = icon.gameObject;
                                                                      icon.SetPos(0, 0);
                                                                      icon.SetScale(1, 1);
                                                                      // The icon's own collider and button are disabled so
                                                                      // clicks reach the frame's UIButton.
                                                                      BoxCollider col =
                                                                          monIconObj[slot].GetComponent<BoxCollider>
                                                                              ();
                                                                      if (col != null)
                                                                      {
                                                                          col.enabled = false;
                                                                      }
                                                                      UIButton btn =
                                                                          monIconObj[slot].GetComponent<UIButton>();
                                                                      if (btn != null)
                                                                      {
                                                                          btn.enabled = false;
                                                                      }
                                                                      
                                                                      UIButton btnKaiju = monsterObj[slot].GetComponent<UIButton>();
                                                                      // When the icon has an Objects/Main child, the frame
                                                                      // button's tween effects apply to it.
                                                                      Transform tsfmKaiju = monIconObj[slot].transform.FindChild("Objects/Main");
                                                                      if (tsfmKaiju != null)
                                                                      {
                                                                          btnKaiju.tweenTarget = tsfmKaiju.gameObject;
                                                                      }

                                                                      var d = data.First(x => x.KaijuMasterId == kmIds[slot]);
                                                                      // Only owned kaiju get an enabled button wired to
                                                                      // OnClickedMonster.
                                                                      btnKaiju.isEnabled = d.Have;

                                                                      if (d.Have)
                                                                      {
                                                                          btnKaiju.onClick.Clear();
                                                                          btnKaiju.onClick.Add(new EventDelegate(this,
                                                                                               "OnClickedMonster"));
                                                                      }

                                                                  });
        }



        // Frees assets left by the destroyed frames, then hides both loading indicators that the
        // clicks and Reset turn on.
        Resources.UnloadUnusedAssets();

        SceneManager.sceneController.DisableLoading(7267);
        SceneManager.sceneController.DisableLoading(661);
    }

    /// <summary>
    /// Shows a loading indicator and clears isGetData, so Update fetches the current element and
    /// page again.
    /// </summary>
    public override void Reset()
    {
        SceneManager.sceneController.EnableLoading(661);
        isGetData = false;
        isClickAllow = false;
    }

    public void SetPageData(int eleId, int pg = 1, int stId = 1, int rnk = 1)
    {
        // Ignored until a fetch has started; otherwise it replaces the element, page and minimum
        // rank and clears isGetData so that Update fetches with them.
        if (!isGetData)
            return;

        pushElementId = eleId;
        curPage = pg;
        pushRank = rnk;
        isGetData = false;
    }

    public void OnClickedTab()
    {
        if (isClickAllow || !isGetData) return;
        SceneManager.sceneController.EnableLoading(7267);
        isClickAllow = true;

        // Tab index 0 to 4 becomes element id 1 to 5; switching tabs resets to page 1 and rank 1
        // through SetPageData's defaults.
        int eleId = tab.GetIdx() + 1;
        //エレメント毎の怪獣図鑑情報がある場合
        if (kaijuMasterDatas.Count > 0)
        {
            SetPageData(eleId);
        }
    }

    public void OnClickedPager()
    {
        if (isClickAllow || !isGetData) return;
        isClickAllow = true;

        SceneManager.sceneController.EnableLoading(7267);

        // The clicked button's name picks the direction; any other name leaves curPage unchanged
        // but still triggers a fetch.
        switch (UIButton.current.name)
        {
            case "Prev":
                --curPage;
                break;

            case "Next":
                ++curPage;
                break;
        }

        isGetData = false;
    }

    public void OnClickedMonster()
    {
        // The frame's name is the KaijuMasterId set in SetIcon; it is handed to userDataScript
        // before scene 1-10 opens.
        var kaijuMasterId = long.Parse(UIButton.current.name);
        userDataScript.SetCollectionKaiju(kaijuMasterId);
        SceneManager.sceneController.SetScene("1-10", false);
    }

    /// <summary>
    /// Gives GetCollectionData its slice and page total: skip is the start offset, take is always
    /// one_page_count, lastPage rounds up, and isLast is 1 only when page equals lastPage.
    /// </summary>
    private static Dictionary<string, int> GetPager(int page, int allCount)
    {
        int skip = (page - 1) * one_page_count;
        double div = allCount / (double)one_page_count;
        int last = (int)Math.Ceiling(div);
        int isLast = (last == page) ? 1 : 0;

        var dictionaryData = new Dictionary<string, int>
                             {
                                 {"skip", skip},
                                 {"take", one_page_count},
                                 {"lastPage", last},
                                 {"isLast", isLast}
                             };
        return dictionaryData;
    }

    //怪獣の画像を格納するプレハブの就労y時予約
    public void CreateLoadingObj(int num = 20)
    {
        // Pre-instantiates num inactive placeholders under loadingParent so slots borrow them
        // instead of instantiating per page; Start uses the default of 20.
        loadingObj = new GameObject[num];
        isDrawLoading = new bool[num];
        loadingObjLen = num;

        for (int kaijuCnt = 0; kaijuCnt < loadingObjLen; kaijuCnt++)
        {
            loadingObj[kaijuCnt] = Instantiate(loadingPf, new Vector3(0, 0, 0), Quaternion.identity);
            loadingObj[kaijuCnt].transform.SetParent(loadingParent, true);
            loadingObj[kaijuCnt].transform.localPosition = new Vector3(0, 0, 0);
            loadingObj[kaijuCnt].transform.localScale = new Vector3(1, 1, 1);
            loadingObj[kaijuCnt].SetActive(false);
        }
    }

    /// <summary>
    /// Hands out the first unused placeholder, activated and marked in use, or null if all are
    /// taken.
    /// </summary>
    private GameObject EnableLoadingObj()
    {
        for (int i = 0; i < loadingObjLen; i++)
        {
            if (!isDrawLoading[i])
            {
                isDrawLoading[i] = true;
                loadingObj[i].SetActive(true);
                return loadingObj[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Frees a pooled placeholder matched by reference: it is reparented under loadingParent,
    /// hidden and marked unused; objects not from the pool are ignored.
    /// </summary>
    private void DisableLoadingObj(GameObject obj)
    {
        for (int i = 0; i < loadingObjLen; i++)
        {
            if (loadingObj[i] == obj)
            {
                loadingObj[i].transform.SetParent(loadingParent, true);
                isDrawLoading[i] = false;
                loadingObj[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// One page slot: which master, its rank, and whether the user owns it.
    /// </summary>
    private struct KaijuData
    {
        public long KaijuMasterId;
        public long Rank;
        public bool Have;
    }
}
