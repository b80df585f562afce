/*
 * Drives screen changes: switching sub-screens within a level, leaving it through the "loading"
 * level, and showing loading indicators. Awake plays an opening mask tween unless the level is
 * "loading" or useFade is off; isFade stays true until Opened runs, blocking clicks and
 * ChangeScene. OnClicked or SetNextScene store a key in btnName; Update polls ChangeScene, which
 * plays the closing mask, after which Closed looks the key up in nextSceneName and loads
 * "loading". MoveScene and SetScene activate the Scene script and object whose name matches.
 * Indicator methods track the shown loadObj index in loadingType and pending ids in loadingId.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class SceneController : MonoBehaviour
{
	/// <summary>
	/// The fade sprite and both mask objects must all be assigned for any transition animation; if
	/// one is missing, Awake clears isFade and ChangeScene goes straight to Closed.
	/// </summary>
	public GameObject fadeObj;
	public GameObject inMaskObj;
	public GameObject outMaskObj;
	/// <summary>
	/// Loading indicators indexed by loading type; loadingType holds the index currently shown, or
	/// -1 when none is.
	/// </summary>
	public GameObject[] loadObj;

	// Loading indicator types of EnableLoading (indexes into loadObj).
	public static class Window {
		public static class ShowType {
			public const int TOP = 0;
		}
	}

	private GameObject[] sceneObj;
	private Scene[] sceneScript;
	private string defaultScene;
	private string startScene;
	private int drawSceneLen;
	private int scriptLen;
	/// <summary>
	/// Pending transition key such as "2-2"; while it is non-empty, ChangeScene starts a
	/// transition, and Closed clears it.
	/// </summary>
	private string btnName;
	private bool isFade;
	private DialogController dlgCtrl;
	private bool isDebugDraw;
	private List<int> loadingId = new List<int>();
	private int loadingType = -1;

	/// <summary>
	/// Static, so it carries into later levels: Awake on the "loading" level keeps a false value,
	/// and the next level's Awake then skips its fade and resets it to true.
	/// </summary>
	public static bool useFade = true;

	///////////////////////////////////////////////////////////////////////////

	private string[,] nextSceneName = {
		// ボタン名, シーン名, ロード中を表示するまでの待ち時間(フレーム数)
		{ "1",   "p1_monsterTop",    "1" },			// タップでホームへ
		{ "2",   "p2_missionTop",    "0" },			// クエストへ
		{ "2-2", "p2-2_partySelect", "0" },			// パーティ選択へ
		{ "2-4", "p2-4_result",      "0" },			// クエスト結果へ
		{ "2-10","p2-10_pvpTop",     "1" },			// 闘技場へ（バトル前の画面）
		{ "3",   "p3_battle",        "120" },		// バトルへ
		{ "4",   "p4_gachaTop",      "120" },		// ガチャへ
		{ "5",   "p5_friendTop",     "1" },			// フレンドへ
		{ "6",   "p6_appTop",        "1" },			// 設定
		{ "6-1", "p6-1_changeMobile","1" },			// 機種変更へ
		{ "6-5", "p2_missionTop",    "1" },			// メッセージボックス（お知らせ間等、クエスト画面に戻る）
		{ "6-6", "p6-6_otherMenu",   "1" },			// 設定
		{ "6-7", "p6-7_managerInfo", "1" },			// トレーナー情報
		{ "6-9", "p6-9_serialList",  "1" },			// シリアルコード
		{ "6-10","p6-10_achievementSerial",  "1" }, // 実績達成でシリアルコードを入力してもらう画面
		{ "6-11","p6-11_profile",    "1" }, // プロフィール
		{ "6-30","p6-30_newsScene",  "1" },			// お知らせ
		{ "6-40","p6-40_itemList",   "1" },			// アイテム
		{ "6-45","p6-45_achievement","1" },			// 実績
		{ "6-50","p6-50_shopTop",    "1" },			// ショップ
		{ "6-60","p6-60_nameInput",  "1" }, // 初回ログイン時のデフォルトモンスター選択後の名前入力
		{ "6-65","p6-65_tutorial",   "1" }, // 初回ログイン時のチュートリアル
		{ "6-70","p6-70_presentBox", "1" }, // 配布アイテム受取画面
		{ "6-75","p6-75_tutorial2",  "1" }, // ステージ2完了時のチュートリアル
		{ "6-80","p6-80_downloader", "1" }, // ダウンローダ画面へ
		{ "6-99","p6-99_maint",       "1" },		// メンテナンス中へ
	};
	///////////////////////////////////////////////////////////////////////////

	private string lastScene = string.Empty;

	public void Awake()
	{
		Application.targetFrameRate = 60;

		GameObject obj = GameObject.Find("dialogController");

		if(obj != null) {
			dlgCtrl = obj.GetComponent<DialogController>();
		}

		DebugText.PushLog("StartScene:" + Application.loadedLevelName);

		if(this.fadeObj != null && this.inMaskObj != null && this.outMaskObj != null) {
			this.outMaskObj.SetActive(false);
			if(string.Compare(Application.loadedLevelName, "loading") == 0 || useFade == false) {
				this.fadeObj.SetActive(false);
				this.inMaskObj.SetActive(false);
				this.isFade = false;
				if(string.Compare(Application.loadedLevelName, "loading") != 0) {
					SceneController.useFade = true;
				}
			} else {
				this.fadeObj.SetActive(true);
				UISprite sp = this.fadeObj.GetComponent<UISprite>();
				sp.alpha = 1.0f;

				inMaskObj.SetActive(true);
				// Restarts the opening mask tween from its start; Opened runs when it finishes.
				TweenScale ts = this.inMaskObj.GetComponent<TweenScale>();
				ts.PlayForward();
				ts.ResetToBeginning();
				ts.SetOnFinished(Opened);

				// The timer's call does nothing if the tween already ended the fade, since
				// SafeMaskTweenOpen checks isFade first.
				this.Invoke("SafeMaskTweenOpen", 1.2f);	// 最大でも1.2秒経ったら開く

				this.isFade = true;
			}
		} else {
			this.isFade = false;
		}
	}

	private void SafeMaskTweenOpen()
	{
		if(this.isFade == true)
		{
			this.Opened();
		}
	}

	public void Start()
	{}

/// <summary>
/// Loops forever, logging Mono heap and total memory use in KB every 3 seconds; for example 1048576
/// used of 2097152 bytes prints "1024/2048 kb(50.0%)".
/// </summary>
IEnumerator DebugDraw()
{
	while(true) {
		var monoUsed = Profiler.GetMonoUsedSize();
		var monoSize = Profiler.GetMonoHeapSize();
		var totalUsed = Profiler.GetTotalAllocatedMemory();
		var totalSize = Profiler.GetTotalReservedMemory();
		string buf = string.Format("{0}/{1} kb({2:f1}%){3}/{4} kb({5:f1}%)",
				monoUsed / 1024, monoSize / 1024, 100.0 * monoUsed / monoSize,
				totalUsed / 1024, totalSize / 1024, 100.0 * totalUsed / totalSize);
		Debug.Log("*************************" + buf);
		yield return new WaitForSeconds(3);
	}
}

	// Update is called once per frame
	public void Update()
	{
		// Polling here means a key stored by OnClicked or SetNextScene starts its transition on a
		// later frame, once no fade is running.
		ChangeScene();
	}

	/// <summary>
	/// Activates the sub-screen named "Scene" plus startScene, or plus defaultScene when startScene
	/// is empty; for example startScene "3" selects "Scene3". With both empty nothing changes.
	/// </summary>
	public void SetStartScene()
	{
		string nextName = string.Empty;

		if(!string.IsNullOrEmpty(defaultScene)) {
			nextName = defaultScene;
		}

		if(!string.IsNullOrEmpty(startScene)) {
			nextName = startScene;
		}

		if(!string.IsNullOrEmpty(nextName)) {
			nextName = "Scene" + nextName;

			for(int i = 0; i < scriptLen; i++) {
				if(string.Compare(nextName, sceneScript[i].name) == 0) {
					sceneScript[i].enabled = true;
				} else {
					sceneScript[i].enabled = false;
				}
			}

			for(int i = 0; i < drawSceneLen; i++) {
				if(string.Compare(nextName, sceneObj[i].name) == 0) {
					sceneObj[i].SetActive(true);
				} else {
					sceneObj[i].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Parses the clicked button's name: "button2-2_3" loses "button" and splits on '_' into
	/// btnName "2-2" and startScene "3", which SceneManager also receives. A null argument falls
	/// back to the current UI button; clicks during a fade are ignored.
	/// </summary>
	public void OnClicked(GameObject obj)
	{
		if(this.isFade == true) {
			return;
		}

		if(obj == null) {
			obj = UIButton.current.gameObject;
		}

		this.btnName = obj.name;

		this.btnName = this.btnName.Replace("button", string.Empty);
		this.btnName = this.btnName.Replace("Button", string.Empty);

		string[] tmpBuff = this.btnName.Split('_');
		this.btnName = tmpBuff[0];

		// An empty suffix, as in "button2_", leaves the previous start scene in place.
		if(tmpBuff.Length >= 2) {
			if(!string.IsNullOrEmpty(tmpBuff[1])) {
				this.startScene = tmpBuff[1];
				SceneManager.sceneManager.StartScene = tmpBuff[1];
			}
		}

		DebugText.PushLog("OnClicked:" + this.btnName);
		DialogManager.OnChangeSceneAction();

		GameObject assetbundleDownloader = GameObject.Find("assetbundleDownloader");
		if(assetbundleDownloader == null) {
			return;
		}

		AssetBundleDownloader downloader = assetbundleDownloader.GetComponent<AssetBundleDownloader>();
		if(downloader == null) {
			return;
		}
		
		downloader.ClearAssets();
	}

	/// <summary>
	/// Same parsing as OnClicked for a name passed in, but it runs even during a fade, and a suffix
	/// is stored even when empty.
	/// </summary>
	public void SetNextScene(string name)
	{
		this.btnName = name;

		this.btnName = this.btnName.Replace("button", string.Empty);
		this.btnName = this.btnName.Replace("Button", string.Empty);

		string[] tmpBuff = this.btnName.Split('_');
		this.btnName = tmpBuff[0];

		if(tmpBuff.Length >= 2) {
			this.startScene = tmpBuff[1];
			SceneManager.sceneManager.StartScene = tmpBuff[1];
		}

		DebugText.PushLog("SetNextScene:" + this.btnName);
		DialogManager.OnChangeSceneAction();

		GameObject assetbundleDownloader = GameObject.Find("assetbundleDownloader");
		if(assetbundleDownloader == null) {
			return;
		}

		AssetBundleDownloader downloader = assetbundleDownloader.GetComponent<AssetBundleDownloader>();
		if(downloader == null) {
			return;
		}

		downloader.ClearAssets();
	}

	/// <summary>
	/// Starts the closing transition for a pending btnName. On the "loading" level or with useFade
	/// off it calls Closed at once; otherwise Closed runs when the closing mask finishes, and
	/// isFade stops later frames restarting it while btnName stays set.
	/// </summary>
	public void ChangeScene()
	{
		if(this.isFade == true) {
			return;
		}

		if(string.IsNullOrEmpty(this.btnName)) {
			return;
		}

		DebugText.PushLog("ChangeScene:" + this.btnName);

		if(this.fadeObj != null && this.inMaskObj != null && this.outMaskObj != null) {
			this.inMaskObj.SetActive(false);

			if(string.Compare(Application.loadedLevelName, "loading") == 0 || SceneController.useFade == false) {
				this.fadeObj.SetActive(false);
				this.isFade = false;
				this.Closed();
			} else {
				this.fadeObj.SetActive(true);

		    	this.outMaskObj.SetActive(true);
				TweenScale ts = this.outMaskObj.GetComponent<TweenScale>();
				ts.PlayForward();
				ts.ResetToBeginning();

				ts.enabled = true;

				ts.SetOnFinished(Closed);
				this.isFade = true;
			}
		} else {
			this.Closed();
		}
	}

	/// <summary>
	/// Switches sub-screens inside the level: "button3" becomes "Scene3". Other scripts are
	/// released if enabled and disabled before dialogs close; then the match is enabled and reset,
	/// and only its object stays active.
	/// </summary>
	public void MoveScene(GameObject obj)
	{
		if(this.isFade == true) {
			return;
		}

		if(obj == null) {
			obj = UIButton.current.gameObject;
		}

		string nextName = obj.name;

		nextName = nextName.Replace("button", "Scene");
		nextName = nextName.Replace("Button", "Scene");

		DebugText.PushLog("MoveScene:" + nextName + ":" + lastScene);

		lastScene = nextName;

		for(int i = 0; i < scriptLen; i++) {
			if(string.Compare(nextName, sceneScript[i].name) != 0) {
				if(sceneScript[i].enabled == true) {
					sceneScript[i].Release();
				}
				sceneScript[i].enabled = false;
			}
		}

		if(dlgCtrl != null) {
			dlgCtrl.CloseAll();
		}

		DialogManager.CloseAllDialog();

		for(int i = 0; i < scriptLen; i++) {
			if(string.Compare(nextName, sceneScript[i].name) == 0) {
				sceneScript[i].enabled = true;
				sceneScript[i].Reset();
			}
		}

		for(int i = 0; i < drawSceneLen; i++) {
			if(string.Compare(nextName, sceneObj[i].name) == 0) {
				sceneObj[i].SetActive(true);
			} else {
				sceneObj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// String form of MoveScene that also hides loading indicators and ignores isFade; "3" or
	/// "button3" both become "Scene3".
	/// </summary>
	public void SetScene(string name, bool isSameScene = false)
	{
		name = name.Replace("button", string.Empty);
		name = name.Replace("Button", string.Empty);

		name = "Scene" + name;

		DebugText.PushLog("SetScene:" + name + ":" + lastScene);

		// With isSameScene true, a request for the sub-screen already shown returns without
		// releasing or resetting it.
		if(isSameScene && string.Compare(name, lastScene) == 0) {
			return;
		}

		lastScene = name;

		for(int i = 0; i < scriptLen; i++) {
			if(string.Compare(lastScene, sceneScript[i].name) != 0) {
				if(sceneScript[i].enabled == true) {
					sceneScript[i].Release();
				}
				sceneScript[i].enabled = false;
			}
		}

		if(dlgCtrl != null) {
			dlgCtrl.CloseAll();
		}

		DialogManager.CloseAllDialog();

		AllDisableLoading();

		for(int i = 0; i < scriptLen; i++) {
			if(string.Compare(lastScene, sceneScript[i].name) == 0) {
				sceneScript[i].enabled = true;
				sceneScript[i].Reset();
			}
		}

		for(int i = 0; i < drawSceneLen; i++) {
			if(string.Compare(lastScene, sceneObj[i].name) == 0) {
				sceneObj[i].SetActive(true);
			} else {
				sceneObj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Ends the opening fade, reached through the mask tween callback or the timer; when fadeObj
	/// exists it also sets useFade back to true.
	/// </summary>
	public void Opened()
	{
		this.isFade = false;

		if(this.fadeObj != null) {
			this.fadeObj.SetActive(false);

			SceneController.useFade = true;
		}

		isDebugDraw = true;
	}

	/// <summary>
	/// Loads the "loading" level with the target from nextSceneName: btnName "3" gives "p3_battle"
	/// and 120 frames. A key missing from the table reloads the current level through "loading".
	/// </summary>
	public void Closed()
	{
		this.isFade = false;

		int sceneCount = nextSceneName.GetLength(0);
		for(int i = 0; i < sceneCount; i++) {
			if(string.Compare(nextSceneName[i,0], btnName) == 0) {
				this.btnName = string.Empty;
				// Third-column entries must be integer strings, since int.Parse throws otherwise.
				int idx = int.Parse(nextSceneName[i,2]);	// ロード中を表示するまでの待ち時間(フレーム数)。
				LoadingController.SetNextScene(nextSceneName[i,1], idx);
				Application.LoadLevel("loading");
				SceneManager.IsCreateSceneCtrl = false;
				return;
			}
		}

		this.btnName = string.Empty;
		LoadingController.SetNextScene(Application.loadedLevelName);
		Application.LoadLevel("loading");
		SceneManager.IsCreateSceneCtrl = false;
	}

	// ローディング主体クラスからロードのON/OFFを外部操作のためのパブリックメソッド
	public void SetLoading(bool enable, int type = 0)
	{
		// Disabling hides loadObj[type], so pass the same type that was enabled.
		if(enable) {
			this.loadingType = type;
		} else {
			this.loadingType = -1;
		}
		this.loadObj[type].SetActive(enable);
	}

	// 引き渡されたtypeと現在のloadingTypeを比較して
	// 現在と引数が異なる場合は、現在のローディングをOFFにして引数typeのローディングを有効にする
	/// <param name='isFinishLoading'>Is finish loading.</param>
	/// <param name='type'>Loading type.</param>
	public void EnableLoading(bool isFinishLoading = false, int type = 0, bool isTypeUpdate = true)
	{
		SceneManager.ComManager.IsFinishLoading = isFinishLoading;

		// Changes the indicator only when none is shown, or a different type is asked for with
		// isTypeUpdate true: with 0 shown, type 1 hides 0 and shows 1, but with isTypeUpdate false
		// 0 stays.
		if(this.loadingType < 0 || (type != this.loadingType && isTypeUpdate)) {
			if(this.loadingType >= 0) {
				this.loadObj[this.loadingType].SetActive(false);
			}
			if(this.loadObj[type] == null) {
				return;
			}
			this.loadObj[type].SetActive(true);
			this.loadingType = type;
		}
	}

	/// <summary>
	/// Registers a request id; a repeated id is ignored, so it neither adds a second entry nor
	/// changes the indicator type.
	/// </summary>
	public void EnableLoading(int id, int type = 0, bool isTypeUpdate = true)
	{
		if(!this.loadingId.Contains(id)) {
			this.loadingId.Add(id);
			EnableLoading(false, type, isTypeUpdate);
			Debug.Log("enable loading id : " + id);
		}
	}

	public void DisableLoading(bool isFinishLoading = true)
	{
		SceneManager.ComManager.IsFinishLoading = isFinishLoading;

		if(this.loadingType >= 0) {
			this.loadObj[this.loadingType].SetActive(false);
			this.loadingType = -1;
		}
	}

	/// <summary>
	/// Removes one request id and hides the indicator once no ids remain; an unknown id still
	/// triggers hiding if the list is already empty.
	/// </summary>
	public void DisableLoading(int id)
	{
		Debug.Log("disable loading id : " + id);
		this.loadingId.Remove(id);
		if(this.loadingId.Count <= 0) {
			DisableLoading();
		}
	}

	public void AllDisableLoading()
	{
		// UIが膨大になった時の強制的なローディングリセットのためのpublicメソッド
		loadingId.Clear();
		if(this.loadingId.Count <= 0) {
			DisableLoading();
		}
	}
	/// <summary>
	/// 有効にしているロードは、有効のまま
	/// ロード時に使うオブジェクトだけを差し替えるためのメソッド
	/// </summary>
	/// <param name='type'>Type.</param>
	public void SetLoadingType(int type)
	{
		// Expects an indicator to be shown, since loadingType is used as an index.
		this.loadObj[this.loadingType].SetActive(false);
		this.loadObj[type].SetActive(true);
		this.loadingType = type;
	}

	public int LoadingType {
		get {
			return this.loadingType;
		}
	}

	public bool IsFade {
		get {
			return this.isFade;
		}
	}

	public bool IsLoading()
	{
		return this.isFade | this.loadingType >= 0;
	}

	public bool IsLoading(int id)
	{
		return this.loadingId.Contains(id);
	}

	/// <summary>
	/// Setting false makes the next ChangeScene and the following level's opening skip their mask
	/// animations.
	/// </summary>
	public static void SetUseFade(bool flag)
	{
		SceneController.useFade = flag;
	}

	public GameObject[] SceneObj {
		get {
			return this.sceneObj;
		}
		set {
			this.sceneObj = value;
			if(this.sceneObj != null) {
				this.drawSceneLen = this.sceneObj.Length;
			}
		}
	}

	public Scene[] SceneScript {
		get {
			return this.sceneScript;
		}
		set {
			this.sceneScript = value;
			if(this.sceneScript != null) {
				this.scriptLen = this.sceneScript.Length;
			}
		}
	}

	public string DefaultScene {
		set {
			this.defaultScene = value;
		}
	}

	public string StartScene {
		set {
			this.startScene = value;
		}
	}

	public List<int> LoadingId {
		get {
			return this.loadingId;
		}
	}
}
