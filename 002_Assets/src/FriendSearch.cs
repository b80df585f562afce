/*
 * Looks up a player by numeric id and sends a friend request. SearchFriend asks the server about
 * an id, and for result code 1 copies the found user into the parent FriendController's request
 * dialog and keeps that user's id in requestID. OnClickRequest runs when that dialog is confirmed:
 * it sends the request for requestID and maps the error messages to dialogs.
 */
using System;
using UnityEngine;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;

/// <summary>
/// Fs検索シーン
/// </summary>
public class FriendSearch : MonoBehaviour
{
	private long requestID;
			
	/// <summary>
	/// 初期化
	/// </summary>
	public void Awake ()
	{
	}
	
	/// <summary>
	/// 検索するために最初に行うUIの解除など
	/// </summary>
	public void Start ()
	{
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	public void Update ()
	{
	}
		
	/// <summary>
	/// ID検索を行う
	/// </summary>
	public void FriendIDSearch()
	{
		// long.Parse throws on empty or non-numeric text typed into the input.
		SearchFriend(long.Parse(UIInput.current.value));
	}
 
	public void OnClickFriendSearch()
	{
		// The clicked button's name must be the user id.
		SearchFriend(long.Parse(UIButton.current.name));	
	}

	public void SearchFriend(long friendId)
	{
		SceneManager.sceneController.EnableLoading (false);

		requestID = friendId;		
		
		SceneManager.ComManager.GameApi.IDSearch(requestID,
			(res) => {
				// The result arrives as a string code; codes 2 to 5 and 9 only show a message.
				int result = int.Parse(res.Result);
				switch(result)
				{
				case 1:
					// requestID is replaced with the id the server returned, which OnClickRequest
					// sends.
					requestID = res.FriendUser.UserId;
					var freindCtrl = GetComponentInParent<FriendController>();
					freindCtrl.AssignFriend(freindCtrl.RequestFriendItem,res.FriendUser,res.FriendKaiju);
					DialogManager.ShowDialogAtName("FriendRequest", true, true);
					SceneManager.sceneController.DisableLoading (true);
					break;
				case 2:
					DialogManager.ShowCommonDialogOneButton("検索結果", "自身のIDです");
					SceneManager.sceneController.DisableLoading (true);
					break;
				case 3:
					DialogManager.ShowCommonDialogOneButton("検索結果", "このユーザーは既にフレンド登録されています");
					SceneManager.sceneController.DisableLoading (true);
					break;
				case 4:
					DialogManager.ShowCommonDialogOneButton("検索結果", "このユーザーは既にフレンド申請中です");
					SceneManager.sceneController.DisableLoading (true);
					break;
				case 5:
					DialogManager.ShowCommonDialogOneButton("検索結果", "このユーザーはフレンド登録を拒否しています");
					SceneManager.sceneController.DisableLoading (true);
					break;

				case 9:
					DialogManager.ShowCommonDialogOneButton("検索結果", "存在しないユーザーです");
					SceneManager.sceneController.DisableLoading (true);
					break;
				}
				
			}, (e) => {
				SceneManager.sceneController.DisableLoading (true);
				DialogManager.ShowCommonDialogOneButton("検索失敗", "ユーザーの検索に失敗しました。");
			}
		);
	}

	public void OnClickRequest()
	{
		DialogManager.CloseDialogAtName("FriendRequest", true);
		SceneManager.sceneController.EnableLoading (6436, 2);
		SceneManager.ComManager.GameApi.SendFriendRequest(this.requestID,
			(res) => {
				SceneManager.sceneController.DisableLoading (6436);
				DialogManager.ShowCommonDialogOneButton("フレンド申請完了","フレンド申請を行いました");
				
			}, (e) => {
				SceneManager.sceneController.DisableLoading (6436);
				if(e.ErrorMessage == "max request count")
				{
					DialogManager.ShowCommonDialogOneButton("リクエスト上限", "これ以上フレンド申請できません。");
				}else if(e.ErrorMessage == "max get request count"){
					DialogManager.ShowCommonDialogOneButton("リクエスト上限", "相手のフレンドがいっぱいです。");
				}else{
					// Messages with a suffix after a colon are compared by their first part, so
					// "max request count: ..." misses the exact check above, lands here and shows
					// the longer text. Split always returns at least one element.
					string[] messages = e.ErrorMessage.Split(':');
					if(messages[0] == "user has many friendUsers")
					{
						DialogManager.ShowCommonDialogOneButton("リクエスト上限", "自分のフレンドが上限いっぱいのためフレンド申請できません");
					}else if(messages[0] == "friend has many friendUsers")
					{
						DialogManager.ShowCommonDialogOneButton("リクエスト上限", "相手のフレンドが上限いっぱいのためフレンド申請できません");
					}else if(messages[0] == "max request count")
					{
						DialogManager.ShowCommonDialogOneButton("リクエスト上限", "リクエスト送信上限に達している為、\nこれ以上リクエストを送信できません。");
					}else if(messages[0] == "max get request count")
					{
						DialogManager.ShowCommonDialogOneButton("リクエスト上限", "相手がリクエスト受付上限に達している為、\nこれ以上リクエストを送信できません。");
					}else{
						DialogManager.ShowCommonDialogOneButton("通信失敗", "サーバーとの通信に失敗しました。通信環境の良い場所で再度お試しください");
					}
				}
			}
		);		
	}
	
	public void OnClickCancel()
	{
		DialogManager.CloseDialogAtName("FriendRequest", true);
	}
}
