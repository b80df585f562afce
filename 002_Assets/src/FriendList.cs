/*
 * Shows the player's friends across the slot GameObjects in FriendObject, viewFriendNum per page,
 * and handles greeting and removing them. LoadFriendList fetches the list, SetFriendList rebuilds
 * friendList keyed by user id and fills the current page's slots, and ResetFriendList refills them
 * after paging or a removal. Each slot is renamed to the shown user's id, and the button handlers
 * parse that name back to find the entry in friendList. ResetNumberData separately loads the level
 * master to get the friend limit shown beside the count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;

/// <summary>
/// フレンドリスト取得クラス
/// </summary>
public class FriendList : MonoBehaviour
{
	/// <summary> フレンド承認時獲得ポイント </summary>
	public const int INVITE_FRIEND_POINT = 20;
	/// <summary> フレンド獲得ポイント </summary>
	public const int FRIEND_POINT = 10;

	[SerializeField]
	private UILabel friendPointLabel;//ヘッダー上の
	[SerializeField]
	private UILabel friendNumLabel;//フレンドタイトル横の
	[SerializeField]
	private UILabel friendNumLabelOnFriendTop;//フレンド獲得のキャクタ上の情報
	public UIButton Next;
	public UIButton Back;
	public UILabel PageText;
	private FriendListResult friends;
	/// <summary>
	/// Set by OnClickFriendDelete and read by FriendDelete once the confirm dialog is accepted, so
	/// the two must run in that order.
	/// </summary>
	private long deleteId;
	/// <summary>
	/// Stays 0 until GetMasterData reads the limit for the player's level.
	/// </summary>
	private int friendMaxNum;
	/// <summary>
	/// Count from the last server response, decremented on each removal; SetPage and
	/// SetFriendNumText page and label by it rather than by friendList.Count.
	/// </summary>
	private int currentFriendNum;

	/// <summary>
	/// Page size used by GetPager; hideFriendObject clears slots up to index 3, so FriendObject
	/// needs at least four entries.
	/// </summary>
	public int viewFriendNum = 4;
	private readonly Dictionary<long,FriendItem> friendList = new Dictionary<long, FriendItem>();
	private int page = 1;
	private int pageMax = 1;
	/// <summary>
	/// True while visible slots show the hello button, false while they show delete; flipped by
	/// ChangeButton.
	/// </summary>
	private bool isHelloButton = true;


	/// <summary> FriendObject配列 </summary>
	public GameObject[] FriendObject;

	/// <summary>
	/// While false, OnClickHello reuses the current nonce; the error callback and the user refresh
	/// after success set it back to true.
	/// </summary>
	private bool IsResetNonce = true;
	private long nonce;

	/// <summary>
	/// Per-friend state. The button references are filled by AssignGameObject only when the friend
	/// is placed in a slot, and isView marks whether it is on the current page.
	/// </summary>
	class FriendItem
	{
		public UIButton helloButton;
		public UIButton deleteButton;
		public UIButton profileButton;
		public User user;
		public UserKaiju userKaiju;
		public UserFriend friend;
		public bool isView;

		/// <summary>
		/// Copied from the server result and cleared after a successful hello, so the button stays
		/// disabled when the page is redrawn.
		/// </summary>
		public bool helloButtonActive;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Awake ()
	{
	}

	public void ResetNumberData ()
	{
		// Loading id 512 is released at the end of GetMasterData, or by the error dialog's button.
		SceneManager.sceneController.EnableLoading (512);
		Ixvorio.GProject.Client.Models.User user = SceneManager.ComManager.User;
		if( user != null )
		{
			this.friendPointLabel.text = "" + user.UserStatus.FriendPoint;
		}
		//フレンド数
		SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.PlayerLevelMaster>( "player_level_master" );
		StartCoroutine (this.GetMasterData (null));
	}

	public void Start ()
	{

	}

	private IEnumerator GetMasterData (System.Action onFinish = null)
	{
		//マスターデータが取得できたかどうか
		while (!Cache.IsPrepared ("player_level_master")) {
			if (Cache.HasError) {
				Cache.ResetError ();
				DialogManager.ShowCommonDialogOneButton ("エラー", "通信エラーが発生しました。\nトップページに戻ります。", () => {
					SceneManager.sceneController.DisableLoading (512);
					SceneManager.sceneController.SetNextScene ("6");
				}, null, true, "はい");
			}
			yield return null;
		}
		Ixvorio.GProject.Client.Models.User user = SceneManager.ComManager.User;
		Ixvorio.GProject.Client.Models.PlayerLevelMaster[] playerLevelMasters = Cache.GetMaster<PlayerLevelMaster>("player_level_master");
		// First throws if no level master matches the player's level.
		friendMaxNum = playerLevelMasters.First(x => x.Level == SceneManager.ComManager.User.Level).FriendLimit;

		if (onFinish != null) {
			onFinish ();
		}
		SceneManager.sceneController.DisableLoading (512);

		yield break;
	}

	public void Update ()
	{
	}

	public void LoadFriendList ()
	{
		Next.gameObject.SetActive(false);
		Back.gameObject.SetActive(false);
		PageText.gameObject.SetActive(false);
		foreach( GameObject friend in this.FriendObject )
		{
			friend.SetActive(false);
		}

		SceneManager.sceneController.EnableLoading (510);

		// The status filter names both Established and Invite friends.
		SceneManager.ComManager.GameApi.GetFriendList("Established,Invite",
			(res) =>
			{
				// The count is set before SetFriendList so SetPage pages against the new total.
				this.currentFriendNum = res.Friends.Length;
				this.friends = res;
				SetFriendList(this.friends);
			},
			(e) =>
			{
				// An error containing "not match friend" gets a dialog that moves to scene
				// "5_5-3"; any other error goes to scene "6".
				if (e.ErrorMessage.Contains("not match friend"))
				{
					DialogManager.ShowCommonDialogOneButton(
						"フレンドが存在していません",
						"フレンドが存在していません。\n" +
						"お手数ですが、フレンドを一人以上登録してください。",
						()=>{
							SceneManager.sceneController.SetNextScene("5_5-3");
						}, null, true, "はい");
				}else{
					DialogManager.ShowCommonDialogWithConnectionErrorTemplate (()=>{
						SceneManager.sceneController.SetNextScene ("6");
					});
				}
				SceneManager.sceneController.DisableLoading (510);
			}

		);
	}

	/// <summary>
	/// Clamps page to the last page and stores both. With viewFriendNum 4 and 9 friends the last
	/// page is ceil(9/4)=3, so a request for page 5 becomes page 3 with skip 8, showing only the
	/// ninth friend. The pager is recomputed because the clamp changes skip.
	/// </summary>
	private Dictionary<string,int> SetPage(int page)
	{
		Dictionary<string,int> pager = this.GetPager(page,this.currentFriendNum);

		if( page >= pager["lastPage"] )
		{
			page = this.page = pager["lastPage"];
		}

		 pager = this.GetPager(page,this.currentFriendNum);

		this.pageMax = pager["lastPage"];
		PageText.text = string.Format("{0} / {1}",page, Math.Max(this.pageMax,page)) ;
		return pager;
	}

	private void SetFriendNumText()
	{
		this.friendNumLabel.text = string.Format("{0}/{1}人",currentFriendNum,friendMaxNum);
	}

	private void ResetFriendList()
	{
		// Unlike SetFriendList this adds no click handlers: those were bound to the slot
		// GameObjects, and AssignGameObject renames each slot to its new user id, so they still
		// find the right friend.
		Dictionary<string,int> pager = this.SetPage(this.page);
		FriendController frinedCtrl = GetComponentInParent<FriendController>();

		int n = 0;
		int assignCount = 0;
		foreach( var kv in this.friendList )
		{
			var item = kv.Value;
			// Every entry is cleared first so ChangeButtonActive only touches friends placed on
			// this page.
			item.isView = false;
			if (pager["skip"] <= n &&
				pager["skip"]+pager["take"] > n)
			{
				this.AssignGameObject(item,FriendObject[assignCount], frinedCtrl);
				assignCount++;
			}
			n ++;
		}
		this.ChangeButtonActive();
		this.hideFriendObject(assignCount);
		this.SetFriendNumText();
		this.SetPageButton();
		PageText.gameObject.SetActive(true);
	}

	//友達リストを作成
	private void SetFriendList(FriendListResult res)
	{
		// The pager is fixed before the loop; a friend's position n in the sorted array decides
		// whether it gets slot assignCount.
		Dictionary<string,int> pager = this.SetPage(this.page);
		FriendController frinedCtrl = GetComponentInParent<FriendController>();

		// Newest update first; each friend is stored by UserId, so a duplicate ID keeps the later
		// entry. A reload starts from an empty list, so friends gone from the server go too.
		var friends = sortFriend(res);
		this.friendList.Clear();
		int n =0; int assignCount = 0;
		foreach( var friend in friends)
		{

			FriendItem item = new FriendItem();
			item.friend = friend.friend;
			item.user = friend.user;
			item.userKaiju = friend.kaijuFavoriteData;
			item.helloButtonActive = friend.HelloButtonActive;
			this.friendList[item.user.UserId] = item;

			// このページのフレンドのみアサインする
			if (pager["skip"] <= n &&
				pager["skip"]+pager["take"] > n)
			{
				var go = FriendObject[assignCount];
				this.AssignGameObject(item,go, frinedCtrl);

				{
					// NGUI's EventDelegate calls the named method with the slot GameObject as its
					// argument; the handlers read the user id from that object's name.
					EventDelegate ev = new EventDelegate(this, "OnClickHello");
					ev.parameters[0].obj = go;
					EventDelegate.Add(item.helloButton.onClick, ev);
				}

				{
					EventDelegate ev = new EventDelegate(this, "OnClickFriendProfile");
					ev.parameters[0].obj = go;
					EventDelegate.Add(item.profileButton.onClick, ev);
				}

				{
					EventDelegate ev = new EventDelegate(this, "OnClickFriendDelete");
					ev.parameters[0].obj = go;
					EventDelegate.Add(item.deleteButton.onClick, ev);
				}

				item.helloButton.gameObject.SetActive(true);
				item.profileButton.gameObject.SetActive(false);
				item.deleteButton.gameObject.SetActive(false);
				assignCount++;
			}
			n ++;
		}


		this.hideFriendObject(assignCount);
		this.SetFriendNumText();
		this.SetPageButton();
		SceneManager.sceneController.DisableLoading (510);
	}

	/// <summary>
	/// Hides slots from assignCount through index 3; with 2 friends on the page, slots 2 and 3 are
	/// hidden.
	/// </summary>
	private void hideFriendObject(int assignCount)
	{
		for( ; assignCount <= 3 ; assignCount ++ )
		{
			this.FriendObject[assignCount].SetActive(false);
		}
	}

	/// <summary>
	/// リストの並び替え用
	/// 現状フレンド更新日順となってます
	/// </summary>
	private FriendResult[] sortFriend(FriendListResult res)
	{
		return res.Friends.OrderByDescending(x => x.friend.Updated).ToArray();
	}

	private void AssignGameObject(FriendItem item,GameObject friend, FriendController friendCtrl)
	{
		//友達の情報を代入
		friend.SetActive(true);
		// The name carries the user id that OnClickHello and OnClickFriendDelete parse back with
		// long.Parse.
		friend.name = "" + item.user.UserId;
		friendCtrl.AssignFriend (friend, item.user,item.userKaiju);
		item.isView = true;

		//ボタン取得
		var buttons = friend.GetComponentsInChildren<UIButton>(true).ToList();

		// First throws if the slot has no button with one of these exact names; the true argument
		// also finds inactive buttons.
		item.helloButton = buttons.First(x => x.name == "FriendHello");
		item.profileButton = buttons.First(x => x.name == "FriendVisit");
		item.deleteButton = buttons.First(x => x.name == "FriendDelete");

		item.helloButton.isEnabled = item.helloButtonActive;

		//無効化
		UIWidget[] widget = item.helloButton.GetComponentsInChildren<UIWidget>(true);

		// Disabled hello buttons are grayed and enabled ones set to white, since a slot reused for
		// another friend may still carry the other tint.
		if( !item.helloButtonActive )
		{
			foreach( UIWidget w in widget )
			{
				w.color = Color.gray;
			}
		}else{
			foreach( UIWidget w in widget )
			{
				w.color = Color.white;
			}
		}

		// With no hello available the point label is left as it is.
		if( !item.helloButtonActive )
		{
			return;
		}

		//友達ポイント
		FriendPoint point = item.helloButton.GetComponentInChildren<FriendPoint>();
		if (point != null) {
			// A friend with FriendShip status shows 10 points; any other status shows 20.
			point.SetFriendPoint((item.friend.Status == FriendStatus.FriendShip)
				? FRIEND_POINT : INVITE_FRIEND_POINT);
		}
	}

	//連絡用Button
	public void OnClickHello(GameObject friendObject)
	{
		SceneManager.sceneController.EnableLoading (false);

		var friendId = long.Parse(friendObject.name);

		// The nonce is drawn once and reused until a response arrives, so a repeated tap while a
		// request is pending sends the same value. Range with int arguments excludes the upper
		// bound, giving 1 to 99,999,999.
		if( this.IsResetNonce )
		{
			this.nonce = UnityEngine.Random.Range(1,100000000);
			this.IsResetNonce = false;
		}

		//ID渡さないといけないらしい
		SceneManager.ComManager.GameApi.AddHello(friendId,this.nonce,
			(res) => {
				// The user is refreshed before the labels change so both labels show the new
				// friend point total.
				SceneManager.ComManager.UpdateUser(true,(user) =>{
					this.IsResetNonce = true;
					//ポイント更新
					string labelText = "" + user.UserStatus.FriendPoint;
					this.friendPointLabel.text = labelText;
					this.friendNumLabelOnFriendTop.text = labelText;
					SceneManager.sceneController.DisableLoading (true);
					//ボタンを無効にして
					this.friendList[friendId].helloButton.isEnabled = this.friendList[friendId].helloButtonActive = false;
					UIWidget[] widget = friendList[friendId].helloButton.GetComponentsInChildren<UIWidget>(true);

					if( !friendList[friendId].helloButtonActive)
					{
						foreach( UIWidget w in widget )
						{
							w.color = Color.gray;
						}
					}else{
						foreach( UIWidget w in widget )
						{
							w.color = Color.white;
						}
					}

					//挨拶の成功表示
					DialogManager.ShowCommonDialogOneButton("あいさつ","あいさつを送信しました");
				});
			},
			(e) => {
				SceneManager.sceneController.DisableLoading (true);
				// Exact text match; any other error gets the generic communication failure dialog.
				if( e.ErrorMessage == "Not hello time.")
				{
					this.IsResetNonce = true;
					DialogManager.ShowCommonDialogOneButton("すでに挨拶済みです","このフレンドにはすでに挨拶を送信しています");
				}else{
					//挨拶の失敗表示を
					DialogManager.ShowCommonDialogOneButton("通信失敗", "サーバーとの通信に失敗しました。通信環境の良い場所で再度お試しください");
					this.IsResetNonce = true;
				}
			}
		);
	}

	//プロフィール表示用Button
	public void OnClickFriendProfile(GameObject friendObject)
	{
	}

	//削除用Button
	public void OnClickFriendDelete(GameObject friendObject)
	{
		// The clicked slot's name gives the id, and that friend's details are copied into the
		// confirm dialog's DeleteFriendItem.
		deleteId = long.Parse(friendObject.name);
		var friendCtrl = GetComponentInParent<FriendController>();
		var item = this.friendList[deleteId];
		friendCtrl.AssignFriend(friendCtrl.DeleteFriendItem,item.user,item.userKaiju);
		DialogManager.ShowDialogAtName("FriendDelete", true, true);
	}

	public void FriendDelete()
	{
		DialogManager.CloseDialogAtName("FriendDelete", true);

		SceneManager.sceneController.EnableLoading (9816, 2);
		SceneManager.ComManager.GameApi.SetFriendReject(deleteId,
			(res) => {
				SceneManager.sceneController.DisableLoading (9816);

				DialogManager.ShowCommonDialogOneButton("フレンド解除完了","フレンドを解除しました",
			                                        () => {
					// The list changes only after the result dialog is closed. currentFriendNum
					// drops first because RemoveFriendItem redraws from that count: removing the
					// only friend on page 3 of 9 leaves 8, and the view moves to page 2.
					currentFriendNum--;
					RemoveFriendItem(deleteId);
					this.SetFriendNumText();
				});
			},
			(e) => {
				SceneManager.sceneController.DisableLoading (9816);

				// This exact message gets the dialog saying no more friends can be removed; any
				// other error gets the communication failure dialog.
				if (e.ErrorMessage == "friend zero error") {
					DialogManager.ShowCommonDialogOneButton ("解除できません。", "これ以上フレンドの解除はできません。\nフレンドは一人以上必要です。");
				} else {
					DialogManager.ShowCommonDialogOneButton ("通信失敗", "サーバーとの通信に失敗しました。通信環境の良い場所で再度お試しください");
				}
			}
		);
	}

	public void OnClickCancel()
	{
		DialogManager.CloseDialogAtName("FriendDelete", true);
	}

	//あいさつと削除切り替えボタン
	public void ChangeButton()
	{
		isHelloButton = !isHelloButton;
		this.ChangeButtonActive();
	}

	private void ChangeButtonActive()
	{
		// Only entries with isView set hold button references for this page; the others are
		// skipped.
		foreach( var item in friendList.Values)
		{
			if( !item.isView )
			{
				continue;
			}
			if( isHelloButton )
			{
				item.deleteButton.gameObject.SetActive(false);
				item.helloButton.gameObject.SetActive(true);
			}else{
				item.deleteButton.gameObject.SetActive(true);
				item.helloButton.gameObject.SetActive(false);
			}
		}
	}

	//UIのリストから除外
	private void RemoveFriendItem( long userId )
	{
		this.friendList.Remove(userId);
		this.ResetFriendList();
	}

    //次へ
	public void OnClickNext()
	{
		// The page stays within 1 to pageMax because Next and Back check the bound before changing
		// it.
		if (this.page == this.pageMax)
		{
			return;
		}

		this.page++;
		this.ResetFriendList();
	}

    //戻る
	public void OnClickBack()
	{
		if (this.page == 1)
		{
			return;
		}

		this.page--;
		this.ResetFriendList();
	}

	private void SetPageButton()
	{
		// Four cases: a single page hides both buttons, the first of several shows only Next, the
		// last shows only Back, and a middle page shows both.
		if (this.page == this.pageMax && this.page == 1)
		{
			Next.gameObject.SetActive(false);
			Back.gameObject.SetActive(false);
		}
		else if (this.page == 1 && this.page < this.pageMax)
		{
			Next.gameObject.SetActive(true);
			Back.gameObject.SetActive(false);

		}
		else if (this.page == this.pageMax)
		{
			Next.gameObject.SetActive(false);
			Back.gameObject.SetActive(true);

		}
		else
		{
			Next.gameObject.SetActive(true);
			Back.gameObject.SetActive(true);
		}

		PageText.gameObject.SetActive(true);
	}

	private Dictionary<string,int> GetPager(int currentPage, int allCount)
	{

		// For page 2 of 9 friends at 4 per page this gives skip 4, take 4, lastPage 3, isLast 0.
		// take does not shrink on the last page; the callers' loops stop at the end of the list.
		int skip = (currentPage - 1) * this.viewFriendNum;
		int take = this.viewFriendNum;
		double lastPageField = (double) allCount / (double) this.viewFriendNum;
		int lastPage = (int) Math.Ceiling(lastPageField);
		int isLast = lastPage == currentPage ? 1 : 0;

		var results = new Dictionary<string,int>{
			{"skip",skip},
			{"take",take},
			{"lastPage",lastPage},
			{"isLast",isLast}
		};

		return results;
	}

}
