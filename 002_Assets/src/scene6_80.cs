/*
 * Runs the download screen. Start requests three masters, refreshes the user and then calls
 * AllDownload, while Update polls AssetBundleAllDownloader to draw a meter and a percent label. At
 * completion it acts once: past the in-game tutorial it returns to scene "6". Otherwise it
 * advances the tutorial state and ends the destroy-mode tutorial with the win count, showing a
 * reward dialog if opals are granted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;


public class scene6_80 : MonoBehaviour {
	public AssetBundleAllDownloader AllDownloader;
	public UILabel					DlCount;
	public UISprite					Meter;
	public DownloadDestroyController downloadDestroyController;
	public Dialog2					destroyRewardGOpalDialog;
	public UILabel					opalNumLabel;
	public UILabel					rewardMessageLabel;
	/// <summary>
	/// Latches after completion so the dialogs open only once.
	/// </summary>
	bool							isDownloaded = false;
	/// <summary>
	/// Set by the tutorial update callback; ChangeToNextTutorial waits on it.
	/// </summary>
	bool							isUpdate	 = false;
	// Use this for initialization
	public void Awake(){
	}
	public void Start () {
		SceneManager.sceneManager.Comon.LoadMaster<EnemyMaster>("enemy_master");
		SceneManager.sceneManager.Comon.LoadMaster<KaijuMaster>("kaiju_master");
		SceneManager.sceneManager.Comon.LoadMaster<WaveMaster>("wave_master");
		DialogManager.AddDialog(destroyRewardGOpalDialog);
		SceneManager.ComManager.UpdateUser(true, (User u) => {
			Meter.fillAmount = 0.0f;
			AllDownloader.AllDownload();
		}, null);
	}

	// Update is called once per frame
	public void Update () {
		if(isDownloaded == true) {
			return;
		}
		
		int now   = (int)(AllDownloader.DownloadCount);
		int max   = (int)(AllDownloader.DownloadMax);
		// Nothing left to download shows as 1/1, so the meter fills and completion fires.
		if(AllDownloader.Downloading == false && max == 0) {
			now = 1;
			max = 1;
		}
		if(max > 0) {
			Meter.transform.SetLocalScaleX(Mathf.Min(Mathf.Max(0.0f, (float)now / (float)max), 1.0f));
		} else {
			Meter.transform.SetLocalScaleX(0);
		}
		// With 3 of 4 done the label reads "75%（3/4）".
		DlCount.text = "" + Mathf.Max(0, (int)((float)now / (float)max * 100)) + "%" + "（" + now + "/" + max + "）";
		if(max > 0 && now >= max) {
			if(SceneManager.ComManager.User.UserStatus.TutorialState > (int)Extensions.TUTORIAL_STATE.IN_GAME_TUTORIAL) {

				DialogManager.ShowCommonDialogOneButton("ダウンロード完了", "ダウンロード完了しました。",() => SceneManager.sceneController.SetNextScene("6"));
			} else {
				SceneManager.UpdateTutorialState(Extensions.TUTORIAL_STATE.FIRST_TOUCH_REPORT_END, (u) => {
					isUpdate = true;
				});
				DialogManager.ShowCommonDialogOneButton("ダウンロード完了", "ダウンロード完了しました。", () => {
					SceneManager.ComManager.GameApi.EndDestroyModeTutorial(downloadDestroyController.NumDestroyWin, (result) => {
						// A result of 0 grants nothing and skips the reward dialog; otherwise
						// result is the opal count.
						if(result == 0) {
							StartCoroutine(ChangeToNextTutorial());
							return;
						}
						rewardMessageLabel.text = string.Format("議事堂を{0}回破壊したため、\nGオパール{1}個を獲得しました。\n※Gオパールは直接付与されます。", downloadDestroyController.NumDestroyWin, result);
						opalNumLabel.text = string.Format("×{0}", result);
						DialogManager.ShowDialogAtName(destroyRewardGOpalDialog.DialogName);
					}, (error) => {
						// This server message also continues the tutorial; other errors go to
						// scene "6".
						if(error.ErrorMessage == "end destroy tutorial not add") {
							StartCoroutine(ChangeToNextTutorial());
						} else {
							DialogManager.ShowCommonDialogWithConnectionErrorTemplate(() => {
								SceneManager.sceneController.SetNextScene("6");
							});
						}
					});
				});
			}
			isDownloaded = true;
		}
	}

	public void OnClickNextTutorial() {
		StartCoroutine(ChangeToNextTutorial());
	}

	private IEnumerator ChangeToNextTutorial() {
		const int loadid = 2691;
		const int waitTime = 2;
		// Loading id 2691 stays up until isUpdate is set.
		SceneManager.sceneController.EnableLoading(loadid, waitTime);
		while(!isUpdate) {
			yield return null;
		}
		SceneManager.sceneController.DisableLoading(loadid);
		SceneManager.sceneController.SetNextScene("6-75");
	}

	/// <summary>
	/// Uses the same tutorial split as completion, without waiting for downloads.
	/// </summary>
	public void OnClickedSkip() {
		if(SceneManager.ComManager.User.UserStatus.TutorialState > (int)Extensions.TUTORIAL_STATE.IN_GAME_TUTORIAL) {

			SceneManager.sceneController.SetNextScene("6");
		} else {
			SceneManager.UpdateTutorialState(Extensions.TUTORIAL_STATE.FIRST_TOUCH_REPORT_END, (u) => {
				SceneManager.sceneController.SetNextScene("6-75");
			});
		}
	}
}
