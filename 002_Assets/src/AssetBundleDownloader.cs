/*
 * Downloads asset bundles listed in a master table from the CDN through Unity's versioned download
 * cache, keeps the atlases, sound clips and textures loaded from them in per-type dictionaries,
 * and applies them to the scene. Start requests the download master. A coroutine then polls until
 * the master is ready and starts one load per inspector entry. Each load that ends bumps a
 * counter, and once all have ended the loading indicator is hidden. Other callers fetch single
 * bundles through the callback-taking methods. A shared list of in-flight file names coordinates
 * overlapping loads, and each bundle passed to SetCache is remembered so that OnDestroy or
 * ClearAssets can unload it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;

/// <summary>
/// AssettBundleをキャッシュにDLしてアトラスの差し替え
/// またはTexture変数にアサインする
/// </summary>
public class AssetBundleDownloader : MonoBehaviour
{
    /// <summary>
    /// RSDKで設定しているアセットプラットフォーム情報
    /// </summary>
    const string platform = "android";


    /// <summary>
    /// assetbundleのURL
    /// </summary>
    public static string baseUrl { get { return Config.parameter["CdnHost"] + "/Contents/{3}/{2}/{0}_{1}.unity3d"; } }

    /// <summary>
    /// Only carries the inspector header; the code never reads headerText.
    /// </summary>
    [HeaderAttribute("シーンで利用するassetBundle", "書式 ： filename-version-type")]
    public string headerText;

    /// <summary>
    /// When assigned, shows the main texture of any downloaded atlas whose file name contains
    /// "monst"; see AtlasReplace.
    /// </summary>
    public UITexture debugtex;

#region インスペクター表示用
    /// <summary>
    /// アトラスキャッシュテーブル
    /// </summary>
    private Dictionary<string, UIAtlas> AtlasCache = new Dictionary<string, UIAtlas>();

    /// <summary>
    /// SEキャッシュテーブル
    /// </summary>
    private Dictionary<string, AudioClip> SeCache = new Dictionary<string, AudioClip>();

    /// <summary>
    /// Voiceキャッシュテーブル
    /// </summary>
    private Dictionary<string, AudioClip> VoiceCache = new Dictionary<string, AudioClip>();

    /// <summary>
    /// SpriteStudioキャッシュテーブル
    /// </summary>
    private Dictionary<string, Texture> SpriteStudioCache = new Dictionary<string, Texture>();

    /// <summary>
    /// Iconキャッシュテーブル
    /// </summary>
    private Dictionary<string, Texture> IconCache = new Dictionary<string, Texture>();

    /// <summary>
    /// 全終了時にアンロードするためのアセットリスト
    /// </summary>
    private HashSet<AssetBundle> BundleList =new HashSet<AssetBundle>();

    /// <summary>
    /// インスペクターから設定するfilename-version-type形式リスト
    /// </summary>
    public List<string> Filename = new List<string>();
#endregion

    /// <summary>
    /// Number of inspector-started loads that have ended, counted by CountDownload whether the load
    /// stored anything or returned early.
    /// </summary>
    private int downloadCount;

    /// <summary>
    /// Total number of loads expected from the inspector list; CountDownload compares downloadCount
    /// against it.
    /// </summary>
    private int downloadMaxCount;

    /// <summary>
    /// Gates the inspector download pass; when false, DownloadByDownloadList hides the loading
    /// indicator without loading anything.
    /// </summary>
    private bool AtlasDownload = true;

    /// <summary>
    /// ロード中リスト
    /// SSロード中の場合はネットならすぐ終わるので対応不要とする（はずだった・・・）
    /// ・・・
    /// ロード中の同名ファイルロードが重なってしまいダウンロードリストが崩壊した（android 4.03）ため、別途ロード中の管理をする
    /// </summary>
    private List<string> loadingFiles = new List<string>();

    /// <summary>
    /// Read only by LoadAssetBundleOne, before it starts and after a failed request; ClearAssets
    /// sets it so pending single loads end without a dialog or callback.
    /// </summary>
    [HideInInspector]
    public bool StopDownload = false;

    /// <summary>
    /// Lets other components poll whether the inspector download pass is still running.
    /// </summary>
    public bool Downloading
    {
        get
        {
            return downloading;
        }
    }

    private bool downloading = false;

    /// <summary>
    /// Marks the downloader busy before Start runs, so Downloading reads true from the very first
    /// frame.
    /// </summary>
    public void Awake()
    {
         downloading = true;
    }

    // Use this for initialization
    public void Start()
    {
        // Only requests the master load; DownloadByDownloadList polls Cache until the master
        // arrives.
        SceneManager.sceneManager.Comon.LoadMaster<DownloadList2Master>("download_list_2_master");
        downloading = true;
        SceneManager.sceneController.EnableLoading(50);
        // Empties the in-flight names under the same lock the list helpers use.
        lock(loadingFiles){
            loadingFiles.Clear();
        }

        StartCoroutine(DownloadByDownloadList());
    }

    IEnumerator DownloadByDownloadList()
    {
        // Polls once per frame. On a cache error it resets the error, hides the indicator, shows a
        // connection dialog whose OK moves to scene "6", and ends without starting any downloads.
        while (!Cache.IsPrepared("download_list_2_master"))
        {
            if (Cache.HasError)
            {
                Cache.ResetError();
                SceneManager.sceneController.DisableLoading(true);
                DialogManager.ShowCommonDialogWithConnectionErrorTemplate(
                    () => { SceneManager.sceneController.SetNextScene("6"); });
                yield break;
            }
            yield return null;
        }

        // Indexes the master rows by DlcId; ToDictionary throws if two rows share an id.
        var downloadList = Cache.GetMaster<DownloadList2Master>("download_list_2_master").ToDictionary(x => x.DlcId);

        if (AtlasDownload)
        {
            downloading = true;
            //受け取りアトラスデータがある場合ダウンロード
            int count = 0;
            // Set before the loop, so CountDownload compares against the full inspector count;
            // e.g. with three entries the third load to end clears downloading.
            downloadMaxCount = Filename.Count;
            foreach (var filename in Filename)
            {
                // Entries are written as filename-version-type, but only the part before the first
                // '-' is used, as the DlcId; version and type come from the master row. E.g.
                // "abc-3-atlas" looks up "abc".
                var split = filename.Split('-');
                // A missing id stops the loop, hides the indicator and clears downloading; loads
                // already started keep running and are still counted.
                if (!downloadList.ContainsKey(split[0]))
                {
                    Debug.Log("not found download list key");
                    SceneManager.sceneController.DisableLoading(50);
                    downloading = false;
                    break;
                }
                var file = downloadList[split[0]];
                DownLoadAsset(file.DlcId, file.DlcVersion, file.FileType, count);
                count++;
            }
            // With an empty list no load runs, so CountDownload never fires and the indicator has
            // to be hidden here.
            if (downloadMaxCount == 0)
            {
                SceneManager.sceneController.DisableLoading(50);
                downloading = false;
            }
        }
        else
        {
            SceneManager.sceneController.DisableLoading(50);
            downloading = false;
        }

    }


    /// <summary>
    /// Starts an asynchronous load wrapped in LoadAndCount, so the inspector counter advances when
    /// the load ends. On success the callback applies the result by type: atlases replace sprite
    /// atlases, SE and voice clips go to SoundManager with 2 and 3, and sprite_studio or icon
    /// results only stay cached.
    /// </summary>
    public void DownLoadAsset(string filename, int version, string type, int count)
    {
        //アセットダイナミックDL
        StartCoroutine
            (
                LoadAndCount(LoadAssetBundle
                ( //ネット通信
                    filename,
                    version,
                    type,
                    () =>
                    {
                        switch (type)
                        {
                            case "atlas":
                                //アトラス差し替え
                                AtlasReplace(AtlasCache[filename], filename);
                                break;
                            case "se":
                                //SEキャシュ格納
                                AudioSet(SeCache[filename], 2);
                                break;
                            case "voice":
                                //ボイスキャシュ格納
                                AudioSet(VoiceCache[filename], 3);
                                break;
                            case "sprite_studio":
                                break;
                            case "icon":
                                break;
                        }
                    },
                    count
                ))
            );
    }

    /// <summary>
    /// Waits for the load to finish, whether it stored anything or exited early, then counts it
    /// exactly once.
    /// </summary>
    private IEnumerator LoadAndCount(IEnumerator load)
    {
        yield return StartCoroutine(load);
        CountDownload();
    }

    /// <summary>
    /// Loads one bundle into the type caches and then calls onFinish. A version of 0 or less, an
    /// empty type, or a name starting with "11801" ends at once without the callback.
    /// </summary>
    public IEnumerator LoadAssetBundle(string fileName, int version, string type, System.Action onFinish = null, int count = -1)
    {

        //モンスターリストでは、versionが0なのでスキップ
        if (version <= 0)
        {
            yield break;
        }

        if (string.IsNullOrEmpty(type))
        {
            yield break;
        }

        if (fileName.StartsWith("11801"))
        {
            yield break;
        }

        // If the name is already in flight, this waits a single frame and continues without
        // registering the name; LoadAssetBundleOne instead waits until the other load ends.
        if (CheckLoadingFile(fileName))
        {
            yield return null;
        }
        else
        {
            SetLoadingFile(fileName);
        }

        // A name found in any cache table skips the network and goes straight to the callback, so
        // repeated requests reuse the first load.
        if (!AtlasCache.ContainsKey(fileName) && !SeCache.ContainsKey(fileName) && !VoiceCache.ContainsKey(fileName) && !SpriteStudioCache.ContainsKey(fileName) && !IconCache.ContainsKey(fileName))
        {
            // Waits until Unity's disk cache is ready and enabled before asking it for a versioned
            // download.
            while (!Caching.ready || !Caching.enabled)
            {
                yield return null;
            }

            // Placeholders are {0} name, {1} platform, {2} type and {3} version. E.g. "abc",
            // version 5 and "atlas" give CdnHost + "/Contents/5/atlas/abc_android.unity3d".
            string url = string.Format(baseUrl, fileName, platform, type, version);
            Debug.Log("AsettBundleURL : " + url);

            // Returns the disk-cached copy when this url is cached under this version number,
            // otherwise downloads it; raising the version in the master forces a fresh download.
            using (WWW www = WWW.LoadFromCacheOrDownload(url, version))
            {
                yield return www;
                // On failure the in-flight mark is removed and onFinish is skipped; the dialog's
                // OK leads to scene "6".
                if (www.error != null)
                {
                    DialogManager.ShowCommonDialogWithConnectionErrorTemplate(
                            () => { SceneManager.sceneController.SetNextScene("6"); }
                        );
                    DeleteLoadingFile(fileName);
                    yield break;
                }

                var asset = www.assetBundle;
                SetCache(type, fileName, asset);
            }
        }

        if (onFinish != null)
        {
            onFinish();
        }
        // Clears the in-flight mark after the callback, so a LoadAssetBundleOne waiting on the
        // same name resumes only once the caches are filled.
        DeleteLoadingFile(fileName);
    }

    /// <summary>
    /// Prefetches each listed bundle into Unity's disk cache one after another, unloading it right
    /// away so nothing enters the memory tables. onFinish runs once for each file that passes the
    /// version and type checks, including after a download error and for names starting with
    /// "11801", which are not downloaded.
    /// </summary>
    public IEnumerator LoadAssetBundleAll(DownloadList2Master[] fileList, System.Action onFinish = null, int count = -1)
    {
        foreach (var file in fileList)
        {

            int version = file.DlcVersion;
            string fileName = file.DlcId;
            string type = file.FileType;

            //モンスターリストでは、versionが0なのでスキップ
            if (version <= 0)
            {
                continue;
            }

            if (string.IsNullOrEmpty(type))
            {
                continue;
            }

            if (fileName.StartsWith("11801"))
            {
                if (onFinish != null)
                {
                    onFinish();
                }
            }
            else
            {

                if (CheckLoadingFile(fileName))
                {
                    yield return null;
                }
                else
                {
                    SetLoadingFile(fileName);
                }

                if (!AtlasCache.ContainsKey(fileName) && !SeCache.ContainsKey(fileName) && !VoiceCache.ContainsKey(fileName) && !SpriteStudioCache.ContainsKey(fileName) && !IconCache.ContainsKey(fileName))
                {
                    while (!Caching.ready || !Caching.enabled)
                    {
                        yield return null;
                    }

                    string url = string.Format(baseUrl, fileName, platform, type, version);
                    Debug.Log("AsettBundleURL : " + url);

                    using (WWW www = WWW.LoadFromCacheOrDownload(url, version))
                    {
                        yield return www;
                        if (www.error != null)
                        {
                            DialogManager.ShowCommonDialogWithConnectionErrorTemplate(
                                    () => { SceneManager.sceneController.SetNextScene("6"); }
                                );
                            DeleteLoadingFile(fileName);
                        }
                        else
                        {
                            // Unload(true) also destroys any objects loaded from the bundle; only
                            // the disk-cached copy remains for later loads.
                            www.assetBundle.Unload(true);
                        }
                    }
                }

                if (onFinish != null)
                {
                    onFinish();
                }
                DeleteLoadingFile(fileName);
            }
        }
    }

    /// <summary>
    /// Single-file load used by the Get methods. It waits while the same name is in flight, then
    /// reuses or fills the caches and hands onFinish the object cached for its type. Early exits,
    /// StopDownload and errors return without calling onFinish, and a type missing from the switch
    /// stores and returns nothing.
    /// </summary>
    public IEnumerator LoadAssetBundleOne(string fileName, int version, string type, System.Action<object> onFinish)
    {

        //モンスターリストでは、versionが0なのでスキップ
        if (version <= 0)
        {
            yield break;
        }

        if (string.IsNullOrEmpty(type))
        {
            yield break;
        }

        if (fileName.StartsWith("11801"))
        {
            yield break;
        }

        if(StopDownload)
        {
            yield break;
        }

        // Because it waits for the whole duration, unlike LoadAssetBundle, a second request for
        // the same name finds the first result in the cache and skips the network.
        while (CheckLoadingFile(fileName))
        {
            yield return null;
        }

        SetLoadingFile(fileName);

        if (!AtlasCache.ContainsKey(fileName) && !SeCache.ContainsKey(fileName) && !VoiceCache.ContainsKey(fileName) && !SpriteStudioCache.ContainsKey(fileName) && !IconCache.ContainsKey(fileName))
        {
            while (!Caching.ready || !Caching.enabled)
            {
                yield return null;
            }

            string url = string.Format(baseUrl, fileName, platform, type, version);
            Debug.Log("AsettBundleURL : " + url);

            using (WWW www = WWW.LoadFromCacheOrDownload(url, version))
            {
                yield return www;
                if (www.error != null)
                {
                    // After ClearAssets, a failed request ends quietly without the error dialog.
                    if(StopDownload)
                    {
                        yield break;
                    }

                    Debug.LogError("LoadAssetBundleOne:Error:" + www.error + url);
                    DialogManager.ShowCommonDialogWithConnectionErrorTemplate(
                            () => { SceneManager.sceneController.SetNextScene("6"); }
                        );
                    DeleteLoadingFile(fileName);
                    yield break;
                }

                var asset = www.assetBundle;
                SetCache(type, fileName, asset);
            }
        }

        // The result is passed as object; GetTextureIcon and GetTextureSS ignore it and read their
        // own cache instead.
        if (onFinish != null)
        {
            switch (type)
            {
                case "atlas":
                    onFinish(AtlasCache[fileName]);
                    break;
                case "se":
                    onFinish(SeCache[fileName]);
                    break;
                case "voice":
                    onFinish(VoiceCache[fileName]);
                    break;
                case "sprite_studio":
                    onFinish(SpriteStudioCache[fileName]);
                    break;
                case "icon":
                    onFinish(IconCache[fileName]);
                    break;
            }
        }

        DeleteLoadingFile(fileName);
    }

///バンドルキャッシュに格納
///<param name=type>LoadAssetBundleのtype指定 sprite_studioなど</param>
///<param name=fileName>アセット名</param>
///<param name=asset>格納する探索用アセット</param>
    void SetCache(string type, string fileName, AssetBundle asset)
    {
        // A null bundle is neither tracked nor cached.
        if (asset == null)
        {
            return;
        }

        // The bundle is recorded before the type switch, so OnDestroy and ClearAssets unload it
        // even when its type matches no table; the HashSet ignores a repeat of the same bundle.
        BundleList.Add(asset);

        switch(type)
        {
            case "atlas":
                // Looks up the asset named like the file with the wanted type; the as cast stores
                // null when the result is of another type.
                AtlasCache[fileName] = LoadAsset<UIAtlas>(fileName, asset).asset as UIAtlas;
                break;
            case "se":
                SeCache[fileName] = LoadAsset<AudioClip>(fileName, asset).asset as AudioClip;
                break;
            case "voice":
                VoiceCache[fileName] = LoadAsset<AudioClip>(fileName, asset).asset as AudioClip;
                break;
            case "sprite_studio":
                SpriteStudioCache[fileName] = LoadAsset<Texture>(fileName, asset).asset as Texture;
                break;
            case "icon":
                IconCache[fileName] = LoadAsset<Texture>(fileName, asset).asset as Texture;
                break;
        }
    }

    /// <summary>
    /// Asks the bundle for the asset named fileName of type T; a null bundle gives null, which
    /// SetCache rules out beforehand.
    /// </summary>
    AssetBundleRequest LoadAsset<T>(string fileName, AssetBundle asset)
    {
        return asset == null ? null : asset.LoadAsync(fileName, typeof(T));
    }

    /// <summary>
    /// These three helpers share loadingFiles under one lock; the list can hold a name more than
    /// once, and Remove drops a single occurrence.
    /// </summary>
    bool CheckLoadingFile(string file)
    {
        lock(loadingFiles){
            return loadingFiles.Any(x => x == file);
        }
    }
    void SetLoadingFile(string file)
    {
        lock(loadingFiles){
            loadingFiles.Add(file);
        }
    }

    void DeleteLoadingFile(string file)
    {
        lock(loadingFiles){
            loadingFiles.Remove(file);
        }
    }

    /// <summary>
    /// 指定されたファイルがキャッシュに存在しているかをチェックする
    /// </summary>
    /// <returns>
    /// あればtrue
    /// なければfalse
    /// </returns>
    public bool IsCached(string fileName, int version, string type)
    {
        // Uses the same early exits as the loaders, so a file the loaders would skip reports not
        // cached.
        if (version <= 0)
        {
            return false;
        }

        if (string.IsNullOrEmpty(type))
        {
            return false;
        }
        // Builds exactly the url the loaders use, so the check matches only bundles downloaded
        // with this same name, type and version.
        string url = string.Format(baseUrl, fileName, platform, type, version);
        return Caching.IsVersionCached(url, version);
    }

    /// <summary>
    /// アトラスが格納されているUISpriteの差し替えを行う
    /// </summary>
    /// <param name="atlas">新アトラス</param>
    void AtlasReplace(UIAtlas atlas, string filename)
    {
        //アトラスが含まれているオブジェクトを差し替える
        var items = transform.GetComponentsInChildren<UISprite>(true).Where(sprite => (sprite.atlas != null) && (string.Compare(sprite.atlas.name, filename, true) == 0));
        // Only names containing "monst" show the new atlas texture on debugtex; every matched
        // atlas still swaps its sprites below.
        if(filename.Contains("monst") && debugtex != null)
        {
            debugtex.mainTexture = atlas.spriteMaterial.mainTexture;
        }
        // Matches sprites under this object, inactive ones included, whose current atlas name
        // equals the file name ignoring case; e.g. file "Shop" replaces sprites that use atlas
        // "shop".
        foreach (var sprite in items)
        {
            sprite.atlas = atlas;
        }
    }

    /// <summary>
    /// Called once per ended inspector load; when the count reaches downloadMaxCount it clears
    /// downloading and hides the loading indicator.
    /// </summary>
    private void CountDownload()
    {
        ++downloadCount;
        if (downloadCount < downloadMaxCount)
        {
            return;
        }
        downloading = false;
        SceneManager.sceneController.DisableLoading(50);

    }

    /// <summary>
    /// With no SoundManager instance the clip is dropped and a connection dialog leads to scene
    /// "6"; otherwise the clip is added under the given source number.
    /// </summary>
    void AudioSet(AudioClip audio, int source)
    {
        if (SoundManager.Instance == null)
        {
            DialogManager.ShowCommonDialogWithConnectionErrorTemplate(
                    () => { SceneManager.sceneController.SetNextScene("6"); }
                );
        }
        else
        {
            SoundManager.Instance.AddAudioClip(audio, source);
        }
    }

    /// <summary>
    /// アイコン画像のtextureを返す
    /// </summary>
    /// <param name="fileName">ファイル名</param>
    public void GetTextureIcon(string fileName, int version, string type, System.Action<UnityEngine.Texture> onFinish)
    {
        // Ignores the callback argument and reads IconCache directly, so the type passed must be
        // "icon" for the lookup to find the entry.
        StartCoroutine(LoadAssetBundleOne(fileName, version, type, res =>
        {
            onFinish(IconCache[fileName]);
        }));
    }

    public void GetTextureSS(DownloadList2Master dlc, System.Action<UnityEngine.Texture> onFinish)
    {
        // Takes the name, version and type from the master row and reads SpriteStudioCache, so the
        // row's type must be "sprite_studio".
        StartCoroutine(LoadAssetBundleOne(dlc.DlcId, dlc.DlcVersion, dlc.FileType, res =>
        {
            Texture tex = SpriteStudioCache[dlc.DlcId];

            onFinish(tex);
        }));
    }

    /// <summary>
    /// 全キャッシュの削除
    /// </summary>
    public void OnDestroy()
    {
        //各キャッシュをクリア
        AtlasCache.Clear();
        VoiceCache.Clear();
        SpriteStudioCache.Clear();
        SeCache.Clear();
        IconCache.Clear();
        // Unload(false) frees the bundles but keeps any assets already loaded from them.
        foreach (AssetBundle asset in BundleList)
        {
            asset.Unload(false);
        }
    }

    /// <summary>
    /// 全キャッシュの削除
    /// </summary>
    public void ClearAssets()
    {
        // Makes pending LoadAssetBundleOne calls stop at their next StopDownload check; nothing in
        // this class resets the flag.
        StopDownload = true;

        //各キャッシュをクリア
        AtlasCache.Clear();
        VoiceCache.Clear();
        SpriteStudioCache.Clear();
        SeCache.Clear();
        IconCache.Clear();

        foreach (AssetBundle asset in BundleList)
        {
            asset.Unload(false);
        }

        // Emptied so that a later clear or OnDestroy does not unload the same bundles again.
        BundleList.Clear();
    }

    /// <summary>
    /// 音声のDLを行う
    /// </summary>
    /// <param name="fileName">ファイル名</param>
    /// <param name="version">バージョン情報</param>
    /// <param name="type">タイプ</param>
    /// <param name="onFinish">終了時か読み込みに失敗時に処理</param>
    public void GetAudio(string fileName, int version, string type, System.Action onFinish)
    {
        // The callback runs only when the load reaches its end, so early exits and failed
        // downloads skip both AudioSet and onFinish; types other than se and voice go straight to
        // onFinish.
        StartCoroutine(LoadAssetBundleOne(fileName, version, type, res =>
        {
            switch (type)
            {
                case "se":
                    AudioSet(SeCache[fileName], 2);
                    break;
                case "voice":
                    AudioSet(VoiceCache[fileName], 3);
                    break;
            }
            if (onFinish == null)
            {
                return;
            }
            onFinish();
        }));
    }
}
