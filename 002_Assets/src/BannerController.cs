/*
 * Builds and rotates the banner strip. Start queues the banner and download-list masters and a
 * user refresh. The GetMasterData coroutine waits for all three, decides whether the player still
 * counts as a beginner, and keeps only the banners valid at server time. The chosen images are
 * packed into one atlas texture. CreateBanner then makes one hidden object per packed banner and
 * calls ResetbannerData, which filters them by type into the shown list. Update then rotates that
 * list on a timer by swapping animator controllers. The isAllBannerCreatted flag holds both
 * SelectBanner and Update back until creation has finished.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;
using Newtonsoft.Json;
using System.Linq;

public class BannerController : MonoBehaviour
{
    #region 定数
    /// <summary>
    /// Image code of the beginner banner; CreateDownloadList queues its download entry whenever the
    /// download list has it, so it gets packed into the atlas.
    /// </summary>
    private const string beginnerBannerImageName = "event_beginner_banner_m_1";
    /// <summary>
    /// アニメーションが交代する間隔
    /// </summary>
    private const float BANNER_ANIMATION_INTERVAL = 5.0f;
    /// <summary>
    /// バナーの種類
    /// </summary>
    public enum BANNER_TYPE
    {
        /// <summary>
        /// Values start at 1, so SHOP is 2 and GACHA is 3; ResetbannerData and SelectBanner take
        /// the plain int, and CreateBanner passes 1, the HOME value.
        /// </summary>
        HOME = 1,
        SHOP,
        GACHA
    };
    #endregion

    /// <summary>
    /// Pairs a master row with the SceneChangeButton on its created object; that button's
    /// gameObject is what gets shown, hidden and animated. A null master passes every type filter
    /// in SelectBanner.
    /// </summary>
    private class Banner
    {
        public Banner(BannerMaster master, SceneChangeButton btn)
        {
            bannerMaster = master;
            sceneChangeButton = btn;

        }

        public BannerMaster bannerMaster { get; set; }
        public SceneChangeButton sceneChangeButton { get; set; }
    }

    #region 変数宣言
    
    /// <summary>
    /// While this object is active, Update hides the banner controller's own object.
    /// </summary>
    [SerializeField]
    private GameObject scene2_1;
    /// <summary>
    /// Index 0 is assigned when a banner pops up and index 1 when it falls away, so at least two
    /// entries are required.
    /// </summary>
    [SerializeField]
    private RuntimeAnimatorController[] bannerAnimations;
    /// <summary>
    /// The prefab must carry UITexture, SceneChangeButton, UIButton and Animator components,
    /// because every one of them is fetched and used without a null check.
    /// </summary>
    [SerializeField]
    private GameObject bannerPref;
    /// <summary>
    /// GetMasterData polls UserTutorialEnd on this script before it decides whether the player is a
    /// beginner.
    /// </summary>
    public Scene2 sceneScript;

    /// <summary>
    /// 全てのバナー
    /// </summary>
    private List<Banner> allBanners;
    /// <summary>
    /// 今回使う用に選別されたバナーリスト
    /// </summary>
    private List<Banner> banners;

    /// <summary>
    /// 今どのバナーを見てるか
    /// </summary>
    private int currentBannerIndex;

    /// <summary>
    /// バナーの回転タイマー
    /// </summary>
    private float bannerTimer;

    /// <summary>
    /// banner_masterのデータ
    /// </summary>
    private Dictionary<int/* bannerMasterId*/, BannerMaster> bannerMasters;
    /// <summary>
    /// ダウンロードリスト2のデータ
    /// </summary>
    private Dictionary<string /* imgCode */, DownloadList2Master> allDownloadMaster;
    /// <summary>
    /// バナーの生成が終わったフラグ
    /// </summary>
    private bool isAllBannerCreatted;

    /// <summary>
    /// バナーシートテクスチャ
    /// </summary>
    private Texture2D bannerAtlas;
    //ユーザー情報
    private User user;
    /// <summary>
    /// バナーを表示するかどうか
    /// </summary>
    private bool isDrawBanner;
    /// <summary>
    /// 初心者バナーを出すかどうか
    /// </summary>
    private bool isBeginner;
    /// <summary>
    /// Reset to true by every ResetbannerData call, so the first rotation after a reset pops up
    /// with no delay, and even a single banner gets shown once.
    /// </summary>
    private bool isFirstAnimation = true;
    #endregion

    #region プロパティ
    public bool IsDrawBanner { get { return isDrawBanner; } set { isDrawBanner = value; } }

    #endregion

    #region メソッド

    public void Start()
    {
        allBanners = new List<Banner>();
        banners = new List<Banner>();

        // The loading state is reset before both masters are queued; GetMasterData then polls
        // Cache.IsPrepared for these two names.
        Cache.ResetLoading();
        SceneManager.sceneManager.Comon.LoadMaster<DownloadList2Master>("download_list_2_master");
        SceneManager.sceneManager.Comon.LoadMaster<BannerMaster>("banner_master");

        // The user arrives asynchronously; GetMasterData keeps waiting until this callback has set
        // it.
        SceneManager.ComManager.UpdateUser(true,((User u) => {
            user = u;
        }));

        StartCoroutine(GetMasterData(()=>
        {
            var downloadSet = this.CreateDownloadList();
            if (downloadSet.Count <= 0)
            {
                SceneManager.sceneController.DisableLoading(true);
                return;
            }
            AssetBundleDownloader bundle = transform.GetComponentInParent<AssetBundleDownloader>();


            // テクスチャアトラス作成
            bannerAtlas = new Texture2D(2048, 248, TextureFormat.ARGB4444, false);
            // TexPack fills bannerAtlas and hands back a map from image code to UV rectangle;
            // CreateBanner builds banners only for codes in that map.
            StartCoroutine(TexPack.makeTexturePackFromAssetBundle(downloadSet, bannerAtlas, bundle, (arg) =>
            {
                StartCoroutine(CreateBanner(arg));
            }));
        }));
    }

    /// <summary>
    /// Maps each date-filtered banner to its download entry by ImgPath and skips banners that have
    /// no entry. The HashSet stores an entry only once when banners share an image. The "white"
    /// lookup has no guard, so the download list must contain that key or the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    private HashSet<DownloadList2Master> CreateDownloadList()
    {
        var downloadSet= new HashSet<DownloadList2Master>();
        foreach (BannerMaster banner in bannerMasters.Values)
        {
            if (!allDownloadMaster.ContainsKey(banner.ImgPath)) continue;
            downloadSet.Add(allDownloadMaster[banner.ImgPath]);
        }
        if (allDownloadMaster.ContainsKey(beginnerBannerImageName))
        {
            downloadSet.Add(allDownloadMaster[beginnerBannerImageName]);
        }
        downloadSet.Add(allDownloadMaster["white"]);

        return downloadSet;
    }
    #region バナー横スクロール
    /// <summary>
    /// Runs as a coroutine and creates one banner per frame. A master whose image is missing from
    /// the UV map gets no object.
    /// </summary>
    private IEnumerator<GameObject> CreateBanner(Dictionary<string, Rect> uvMap)
    {
        foreach(BannerMaster bannerMaster in bannerMasters.Values)
        {
            if (!uvMap.ContainsKey(bannerMaster.ImgPath)) continue;
            
            GameObject banner = (GameObject)Instantiate(bannerPref);
            UITexture image = banner.GetComponent<UITexture>();
            image.mainTexture = bannerAtlas;

            // Position and scale are saved and then restored, because reparenting keeps the world
            // transform and would otherwise change the prefab's local values.
            Transform bannerTrf = banner.transform;
            Vector3 pos = bannerTrf.localPosition;
            Vector3 scl = bannerTrf.localScale;

            bannerTrf.parent = this.transform;
            bannerTrf.localPosition = pos;
            bannerTrf.localScale = scl;

            var scnBtn = banner.GetComponent<SceneChangeButton>();
            var btn = banner.GetComponent<UIButton>();

            //urlで開くステージには遷移をつけない 
            bool isURL = bannerMaster.Scene.StartsWith("http");
            // Exactly one click path is enabled: the UIButton opens a browser for URL scenes, and
            // SceneChangeButton handles every other scene.
            btn.enabled = isURL;
            scnBtn.enabled = !isURL;

            var bnr = new Banner(bannerMaster,scnBtn);

            if (isURL)
            {
                string url = bannerMaster.Scene;
                // The URL is stored as the object name because OnClickBanner reads it back from
                // the clicked button's name.
                banner.name = url;
                EventDelegate.Set(btn.onClick, new EventDelegate(() => { OnClickBanner(); }));
            }
            else
            {
                //シーン移動
                var sceneStr = bannerMaster.Scene.Split('*');
                // Scene strings take the form scene*param; for example, "3-1*5" gives sceneName
                // "3-1" and param "5", and a value with no '*' sets only sceneName.
                scnBtn.sceneName = sceneStr[0];
                if (sceneStr.Length >= 2)
                {
                    scnBtn.sceneChangeParam = sceneStr[1];
                }
                // Compares the part before the first '-': "2-4" or "2" sets isChange false, and
                // "3-1" sets it true.
                if (string.Compare(sceneStr[0].Split('-')[0], "2") == 0)
                {
                    scnBtn.isChange = false;
                }
                else
                {
                    scnBtn.isChange = true;
                }
            }
            // Selects this banner's region inside the shared atlas texture.
            image.uvRect = uvMap[bannerMaster.ImgPath];
            banner.SetActive(false);

            allBanners.Add(bnr);
            yield return null;

        }
        // The flag can be set after this call: SelectBanner yields while it is false and finishes
        // on a later frame.
        ResetbannerData(1);
        isAllBannerCreatted = true;

    }
    /// <summary>
    /// 初心者バナーを作る
    /// </summary>
    /// <param name="uvMap"></param>
    private void CreateBeginnerBanner(Dictionary<string, Rect> uvMap)
    {
        GameObject banner = (GameObject)Instantiate(bannerPref);
        UITexture image = banner.GetComponent<UITexture>();
        image.mainTexture = bannerAtlas;

        Transform bannerTrf = banner.transform;
        Vector3 pos = bannerTrf.localPosition;
        Vector3 scl = bannerTrf.localScale;

        bannerTrf.parent = this.transform;
        bannerTrf.localPosition = pos;
        bannerTrf.localScale = scl;

        var scnBtn = banner.GetComponent<SceneChangeButton>();
        var btn = banner.GetComponent<UIButton>();

        //urlで開くステージには遷移をつけない 
        btn.enabled = true;
        scnBtn.enabled = false;

        var bnr = new Banner(null, scnBtn);


        //urlで開くステージには遷移をつけない 
        btn.enabled = true;
        scnBtn.enabled = false;

        string url = "http://www.game-app.example";
        banner.name = url;
        EventDelegate.Set(btn.onClick, new EventDelegate(() => { OnClickBanner(); }));


        if (uvMap.ContainsKey(beginnerBannerImageName))
        {
            image.uvRect = uvMap[beginnerBannerImageName];
        }
        banner.SetActive(false);
        allBanners.Add(bnr);
    }

    /// <summary>
    /// One handler serves every URL banner, because UIButton.current is the button that was clicked
    /// and its name holds the URL.
    /// </summary>
    public void OnClickBanner()
    {
        Application.OpenURL(UIButton.current.name);
    }

    /// <summary>
    /// シーン2に使用するバナーを選別し表示するバナーを生成し直す
    /// </summary>
    /// <param name="bannerType"></param>
    public void ResetbannerData(int bannerType, System.Action<bool> onFinish = null)
    {
        //はじめにバナーをアクティブにしておき、必ずawake後に初期化を行う
        this.gameObject.SetActive(true);
        isFirstAnimation = true;

        //表示バナーを00にする
        currentBannerIndex = 0;

        if (banners == null)
        {
            return;
        }

        banners.Clear();

        StartCoroutine(SelectBanner(bannerType, onFinish));
    }

    /// <summary>
    /// Waits for creation to finish, hides every banner, then keeps those whose BannerType equals
    /// bannerType and those with no master. onFinish receives whether at least one banner was kept.
    /// </summary>
    public IEnumerator<List<SceneChangeButton>> SelectBanner(int bannerType, System.Action<bool> onFinish = null)
    {
        //初期化完了後バナーの生成が完了してなかったら待つ
        while (!isAllBannerCreatted)
            yield return null;

        foreach (var banner in allBanners)
        {
            //無効化
            banner.sceneChangeButton.gameObject.SetActive(false);
            if (banner.bannerMaster != null && banner.bannerMaster.BannerType != bannerType)
            {
                //表示するバナーじゃなかったらスキップ
                continue;
            }

            //新しいバナーリストに格納
            banners.Add(banner);
        }

        bool flag = banners.Count >= 1;
        if (onFinish != null)
        {
            onFinish(flag);
        }
    }



    /// <summary>
    /// マスターデータを取得してバナー取得条件分岐用のデータを取得
    /// </summary>
    /// <returns>bannerMasterId,BannerMaster</returns>
    private IEnumerator<Dictionary<int, BannerMaster>> GetMasterData(System.Action onFinish = null)
    {
        while (!(Cache.IsPrepared("banner_master", "download_list_2_master") && user != null))
        {
            if (Cache.HasError)
            {
                Cache.ResetError();

                SceneManager.sceneController.AllDisableLoading();
                string buttonText = "はい";
                string title = "エラー";
                string message = "通信エラーが発生しました。\nトップページに戻ります。";
                DialogManager.ShowCommonDialogOneButton(title, message, () =>
                {
                    SceneManager.sceneController.AllDisableLoading();
                    SceneManager.sceneController.SetNextScene("6");
                }, null, true, buttonText);
            }

            yield return null;
        }

        var nowTime = DateTime.Now.AddHours(-9);

        // The tutorial end time comes from the scene script and may arrive after the masters do.
        while(sceneScript.UserTutorialEnd == null)
        {
            yield return null;
        }

        // Only tutorial ends after 2010 are checked. TimeSpan.Days truncates, so 4 days 23 hours
        // gives 4, which is under 5, and the player is a beginner; exactly 5 days gives 5, which
        // is not.
        if (((DateTime)sceneScript.UserTutorialEnd).Year > 2010)
        {
            nowTime = user.CurrentServerTime.ToLocalTime();
            var passedDays = (nowTime - ((DateTime)sceneScript.UserTutorialEnd)).Days;
            var endDays = 5; // 初心者バナーを表示する期間（チュートリアル終了日から）
            if (passedDays < endDays)
            {
                isBeginner = true;
            }
        }

        // ToDictionary throws on a duplicate BannerMasterId, and the download list likewise throws
        // on a duplicate DlcId.
        var banners = Cache.GetMaster<BannerMaster>("banner_master").ToDictionary(x => x.BannerMasterId);
        // This must run after isBeginner is settled, because the filter reads that flag for
        // Constant banners.
        bannerMasters = SelectBannerMaster(banners);
        allDownloadMaster = Cache.GetMaster<DownloadList2Master>("download_list_2_master").ToDictionary((DownloadList2Master x) => x.DlcId);
        if (onFinish != null)
        {
            onFinish();
        }
        yield return banners;
    }

    /// <summary>
    /// Keeps a banner when server time lies between StartTime and EndTime, with both ends included.
    /// Constant display-type banners are kept only for beginners.
    /// </summary>
    private Dictionary<int, BannerMaster> SelectBannerMaster(Dictionary<int,BannerMaster> banners)
    {

        //引数のバナーデータから処理
        Dictionary<int, BannerMaster> fixBanners = new Dictionary<int, BannerMaster>();
        foreach (var banner in banners.Values)
        {
            //常設の初心者バナーチェック
            if (!isBeginner && banner.DisplayType == (int)DisplayType.Constant)
            {
                continue;
            }

            //期間内かどうかの判定
            if (banner.StartTime > user.CurrentServerTime.ToLocalTime()) //スタート日時以降
            {
                continue;
            }
            if (banner.EndTime < user.CurrentServerTime.ToLocalTime()) //終了日時以前
            {
                continue;
            }

            fixBanners.Add(banner.BannerMasterId,banner);
        }
        return fixBanners;

    }
    /// <summary>
    /// bannerTimer starts at 0, so the first rotation happens on the first frame when banners are
    /// created and drawing is on; later rotations follow every 5 seconds.
    /// </summary>
    public void Update()
    {

        if (!isAllBannerCreatted || !isDrawBanner)
        {
            return;
        }
        //もしタイマーのカウントが0になったら回転アニメーション
        bannerTimer -= Time.deltaTime;
        if (bannerTimer <= 0.0f)
        {
            StartFallDownBanner();
            bannerTimer = BANNER_ANIMATION_INTERVAL;
        }

        // An inactive object no longer receives Update, so the object stays hidden until something
        // reactivates it, as ResetbannerData does.
        this.gameObject.SetActive(!scene2_1.activeSelf);
    }

    /// <summary>
    /// バナー回転アニメーションの開始を司る
    /// </summary>
    private void StartFallDownBanner()
    {
        //表示するバナーがない場合は処理をしない
        if (banners.Count <= 0)
        {
            return;
        }
        // With one banner only the first rotation runs, and that banner then stays on screen.
        if (banners.Count == 1 && !isFirstAnimation)
        {
            return;
        }

        //回転アニメーション開始
        if (currentBannerIndex - 1 >= 0)
        {
            Animator anim = banners[currentBannerIndex - 1].sceneChangeButton.GetComponent<Animator>();
            anim.runtimeAnimatorController = bannerAnimations[1];
        }
        else
        {
            Animator anim = banners[banners.Count - 1].sceneChangeButton.GetComponent<Animator>();
            anim.runtimeAnimatorController = bannerAnimations[1];
        }


        //次のバナーを出現させて、次回回転アニメを再生するための処理
        float time = isFirstAnimation ? 0.0f : 0.4f;
        // Invoke looks the method up by its name string, so renaming StartPopUpBanner stops it
        // being called without a compile error.
        Invoke("StartPopUpBanner", time); //回転アニメーションが終わってから始まるため、ディレイをかける
        isFirstAnimation = false;
    }
    /// <summary>
    /// バナー出現アニメーションの開始を司る。
    /// </summary>
    private void StartPopUpBanner()
    {
        // バナーの出現アニメーションを手動で行う
        if (currentBannerIndex < banners.Count)
        {
            banners[currentBannerIndex].sceneChangeButton.gameObject.SetActive(true);
            //アニメーターを通してアニメーション実行
            Animator anim = banners[currentBannerIndex].sceneChangeButton.GetComponent<Animator>();
            anim.runtimeAnimatorController = bannerAnimations[0];
            currentBannerIndex++;
        }
        //バナーのカウントが範囲を超えていたら初期化
        if (currentBannerIndex >= banners.Count)
        {
            currentBannerIndex = 0;
        }
    }
    #endregion
    #endregion
}
