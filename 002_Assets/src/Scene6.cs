/*
 * Drives the title scene. It applies saved volumes, shows the user id after login and the version
 * once Options has it, and starts login from Update at most once. The enter button loads the
 * download masters, then either retries login or hides the banner and picks the next scene from
 * the tutorial state. There is also a terms button that moves the tutorial to its start and a
 * cache-clear dialog that wipes both caches and reloads two masters.
 */
using UnityEngine;
using System.Collections;
using System;
using Assets.Scripts.lib;

public class Scene6 : Scene {
	public Login loginScript;
	public UILabel kiyakuText;
	public UILabel versionLabel;
	public static DateTime loginCurrentTime = new DateTime(1999,1,1);
	/// <summary>
	/// Latches after the first attempt so Update never starts Init twice.
	/// </summary>
	bool			isStartLogin	= false;
	bool isPlayBgm = false;
	public override void Awake() {
		// タイマースクリプトを作成し時間計測を開始
		loginScript.TimeId = ProcessingTimeTest.Start();
	}
	public override void Start () {
		NoahHandler.ViewBanner = true;
		SceneManager.sceneController.AllDisableLoading();
		SceneManager.sceneController.EnableLoading(false, 0);
		if(SoundManager.Instance) {
			// A missing key reads as 1, so sound is on by default; any stored value other than 0
			// gives BGM 0.3 and SE 1.
			int bgmvolume = PlayerPrefs.GetInt("VolumeBGM", 1);
			int sevolume = PlayerPrefs.GetInt("VolumeSE", 1);
			SoundManager.Instance.volume.BGM = bgmvolume == 0 ? 0 : 0.3f;
			SoundManager.Instance.volume.SE = sevolume == 0 ? 0 : 1;
		}
		StartCoroutine(SerViewID());
		StartCoroutine(SetVersionName());
	}
	private IEnumerator SetVersionName() {
		// Polls each frame end until the name is non-empty, then strips CR and LF so the label
		// stays on one line.
		while(Options.VersionName == string.Empty) {
			yield return new WaitForEndOfFrame();
		}
		string vName = Options.VersionName.Replace("\r", string.Empty);
		vName = vName.Replace("\n", string.Empty);
		versionLabel.text = string.Format("v{0}", vName);
	}
	private IEnumerator SerViewID() {
		// The loading indicator opened in Start closes only once login has completed.
		while(SceneManager.sceneManager.GameApi.userData.IsLogin == false) {
			yield return new WaitForEndOfFrame();
		}
		loginScript.SetViewID();
		SceneManager.sceneController.DisableLoading(true);
	}
	public override void Update () {
		if(Options.isShowMenteDialog) {
			return;
		}
		// Login starts only when not logged in, not fading, no login in flight and none tried from
		// this scene; the BGM starts with that first attempt.
		if(SceneManager.sceneManager.GameApi.userData.IsLogin == false && SceneManager.sceneController.IsFade == false && SceneManager.sceneManager.GameApi.IsRunningLogin == false && isStartLogin == false) {
			isStartLogin = true;
			StartCoroutine(loginScript.Init());
			if(!isPlayBgm) {
				isPlayBgm = true;
				SoundManager.Instance.PlayBGMFadein("bgm_0011", 1f);
			}
		}
	}

