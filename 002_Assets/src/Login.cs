/*
 * Runs the startup login for a device. Init first makes sure the init master data is loaded, then
 * calls LoginChallenge. LoginChallenge logs in with the stored device ID and auth code, or
 * registers the device first and calls itself again. On success it stores the user and starts
 * GetMasterData, which polls the Cache each frame until two download masters are ready before
 * clearing the loading screen and login flags. Login errors are sorted by their message text into
 * re-registration, a connection error dialog, or a contact dialog; Update separately shows a
 * connection dialog whenever GameApi raises IsErrorPopUp.
 */
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Messages;
using System;
using UnityEngine;
using Ixvorio.GProject.Client.Models;
using Assets.Scripts.lib;
using Assets.script.Library;

/// <summary>
/// Login.
/// </summary>
public class Login : MonoBehaviour
{
	public UILabel viewIDText;
	public Navigation navi;
	/// <summary>
	/// Guards against double submission. LoginChallenge sets it on entry and it is cleared on
	/// success and on every error path, so a later call can proceed.
	/// </summary>
	private bool loginCall = false;
	/// <summary>
	/// Key passed to ProcessingTimeTest.End after a successful login; it must already exist in that
	/// class's dictionary, or the lookup throws.
	/// </summary>
	public int TimeId { get; set; }

	/// <summary>
	/// Awake this instance.
	/// </summary>
	public void Awake()
	{
	}

	/// <summary>
	/// Only re-schedules itself through the UnityUtil.Invoke extension, every 300 seconds, while
	/// InitMasterRefreshed stays false; it starts no loading of its own.
	/// </summary>
	private void WaitForInitMaster()
	{
		if (!Options.InitMasterRefreshed) this.Invoke(() => WaitForInitMaster(), 300f);
	}

	/// <summary>
	/// init
	/// </summary>
	public System.Collections.IEnumerator Init()
	{

		// When the init master is already refreshed, the loads are skipped and the login starts
		// immediately.
		if (!Options.InitMasterRefreshed)
		{
			// The first callback runs on success; the second, on failure, shows a dialog whose
			// close handler returns to the Title scene.
			StartCoroutine(Options.LoadInitMaster(() =>
			{
				//全画面ローディング
				SceneManager.sceneController.SetNextScene("6-99");
			},
			() =>
			{
				DialogManager.ShowCommonDialog("ただいま接続できません", "しばらく待ってから再度お試しください。",
					() =>
					{
						Application.LoadLevel("Title");
					});
			}));
			// Starts the download-masters load alongside the init master load, with shared
			// progress and error message handlers.
			StartCoroutine(Cache.LoadDownloadMastersMaster(SceneManager.sceneManager.Comon.updateMessage, SceneManager.sceneManager.Comon.errorMessage));
			while(Options.InitMaster == null) yield return null;
			this.WaitForInitMaster();
		}
		// The fixed name is used only if the device has to be registered.
		this.LoginChallenge("司令官");
	}

