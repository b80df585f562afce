/*
 * Keeps one SceneManager alive across scene loads and uses it to own a scene controller built from
 * a prefab, passing that controller the scene setup: scene objects, scripts, the default scene and
 * the start scene. When the controller is missing, the setters record a pending flag, and Update
 * finishes the handover once the controller exists. Awake also attaches helper components (API,
 * deserializer, cache, icon factory) to the persistent object and registers some of them in Cache.
 * Static accessors create the controller, CommunicationManager and SearchData from Resources
 * prefabs the first time they are needed. The isCreateSceneCtrl flag stops the controller from
 * being created again during the one-second window after each creation attempt.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Models;

public class SceneManager : MonoBehaviour {

	/// <summary>
	/// Static, so these references are shared by every SceneManager instance, including a duplicate
	/// that destroys itself in Awake.
	/// </summary>
	private static GameObject sceneCtrlObj; // sceneControllerのObj
	private static SceneController sceneCtrl = null;
	private static CommunicationManager comManager;
	private static SearchData searchData;

	private static GameObject sceneMngObj;
	private static SceneManager sceneMng;


	//----このスクリプトに動く前にセットされるSC本体から移動する情報-----
	private GameObject[] sceneObj;
	private Scene[] sceneScript;
	private string defaultScene; // resource=オリジナルのシーンをロード, sekai = 共通枠検索画面にする
	/// <summary>
	/// Static, unlike the fields around it, so a value set on any instance reaches the surviving
	/// one; each handover clears it, so it is used once.
	/// </summary>
	private static string startScene = null;
	/// <summary>
	/// Set by the setters below when no controller exists yet; Update checks it each frame and
	/// finishes the handover.
	/// </summary>
	private bool isWaitSceneCtrl = false;
	private GameObject blackObj;
	//----------------------------

	// 各script / 必要に応じて追加

	private ArtSdkLtvCode ArtSdk;
	private GameObject DebugTool;
	private string changeParam;
	private LocalFileDeserializer deserializer;
	private static bool isCreateSceneCtrl;
	private CacheMaster cacheMaster;
	private Comon comon;
	private GameApi api;
	private IconFactory iconFactory;

	public string ChangeParam{		// 画面遷移時に渡す文字列
		get{ return changeParam; }
		set{ changeParam = value; }
	}

	public void Awake() {
		// Set first, before any of the setup below runs.
		Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

		// シーンマネージャが重複した時
		if (sceneMng != null && sceneMng.gameObject != gameObject) {
			// シーンコントローラのつけ直し
			CreateSceneController();

			// シーン情報の引き継ぎ
			if (sceneCtrl != null && sceneObj != null && sceneObj.Length > 0) {
				sceneCtrl.SceneObj = sceneObj;
				sceneCtrl.SceneScript = sceneScript;
				sceneCtrl.DefaultScene = defaultScene;
				sceneCtrl.StartScene  = startScene;
				startScene = null;
				isWaitSceneCtrl = false;
				sceneCtrl.SetStartScene();
			}
			LoadingController.BlackObj = blackObj;

			// 余った自身を消す
			Destroy(gameObject);
			// Returning here means the helper setup below runs only on the persistent instance.
			return;
		}

		DontDestroyOnLoad(gameObject);
		sceneMng = this;
		sceneMngObj = gameObject;
		CreateSceneController();

		// シーン情報の引き継ぎ
		if (sceneCtrl != null && sceneObj != null && sceneObj.Length > 0) {
			sceneCtrl.SceneObj = sceneObj;
			sceneCtrl.SceneScript = sceneScript;
			sceneCtrl.DefaultScene = defaultScene;
			sceneCtrl.StartScene  = startScene;
			startScene = null;
			isWaitSceneCtrl = false;
			sceneCtrl.SetStartScene();
		}
		LoadingController.BlackObj = blackObj;

		// Reading the property creates and caches the CommunicationManager if it doesn't exist
		// yet.
		comManager = ComManager;

		// ArtSdk LTV
		if (ArtSdk == null) {
			ResourceRequest request = Resources.LoadAsync("Prefabs/common/ArtSdk");
			GameObject artSdkObj = Instantiate(request.asset) as GameObject;
            // Parented under this object so it survives scene loads along with it.
            artSdkObj.transform.parent = gameObject.transform;
			ArtSdk = artSdkObj.GetComponent<ArtSdkLtvCode>();
		}

		// Api
		if (api == null) {
			// The device type is set before Init so the API is initialised with it.
			Device.deviceType = Config.DeviceType;
			gameObject.AddComponent<GameApi>();
			api = gameObject.GetComponent<GameApi>();
			api.Init(Config.parameter);
			Cache.GameApi = api;
		}

		// Deserializer
		if (deserializer == null) {
			gameObject.AddComponent<LocalFileDeserializer>();
			deserializer = gameObject.GetComponent<LocalFileDeserializer>();
			Cache.LocalFileDeserializer = deserializer;
		}

		// CacheMaster
		if (cacheMaster == null) {
			gameObject.AddComponent<CacheMaster>();
			cacheMaster = gameObject.GetComponent<CacheMaster>();
		}

		// Comon
		if (comon == null) {
			gameObject.AddComponent<Comon>();
			comon = gameObject.GetComponent<Comon>();
		}

		// IconFactory
		if (iconFactory == null) {
			gameObject.AddComponent<IconFactory>();
			iconFactory = gameObject.GetComponent<IconFactory>();
		}
	}

	// シーンコントローラ生成
	public static void CreateSceneController() {
		// 未消滅の場合は生成しない
		if(sceneCtrlObj != null || isCreateSceneCtrl == true) {return;}

		if (sceneMng != null) {
			// Schedules the flag to clear one second later. Without a manager instance, only the
			// IsCreateSceneCtrl setter can clear it.
			sceneMng.ResetCreateSceneCtrl();
		}

		UnityEngine.Object ctrl = Resources.Load("Prefabs/common/sceneController");
		// A missing prefab returns before the flag is set, so Update tries again on the next
		// frame.
		if(ctrl == null) { return; }
		isCreateSceneCtrl = true;

		sceneCtrlObj = (GameObject)Instantiate(ctrl, new Vector3(0.0f,0.0f,0.0f), Quaternion.identity);
		sceneCtrlObj.name = "sceneController";

		// >共通枠検索用に存在しているUIRootのCameraに親子繋げ
		GameObject parent = GameObject.Find("/assetbundleDownloader/UI Root/Camera");
		if (parent == null) {
			parent = GameObject.Find("/UI Root/Camera");
		}
		// Left unparented if neither camera path exists in the loaded scene.
		if (parent != null) {
			sceneCtrlObj.transform.parent 		 = parent.transform;
		}
		// Scale and position are reset after parenting so the controller sits at the parent's
		// origin with unit scale.
		sceneCtrlObj.transform.localScale 	 = GameConst.VEC3_ONE;
		sceneCtrlObj.transform.localPosition = GameConst.VEC3_ZERO;

		sceneCtrl = sceneCtrlObj.GetComponent<SceneController>();
		sceneCtrl.enabled = true;
	}
	private void ResetCreateSceneCtrl() {
		Invoke("WaitResetCreateSceneCtrl", 1f);
	}
	private void WaitResetCreateSceneCtrl() {
		isCreateSceneCtrl = false;
	}

	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
		// できなかった場合は擬似的に何秒後かに作る
		if (sceneCtrlObj == null && isCreateSceneCtrl == false) {
			CreateSceneController();

			// シーン情報の引き継ぎ
			if (sceneCtrl != null && sceneObj != null && sceneObj.Length > 0) {
				sceneCtrl.SceneObj = sceneObj;
				sceneCtrl.SceneScript = sceneScript;
				sceneCtrl.DefaultScene = defaultScene;
				sceneCtrl.StartScene  = startScene;
				startScene = null;
				isWaitSceneCtrl = false;
				sceneCtrl.SetStartScene();
			}
		}

		// Passes on values the setters stored while no controller existed; skipped until scene
		// objects are present.
		if (!isWaitSceneCtrl) {
			return;
		}

		if (sceneCtrl == null || sceneObj == null || sceneObj.Length <= 0) {
			return;
		}

		sceneCtrl.SceneObj = sceneObj;
		sceneCtrl.SceneScript = sceneScript;
		sceneCtrl.DefaultScene = defaultScene;
		sceneCtrl.StartScene  = startScene;
		startScene = null;
		isWaitSceneCtrl = false;
		sceneCtrl.SetStartScene();
	}

	// sceneController(Clone)が複製されていないかチェックするコルーチン
	IEnumerator SceneCtrlCount() {
		// Every ten seconds, logs how many children named exactly "sceneController" sit under the
		// downloader camera.
		while(true) {
			// SceneObjCameraの子要素にsceneControllerが付いているかカウント
			GameObject parent = GameObject.Find("/assetbundleDownloader/UI Root/Camera");
			if (parent != null) {
				GameObject[] child = parent.GetChildren(false);
				int ctrlCnt = 0;
				foreach(GameObject obj in child) {
					if (string.Compare(obj.name, "sceneController") == 0) {
						ctrlCnt++;
					}
				}
				DebugText.PushLog("sceneCtrlCount:" + ctrlCnt, false);
			}

			yield return new WaitForSeconds(10);
		}
	}

	// 各スクリプト返し / 必要に応じて追加
	public ArtSdkLtvCode ArtSdkLtvCode {
		get{
			return ArtSdk;
		}
	}

	public LocalFileDeserializer Deserializer {
		get {
			return deserializer;
		}
	}

	public CacheMaster CacheMaster {
		get {
			return cacheMaster;
		}
	}

	public Comon Comon {
		get {
			return comon;
		}
	}

	public GameApi GameApi {
		get {
			return api;
		}
	}

	public IconFactory IconFactory {
		get {
			return iconFactory;
		}
	}

	public void SC_OnClicked() {
		// Goes through the accessor, which creates the controller if needed, so the static
		// reference stays current.
		sceneCtrl = sceneController;
		if (sceneCtrl != null) {
			sceneCtrl.OnClicked(null);
		}
	}
	
	public void SC_MoveScene() {
		sceneCtrl = sceneController;
		if (sceneCtrl != null) {
			sceneCtrl.MoveScene(null);
		}
	}

	public static SceneManager sceneManager {
		get {
			// Falls back to finding an object named "sceneManager"; returns null if none is
			// loaded.
			if (sceneMng == null) {
				if (sceneMngObj == null) {
					sceneMngObj = GameObject.Find("sceneManager");
					if (sceneMngObj == null) {
						return null;
					}
				}
				sceneMng = sceneMngObj.GetComponent<SceneManager>();
			}
			return sceneMng;
		}
	}
	
	public static SceneController sceneController {
		get {
			// Can still return null when the prefab fails to load or creation is inside its
			// one-second window.
			if (sceneCtrl == null) {
				CreateSceneController();
			}
			return sceneCtrl;
		}
					
	}

	public static CommunicationManager ComManager {
		get {
			// Created from its prefab once, then cached in the static field for every later call.
			if(comManager != null) {return comManager;}
			GameObject prefab = (GameObject)Resources.Load("Prefabs/lib/CommunicationManager");
			if (prefab == null) {
				return null;
			}
			GameObject obj = (GameObject)Instantiate(prefab, new Vector3(0.0f,0.0f,0.0f), Quaternion.identity);
			if (obj == null) {
				return null;
			}

			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			obj.name = "CommunicationManager";
			comManager = obj.GetComponent<CommunicationManager>();

			return comManager;
		}
	}

	public static SearchData SearchData {
		get {
			if(searchData == null) {
				GameObject prefab = (GameObject)Resources.Load("Prefabs/lib/SearchData");
				if (prefab == null) {
					return null;
				}
				GameObject obj = (GameObject)Instantiate(prefab, new Vector3(0.0f,0.0f,0.0f), Quaternion.identity);
				if (obj == null) {
					return null;
				}
				obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				obj.name = "SearchData";
				searchData = obj.GetComponent<SearchData>();
			}
			return searchData;
		}
	}

	/// <summary>
	/// Forwards the array at once if a controller exists; otherwise marks the handover as pending
	/// for Update.
	/// </summary>
	public GameObject[] SceneObj {
		set { 
			sceneObj = value;
			if (sceneCtrl != null) {
				sceneCtrl.SceneObj = sceneObj;
			}
			else {
				isWaitSceneCtrl = true;
			}
		}
	}

	public Scene[] SceneScript {
		set { 
			sceneScript = value;
			if (sceneCtrl != null) {
				sceneCtrl.SceneScript = sceneScript;
			}
			else {
				isWaitSceneCtrl = true;
			}
		}
	}

	/// <summary>
	/// SetStartScene runs here only if scene objects were already set. Set SceneObj and SceneScript
	/// first, then DefaultScene, to start at once; in any other order the start waits for Update.
	/// </summary>
	public string DefaultScene {
		set { 
			defaultScene = value;
			if (sceneCtrl != null && sceneObj != null && sceneObj.Length > 0) {
				sceneCtrl.DefaultScene = defaultScene;
				sceneCtrl.SetStartScene();
			}
			else {
				isWaitSceneCtrl = true;
			}
		}
	}

	/// <summary>
	/// Only stored here; it is used and cleared at the next handover.
	/// </summary>
	public string StartScene {
		set {
			startScene = value;
		}
	}

	public GameObject BlackObj {
		set {
			blackObj = value;
		}
	}

	public static bool IsCreateSceneCtrl {
		get { return isCreateSceneCtrl; }
		set { isCreateSceneCtrl = value; }
	}

	// tutorial_stateを更新　通信成功時　true
	public static bool UpdateTutorialState(Extensions.TUTORIAL_STATE endState, Action<User> onFinish = null) {

		// Proceeds only if the stored state is exactly one step below endState. For example, if
		// endState casts to 5, the current state must be 4. A true result means the request was
		// sent, not that it succeeded.
		if (ComManager.User.UserStatus.TutorialState == ((int)endState)-1) {

			ComManager.UpdateTutorialState(
				(User u) => {
				if (onFinish != null) {
					onFinish(u);
				}
			},

			(Ixvorio.GProject.Client.Messages.ErrorResult error) => {
				// On a failed request, the dialog's OK button moves to scene "6".
				DialogManager.ShowCommonDialogOneButton(
					"通信エラー",
					"トップページに戻ります",
					() => {
					sceneController.SetNextScene("6");
				}, null, true, "OK");
			}
			);
			return true;
		}
		else {
			// A state that doesn't match shows the same dialog and sends no request.
			DialogManager.ShowCommonDialogOneButton(
				"通信エラー",
				"トップページに戻ります",
				() => {
				sceneController.SetNextScene("6");
			}, null, true, "OK");

			return false;
		}
	}

	public static void DebugObject() {
		// Logs the downloader's current transform parent, found by object name.
		AssetBundleDownloader adl = GameObject.Find("assetbundleDownloader").GetComponent<AssetBundleDownloader>();

		Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@ assetbundle : " + adl.transform.parent);

	}
}