	public void OnClickEnter() {
		SceneManager.sceneController.EnableLoading(false, 0);
		StartCoroutine(Cache.LoadDownloadMastersMaster(SceneManager.sceneManager.Comon.updateMessage, SceneManager.sceneManager.Comon.errorMessage, ChengeToNextScene));
	}
	private void ChengeToNextScene() {
		SceneManager.sceneController.DisableLoading(true);
		// Not logged in and idle retries login with a fixed name; a login still running leaves
		// without moving on.
		if((SceneManager.sceneManager.GameApi.userData.IsLogin == false) && SceneManager.sceneManager.GameApi.IsRunningLogin == false) {
			loginScript.LoginChallenge("司令官");
		}
		else {
			if(SceneManager.sceneManager.GameApi.IsRunningLogin) {
				return;
			}
			NoahHandler.ViewBanner = false;
			NoahUnity.Noah.Instance.CloseBanner();
			int tutorialStep = SceneManager.ComManager.UserData.User.UserStatus.TutorialState;

			// Checked in increasing order, so each range resumes at its scene: 0 or less shows
			// dialog 0, and anything past IN_GAME_TUTORIAL plays a sound and goes to "6-30".
			if(tutorialStep <= 0) {
				DialogManager.ShowDialogAtIndex(0);
			} else if(tutorialStep <= (int)Extensions.TUTORIAL_STATE.TUTORIAL_START) {
				SceneManager.sceneController.SetNextScene("6-65");
			} else if(tutorialStep <= (int)Extensions.TUTORIAL_STATE.FIRST_DESTROY_END) {
				SceneManager.sceneController.SetNextScene("6-65_6-60");
			} else if(tutorialStep <= (int)Extensions.TUTORIAL_STATE.FIRST_REWARD) {
				SceneManager.sceneController.SetNextScene("6-80");
			} else if(tutorialStep <= (int)Extensions.TUTORIAL_STATE.FIRST_TOUCH_REPORT_END) {
				SceneManager.sceneController.SetNextScene("6-75");
			} else if(tutorialStep <= (int)Extensions.TUTORIAL_STATE.IN_GAME_TUTORIAL) {
				SceneManager.sceneController.SetNextScene("6-75_6-78");
			}else {
				onClickSE();
				SceneManager.sceneController.SetNextScene("6-30");
			}
		}
	}

	public void OnClickKiyaku() {
		SceneManager.sceneController.EnableLoading(3621,2);
		// Loading id 3621 is opened here and closed by the same id in the callback.
		SceneManager.UpdateTutorialState(Extensions.TUTORIAL_STATE.TUTORIAL_START, u => {
			SceneManager.sceneController.DisableLoading(3621);
			SceneManager.sceneController.SetNextScene("6-65");
		});
		
	}

	// Sound Debug
	public void onClickBGMFadeOut() {
		if(SoundManager.Instance) {
			SoundManager.Instance.StopBGMFadeout(1);
		}
	}

	public void onClickSE() {
		if(SoundManager.Instance) {
			SoundManager.Instance.PlaySE("10002", () => {});
		}
	}

	public void OnClickCacheClear() {

		DialogManager.ShowCommonDialog("キャッシュクリア",
		                               "キャッシュを削除しますか？",
		                               () => {
			SceneManager.sceneController.EnableLoading(6123,0);
			// Clears the engine's bundle cache and the game's own cache, then requests both
			// download masters again for GetMasterData to wait on.
			Caching.CleanCache();
			Cache.DeleteAllCache();

			SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.DownloadMastersMaster>("download_masters_master");
			SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.DownloadList2Master>("download_list_2_master");
			StartCoroutine(GetMasterData(() => {
				SceneManager.sceneController.DisableLoading(6123);
				DialogManager.ShowCommonDialogOneButton("キャッシュクリア", "キャッシュを削除しました。",()=>{
				});
			}));
		}
		                               , null, null, true, "はい", "いいえ");
	}

	IEnumerator GetMasterData(System.Action onFinish = null) {
		// An error resets the flag and shows a dialog whose button leaves for scene "6"; on
		// success both masters are read and onFinish runs if given.
		while(!Cache.IsPrepared("download_masters_master", "download_list_2_master")) {
			if(Cache.HasError) {
				Cache.ResetError();
				DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。", () => {
					SceneManager.sceneController.DisableLoading(6123);
					SceneManager.sceneController.SetNextScene("6");
					
				});
			}
			yield return null;
		}
		Cache.GetMaster<Ixvorio.GProject.Client.Models.DownloadMastersMaster>("download_masters_master");
		Cache.GetMaster<Ixvorio.GProject.Client.Models.DownloadList2Master>("download_list_2_master");
		if(onFinish != null) {
			onFinish();
		}
	}
	public void OnClickTest() {
	}
}