	public void LoginChallenge(string userName)
	{
		//2重送信防止
		if(loginCall == true)
		{
			return;
		}
		loginCall = true;

		SceneManager.sceneController.EnableLoading(405);
		Assets.Scripts.lib.Debug.Log("regist check");
		Assets.Scripts.lib.Debug.Log("regist : " + Device.IsRegistered);
		Assets.Scripts.lib.Debug.Log("AuthCode : " + (string.IsNullOrEmpty(Device.AuthCode) ? "empty" : "set"));
		// Both conditions must hold; a registered device with an empty auth code takes the
		// registration path below.
		if (Device.IsRegistered && !Device.AuthCode.Equals(string.Empty))
		{
			Assets.Scripts.lib.Debug.Log("registered.");
			long deviceID = Device.DeviceId;
			string authCode = Device.AuthCode;

			// The success callback stores the user and requests master data; the error callback
			// branches on the exact message text.
			SceneManager.sceneManager.GameApi.Login(deviceID, authCode, (User user) =>
			{
				SceneManager.sceneManager.ArtSdkLtvCode.DAU(user);
				SceneManager.sceneManager.ArtSdkLtvCode.MAU();
				SceneManager.sceneManager.GameApi.userData.User = user;
				if (viewIDText != null) viewIDText.text = "" + user.UserViewId;
				//Noahにユーザー紐付け
				if (NoahHandler.NoahActive)
				{
					NoahUnity.Noah.Instance.SetGUID("" + SceneManager.ComManager.User.UserId);
				}
				//リワード獲得通知
				if (NoahHandler.ShowReward)
				{
					DialogManager.ShowCommonDialogOneButton("リワード獲得", "Ｇオパールを獲得しました。",
						()=>{
							SceneManager.ComManager.UpdateUser();
						});
					// Cleared after the dialog is queued so the reward notice appears once per
					// flag set.
					NoahHandler.ShowReward = false;
				}
				//アートプロセッサー
				SceneManager.sceneManager.ArtSdkLtvCode.PlayerLevel(user.Level, user);
				//マスターデータのダウンロードリスト
				SceneManager.sceneManager.Comon.LoadMaster<DownloadMastersMaster>("download_masters_master");
				// GetMasterData polls the same two keys, so the loading indicator 405 stays up
				// until both of these loads are prepared.
				SceneManager.sceneManager.Comon.LoadMaster<DownloadList2Master>("download_list_2_master");
				StartCoroutine(this.GetMasterData(() =>
				{
					SceneManager.sceneController.DisableLoading(405);
					loginCall = false;
					SceneManager.sceneManager.GameApi.IsRunningLogin = false;
					ProcessingTimeTest.End(this.TimeId);
					Assets.Scripts.lib.Debug.Log("thread login fin");
				}));
			},
			(ErrorResult error) =>
			{
				// Reset at once so the registration retry below, or a later manual call, is not
				// blocked by the guard.
				loginCall = false;
				Assets.Scripts.lib.Debug.Log("Login Error : " + error.ErrorMessage);

				// デバイスIDが無効だった場合、登録処理を開始する
				if (error.ErrorMessage == "Device Not registered. RegisterDevice first.")
				{
					// Registers under this GameObject's name rather than the userName argument.
					SceneManager.sceneManager.GameApi.RegisterDevice(this.name, (response) =>
					{
						SceneManager.sceneController.DisableLoading (405);
						Assets.Scripts.lib.Debug.Log("regist success.");
						// The returned DeviceId is saved and loginCall is cleared before
						// re-entering; without the reset the guard would return immediately.
						PlayerPrefs.SetString("DeviceId", "" + response.DeviceId);
						loginCall = false;
						LoginChallenge(this.name);

					}, (e) =>
					{
						//登録処理開始失敗
						Assets.Scripts.lib.Debug.Log("regist error.");
						SceneManager.sceneController.AllDisableLoading();
						DialogManager.ShowCommonDialogWithConnectionErrorTemplate(
							()=>{
								SceneManager.sceneController.SetNextScene("6");
								SceneManager.sceneManager.GameApi.IsRunningLogin = false;
							});
					});
				}
				else if (error.ErrorMessage == "Connection Error." || error.ErrorMessage == "Timeout."
				         || error.ErrorMessage == "RequireVersionUp" || error.ErrorMessage == "Challenge expired.")
				{
					//通信エラー or メンテ中のダイアログ表示
					DialogManager.ShowCommonDialogWithConnectionErrorTemplate(
						() =>
						{
							SceneManager.sceneController.SetNextScene("6");
							SceneManager.sceneManager.GameApi.IsRunningLogin = false;
						});
					// For these four messages the loading is cleared and IsRunningLogin is reset
					// right away, and reset again when the dialog closes.
					SceneManager.sceneController.AllDisableLoading();
					SceneManager.sceneManager.GameApi.IsRunningLogin = false;	
				}
				else
				{
					//Device Id Not Found...データ不整合エラー、想定外
					SceneManager.sceneController.AllDisableLoading();
					// Two-button dialog: the first button opens a contact page with the device ID
					// and error text in the query string, the second only closes it; both then
					// show the connection error dialog.
					DialogManager.ShowCommonDialog("ログインに失敗しました", "データの取得に失敗したため、ログインできませんでした。\n\n※アプリを再起動することで解消する場合がございます。",
						()=>{
							Application.OpenURL("https://support.example/gproj/Contact/?ContactCase.SystemInfo=" + "DeviceId-" + deviceID + "errorMes-" + error.ErrorMessage);
							DialogManager.ShowCommonDialogWithConnectionErrorTemplate(()=>{
								SceneManager.sceneController.SetNextScene("6");
								SceneManager.sceneManager.GameApi.IsRunningLogin = false;
							});
							SceneManager.sceneManager.GameApi.IsRunningLogin = false;
						},
						()=>{
							DialogManager.ShowCommonDialogWithConnectionErrorTemplate(()=>{
								SceneManager.sceneController.SetNextScene("6");
								SceneManager.sceneManager.GameApi.IsRunningLogin = false;
							});
							SceneManager.sceneManager.GameApi.IsRunningLogin = false;
						},null,true,"お問い合わせ","閉じる");
				}
			});
		}
		else
		{
			//同期処理開始
			Assets.Scripts.lib.Debug.Log("regist start.");
			// Registration path for an unregistered device or an empty auth code; on success it
			// retries the login with the same name.
			SceneManager.sceneManager.GameApi.RegisterDevice(userName, (response) =>
				{
					SceneManager.sceneController.DisableLoading (405);
					Assets.Scripts.lib.Debug.Log("regist success.");
					PlayerPrefs.SetString("DeviceId", "" + response.DeviceId);
					loginCall = false;
					LoginChallenge(userName);
					
				}, (error) =>
				{
					Assets.Scripts.lib.Debug.Log("regist error.");
					SceneManager.sceneController.AllDisableLoading();
					DialogManager.ShowCommonDialogWithConnectionErrorTemplate(
						()=>{
							SceneManager.sceneController.SetNextScene("6");
						});
					loginCall = false;
				});
		}
	}

