/*
 * Footer bar controller. It registers the option dialog on the first frame and slides the other
 * menu by flipping a UIPlayTween's tweenGroup between 1 and 2, moving hiddenObj by 1000 to match.
 * It also shows badges: unread achievement serials, a comment newer than the stored id, and growth
 * in kaiju, power core or awake item counts compared with counts in PlayerPrefs. Under the ringo
 * option, two social menu buttons are removed, the rest are restacked, and the achievement request
 * is skipped.
 */
using UnityEngine;
using System.Collections;
using Ixvorio.GProject.Client.Messages;
using System.Linq;
using System;
using Assets.Scripts.lib;

public class Footer : MonoBehaviour {
	public UnityEngine.GameObject moveObj;
	public UnityEngine.GameObject[] hiddenObj;
	public Dialog2 			optionDlg;
	/// <summary>
	/// Vertical spacing used when restacking the other menu buttons.
	/// </summary>
	public int otherMenuHeight = 105;
	/// <summary>
	/// Y position of the first restacked button.
	/// </summary>
	private int otherMenuOffset = -20;
	public UnityEngine.GameObject[] otherMenu;
	public NotificationFooterLoader   notificationFooterLoader ;
	public UILabel achieveSerialNumLabel; 
	public UnityEngine.GameObject achieveSerialNumObj; 
	public UnityEngine.GameObject newOtherIconObj;
	public UnityEngine.GameObject newKaijuIconObj;
	public UnityEngine.GameObject[] newCommentIconObj;

	// 怪獣数変化の検出用
	private Ixvorio.GProject.Client.Messages.UserKaijuList userKaijuList;
	private Ixvorio.GProject.Client.Messages.UserPowerCoreList userCoreList;
	private Ixvorio.GProject.Client.Models.UserItemList[] userAwakeItemList;

	private UIPlayTween otherMove;
	/// <summary>
	/// True from the hidden-object shift or the back button until the menu move finishes; it blocks
	/// repeated shifts and counts as open.
	/// </summary>
	private bool inMove;
	private bool isSetOptionDlg;

	public void Awake(){
		otherMove = moveObj.GetComponent<UIPlayTween>();
	}

	// Use this for initialization
	void Start () {
		achieveSerialNumObj.SetActive(false);
		newOtherIconObj.SetActive(false);
		if(newCommentIconObj != null)
		{
			foreach (var obj in newCommentIconObj)
			{
				obj.SetActive(false);
			}
		}
		CheckNewComment();
		var isRingo = Assets.Scripts.lib.Options.Is("ringo");
		if(isRingo){
			//りんご公開中はバッジを非表示&ソーシャルに関するメニュー項目を削除する
			var offset = otherMenuOffset;
			foreach (UnityEngine.GameObject button in otherMenu) {
				// With ringo, Button6-9 and Button6-10 are hidden, and the remaining buttons close
				// the gap at -20, -125, -230 and so on.
				if(string.Compare(button.name, "Button6-9") == 0 || string.Compare(button.name, "Button6-10") == 0){
					button.SetActive(false);
					continue;
				}
				button.SetActive(true);
				button.transform.SetLocalPositionY(offset);
				offset -= this.otherMenuHeight;
			}
		}else{
			LoadMasterData();
		}
		StartCoroutine(InitNewNumIcon());
	}
	public System.Collections.IEnumerator InitNewNumIcon(){

		// 怪獣数変化の検出用
		if (newKaijuIconObj == null)
			yield break;

		newKaijuIconObj.SetActive(false);

		// Requests are started with no callback; results are picked up by polling the ComManager
		// properties below.
		SceneManager.ComManager.GetUserKaijuList(null);
		SceneManager.ComManager.GetUserPowerCoreList(null);
		SceneManager.ComManager.GetUserAwakeItemList(null);

		// -1 means no stored count, so that category is never badged.
		var oldNumKaiju = PlayerPrefs.GetInt("NewNumKaiju", -1);
		var oldNumCore = PlayerPrefs.GetInt("NewNumCore", -1);
		var oldNumAwake = PlayerPrefs.GetInt("NewNumAwake", -1);

		//--怪獣チェック
		while (userKaijuList == null) {
			userKaijuList = SceneManager.ComManager.UserKaijuList;
			// Waits one frame per poll until the list arrives; nothing ends this wait if it never
			// does.
			yield return null;
		}
		if (oldNumKaiju >= 0) {
			int newNumKaiju = userKaijuList.UserKaiju.Length;
			if (newNumKaiju > oldNumKaiju) {
				newKaijuIconObj.SetActive(true);
				// The shared badge is on after the first increase, so the later categories are not
				// checked.
				yield break;
			}
		}

		//--パワーコアチェック
		while (userCoreList == null) {
			userCoreList = SceneManager.ComManager.UserPowerCoreList;
			yield return null;
		}
		if (oldNumCore >= 0) {
			int newNumCore = userCoreList.UserPowerCoreData.Length;
			if (newNumCore > oldNumCore) {
				newKaijuIconObj.SetActive(true);
				yield break;
			}
		}

		//--覚醒アイテムチェック
		while (userAwakeItemList == null) {
			userAwakeItemList = SceneManager.ComManager.UserAwakeItemList;
			yield return null;
		}
		if (oldNumAwake >= 0) {
			int newNumAwake = userAwakeItemList.Length;
			if (newNumAwake > oldNumAwake) {
				newKaijuIconObj.SetActive(true);
				yield break;
			}
		}
	}
	private void LoadMasterData(){
		SceneManager.ComManager.GameApi.GetAchievementSerialData(res =>
		{
			// Only entries with IsRead == 0 count; the number goes in the label and also turns on
			// the general badge.
			var datas = res.Where(x=>x.IsRead == 0);
			if(datas.Any()){
				var num = datas.Count();
				if(num > 0){
					achieveSerialNumObj.SetActive(true);
					achieveSerialNumLabel.text = num.ToString();
					newOtherIconObj.SetActive(true);
				}
			}
		}, error =>
		{
			SceneManager.sceneController.DisableLoading(true);
			// A failed request sends the user back to scene "6" once the one-button dialog is
			// confirmed.
			DialogManager.ShowCommonDialogOneButton("エラー","通信エラーが発生しました。\nトップページに戻ります。",()=>{
				SceneManager.sceneController.DisableLoading(true);
				SceneManager.sceneController.SetNextScene("6");
			},null,true,"はい");
		});

	}

