/*
 * Drives the invite screen. Start shows the player's invite code and success count, locks the
 * code-entry field once an inviter is recorded, and starts polling for the item master so
 * GetMasterData can build ItemMasterDic. Each share handler builds a message with the code from
 * CopyText and the address in godzillaHP, URL-escapes it and opens it through the platform.
 * OnClickInput sends a typed code to the server and, on success, locks the same field that Start
 * and Update lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;

/// <summary>
/// フレンド招待シーン
/// </summary>
public class FriendInvite : MonoBehaviour
{
	/// <summary> 招待メッセージ </summary>
	public string MsgLine;
	public string MsgTwitter;
	public string MsgFacebook;
	public string MsgMailBody;
	public string MsgMailSubject;

	public UILabel CopyText;
	public UILabel inviteNum;
	public UIInput inputObject;
	public UIButton send;
	private string godzillaHP = "http://game.example/invite";


	private Dictionary<long, Ixvorio.GProject.Client.Models.ItemMaster> ItemMasterDic;

	/// <summary>
	/// 初期化
	/// </summary>
	public void Start ()
	{
		//招待人数
		if (SceneManager.ComManager.UserData.User != null) {
			CopyText.text = "" + SceneManager.ComManager.User.InviteCode;
			// The count comes from the user's status, while the 20 is fixed in the label text.
			inviteNum.text = "現在" + SceneManager.ComManager.User.UserStatus.InviteCount + "/20招待成功";
		}

		// InvitedBy is nullable, and both null and 0 mean no inviter. Any other value means a code
		// was already entered, so the field is hidden and the send button disabled.
		if ((SceneManager.ComManager.User.InvitedBy ?? 0) != 0) {
			inputObject.hideInput = true;
			UILabel label = this.inputObject.GetComponentInChildren<UILabel> ();
			if (label != null) {
				label.text = "入力済みです。";
			}
			send.isEnabled = false;
		}

		//アイテムマスタ初期化
		Cache.ResetLoading ();
		// Requests the item master; GetMasterData below polls the cache until it reports this key
		// as prepared.
		SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.ItemMaster> ("item_master");
		StartCoroutine (this.GetMasterData (null));

		return;
	}

	/// <summary>
	/// Polls once per frame until the item master is prepared, then builds ItemMasterDic keyed by
	/// ItemMasterId for OnClickInput to pass on; until then the field is null. ToDictionary throws
	/// if two masters share an id.
	/// </summary>
	private IEnumerator GetMasterData (System.Action onFinish = null)
	{
		//マスターデータが取得できたかどうか
		while (!Cache.IsPrepared ("item_master")) {
			// On a cache error the flag is reset so the loop keeps polling, and a one-button
			// dialog is shown whose button moves to scene "6".
			if (Cache.HasError) {
				Cache.ResetError ();
				SceneManager.sceneController.DisableLoading (true);
				DialogManager.ShowCommonDialogOneButton ("エラー", "通信エラーが発生しました。\nトップページに戻ります。", () => {
					SceneManager.sceneController.DisableLoading (true);
					SceneManager.sceneController.SetNextScene ("6");
				}, null, true, "はい");
			}
			yield return null;
		}
		this.ItemMasterDic = Cache.GetMaster<ItemMaster> ("item_master").ToDictionary (x => x.ItemMasterId);

		if (onFinish != null) {
			onFinish ();
		}

		yield break;
	}


	public void Update ()
	{
		// Reapplies the entered-already text every frame while an inviter is recorded, covering
		// both the state found in Start and one reached after a successful OnClickInput.
		if ((SceneManager.ComManager.User.InvitedBy ?? 0) != 0) {
			UILabel label = this.inputObject.GetComponentInChildren<UILabel> ();
			if (label != null) {
				label.text = "入力済みです。";
			}
		}
	}

	/// <summary> LINEで招待リンク共有 </summary>
	public void OnClickLine ()
	{
		MsgLine = "ゴジラやモスラなど歴代のゴジラ怪獣が登場するアクションゲーム" + System.Environment.NewLine
		+ "「ゴジラ 怪獣コレクション」が面白い！" + System.Environment.NewLine
		+ "ゴジラを集めて一緒に大暴れしよう！" + System.Environment.NewLine
		+ "今ならゲーム内で下記コードを入力すればアイテム貰えるので是非！" + System.Environment.NewLine
		+ "コード： " + CopyText.text + System.Environment.NewLine + "" + System.Environment.NewLine + this.godzillaHP;
		// EscapeURL percent-encodes the multi-line text, newlines included, so it fits in the
		// query of LINE's share URL.
		string url = "http://line.me/R/msg/text/?" + WWW.EscapeURL (MsgLine);
		Application.OpenURL (url);
	}


	/// <summary> Twitterで招待リンク共有 </summary>
	public void OnClickTwitter ()
	{
		MsgTwitter = "ゴジラを集めて大暴れ！" + System.Environment.NewLine + "一緒に「ゴジラ 怪獣コレクション」をプレイしませんか？" + System.Environment.NewLine + "下記コードを入力すればアイテム貰えるので使ってください！" + System.Environment.NewLine + "コード： " + CopyText.text + System.Environment.NewLine + "" + System.Environment.NewLine + this.godzillaHP + System.Environment.NewLine + "#ゴジコレ #ゴジラ";
		// Same escaping as the LINE share, passed to the Twitter app's post scheme.
		string url = "twitter://post?message=" + WWW.EscapeURL (MsgTwitter);
		Application.OpenURL (url);
	}

	/// <summary> Facebookで招待リンク共有 </summary>
	public void OnClickFacebook ()
	{
		MsgFacebook = "";
		string url = "fb://publish/?text=" + WWW.EscapeURL (MsgFacebook);
		Application.OpenURL (url);
	}

	private string EscapeForMail (string msg)
	{
		return WWW.EscapeURL (msg).Replace ("+", "%20");
	}

	/// <summary> Mailで招待リンク共有 </summary>
	public void OnClickMail ()
	{
		MsgMailSubject = "「ゴジラ 怪獣コレクション」招待";
		MsgMailBody = "スマホゲームの「ゴジラ 怪獣コレクション」を一緒にプレイしませんか？" + System.Environment.NewLine
		+ "歴代のゴジラ怪獣達が登場する爽快アクションゲームで、ゴジラや怪獣好きにはたまらない内容です！" + System.Environment.NewLine
		+ "下記招待コードをゲーム内で入力するとアイテムが貰えるので使ってください！" + System.Environment.NewLine
		+ "コード： " + CopyText.text + System.Environment.NewLine + "" + System.Environment.NewLine + this.godzillaHP;


		//URLエンコードを%20にする為変換
		string subject = this.EscapeForMail (MsgMailSubject);
		string body = this.EscapeForMail (MsgMailBody);
		Application.OpenURL ("mailto:?subject=" + subject + "&body=" + body);
	}


	public void OnClickCopy ()
	{
		// An empty label means no code was filled in, so nothing is passed to the parent
		// FriendController.
		if (!string.IsNullOrEmpty (CopyText.text)) {
			GetComponentInParent<FriendController> ().OnCopy (CopyText.text);
		}
	}

	public void OnClickInput ()
	{
		SceneManager.sceneController.EnableLoading (false);

		// UIInput.current is the NGUI input that raised this event, so its value is the typed
		// code. Every error is reported as the code being entered already.
		SceneManager.ComManager.GameApi.Invited (UIInput.current.value,
												(res) => {
			SceneManager.sceneController.DisableLoading (true);
			// ItemLimitCheck receives the response and ItemMasterDic and calls the callback
			// afterwards; only then is the success dialog shown and the field locked as in Start.
			ItemLimitCheck.ItemLimitDialog (res, ItemMasterDic, ()
				=> {
					DialogManager.ShowCommonDialogOneButton ("招待成功", "招待コードの入力に成功しました。");
					inputObject.hideInput = true;
					UILabel label = this.inputObject.GetComponentInChildren<UILabel> ();
					if (label != null) {
						label.text = "入力済みです。";
					}
					send.isEnabled = false;
				});
		}, (e) => {
			SceneManager.sceneController.DisableLoading (true);
			DialogManager.ShowCommonDialogOneButton ("入力済み", "すでに入力済みです。");
		}
		);

	}

}