	/// <summary>
	/// Checks once per frame; on a cache error it shows a dialog and resets the error, so one
	/// dialog appears per error while polling continues.
	/// </summary>
	private System.Collections.IEnumerator GetMasterData(Action onFinish = null)
	{
		while (!Cache.IsPrepared("download_masters_master", "download_list_2_master"))
		{
			if (Cache.HasError)
			{
				Cache.ResetError();
				DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。",()=>{
					SceneManager.sceneController.DisableLoading(true);
					SceneManager.sceneController.SetNextScene("6");
				});
			}
			yield return null;
		}

		Cache.GetMaster<DownloadMastersMaster>("download_masters_master");
		Cache.GetMaster<DownloadList2Master>("download_list_2_master");

		if (onFinish != null) onFinish();
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start()
	{
		//アートプロセッサー処理
		SceneManager.sceneManager.ArtSdkLtvCode.ArtStartPage();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{
		// Polled every frame; the flag is cleared after showing, so each raise yields one dialog.
		if (SceneManager.sceneManager.GameApi.IsErrorPopUp)
		{
			DialogManager.ShowCommonDialogWithConnectionErrorTemplate();
			SceneManager.sceneManager.GameApi.IsErrorPopUp = false;
		}
	}

	public void SetViewID()
	{
		var u = SceneManager.ComManager.User;
		// Returns without change when no user is loaded yet.
		if (u == null) return;
		if (viewIDText != null) viewIDText.text = "" + u.UserViewId;
	}
}