	private void CheckNewComment(){
		var lastIdStr = PlayerPrefs.GetString("NewCommentId", "-1");
		// With no stored id the default "-1" skips the check; long.Parse throws if the stored text
		// is not a number.
		long lastId = long.Parse(lastIdStr);
		if(lastId < 0){
			return;
		}

		SceneManager.ComManager.GameApi.GetUserComment(SceneManager.ComManager.User.UserId, 1, res=>{
			if(!res.Any()){
				return;
			}

			//コメ通知を表示
			if(res.First().CommentId > lastId){
				if(newCommentIconObj != null){
					foreach (var obj in newCommentIconObj)
					{
						obj.SetActive(true);
						newOtherIconObj.SetActive(true);
					}
				}
			}
		}, error => {

		});
	}

	// Update is called once per frame
	void Update () {
		// Registration runs once, on the first Update rather than in Start.
		if ( !isSetOptionDlg ) {
			DialogManager.AddDialog(optionDlg,false);
			isSetOptionDlg = true;
		}
	}

	public void OnEnable(){
	}

	public void OnDisable(){
	}

	public void OpenOptionDialog(){
		DialogManager.ShowDialog(optionDlg);
	}

	public void CloseOptionDialog(){
		DialogManager.CloseDialog(optionDlg);
	}

	public void MoveOther(){
		moveObj.SetActive(true);
		// Toggles 1 and 2; switching to 1 shifts hiddenObj back by -1000, cancelling the +1000
		// from MoveHiddenObj.
		otherMove.tweenGroup = otherMove.tweenGroup == 1?2:1;
		if ( otherMove.tweenGroup == 1 ) {
			foreach( GameObject obj in hiddenObj ){
				obj.transform.AddLocalPositionX(-1000f);
			}						
		}
		inMove = false;
	}

	public void MoveHiddenObj() {
		UnityEngine.Debug.Log("@@@@@@@@@@@@@@@@@@@ footer move hidden :" + inMove);
		if ( inMove ) return ;
		inMove = true;

		UnityEngine.Debug.Log("@@@@@@@@@@@@@@@@@@@ footer move hidden 2 :" + otherMove.tweenGroup);

		// Objects are shifted only while tweenGroup is 1, the value before the menu opens.
		if ( otherMove.tweenGroup == 1 ) {
			foreach( GameObject obj in hiddenObj ){
				obj.transform.AddLocalPositionX(1000f);
			}			
		}		
	}

	public void OnClickBackButton(){
		otherMove.tweenGroup = 1;
		// Keeps IsOtherMenuOpen true until FinishBackButton resets inMove.
		inMove = true;
	}

	public void FinishBackButton(){
		moveObj.SetActive(true);
		// Forcing group 1 means the -1000 shift below always runs.
		otherMove.tweenGroup = 1;
		if ( otherMove.tweenGroup == 1 ) {
			foreach( GameObject obj in hiddenObj ){
				obj.transform.AddLocalPositionX(-1000f);
			}						
		}
		inMove = false;
	}

	public bool IsOtherMenuOpen(){
		return otherMove.tweenGroup == 2 || inMove;
	}

	public void DeActivateAllButton(){
		// Passing true also reaches colliders on inactive children, so buttons activated later get
		// the same state.
		Collider[] cols = gameObject.GetComponentsInChildren<Collider>(true);
		foreach ( Collider col in cols ){
			col.enabled = false;
		}
	}

	public void ActivateAllButton(){
		Collider[] cols = gameObject.GetComponentsInChildren<Collider>(true);
		foreach ( Collider col in cols ){
			col.enabled = true;
		}
	}

	public void OnClickSite(){
		Application.OpenURL("http://www.game-site.example");
	}
}
