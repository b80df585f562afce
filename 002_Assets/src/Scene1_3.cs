/*
 * Shows a sortable list of owned monsters with a count of owned against box limit. Tapping a
 * monster opens a detail dialog with its stats and icon. Reset fills the grid with buttons that
 * start CreateMonsterData. UpdateHaveNum refreshes the user from the server before redrawing the
 * count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Models;

public class Scene1_3 : Scene {
	public UserData_p1 userDataScript;

	public UIScrollView scrollScript;
	public GameObject parentObj;

	public StatusDraw kaijuDraw;
	public StatusDraw statusDraw;
	
	public GameObject iconParent;

	//ソートダイアログ
	public SortDialog sortDialog;

	private GameObject iconObj;
	
	public override void Awake () 
	{
	}
	
	// Use this for initialization
	public override void Start () 
	{
	}
	
	// Update is called once per frame
	public override void Update () 
	{
	}
	
	public override void Reset()
	{
		UIGrid grid = parentObj.GetComponent<UIGrid>();
		
		if(userDataScript.NewKaijuNum > 0){
			userDataScript.SetParent(parentObj.transform, new EventDelegate(this, "OnClickedMonster"), scrollScript,
			                         sortDialog.GetRankIdx(), (int)SORT_TYPE.DATE, true, null, false);
		}
		else{
			userDataScript.SetParent(parentObj.transform, new EventDelegate(this, "OnClickedMonster"), scrollScript,
			                         sortDialog.GetRankIdx(), sortDialog.GetSortIdx(), true, null, false);
		}
		grid.Reposition();
		
		userDataScript.SetButtonEnableAll(true);
		
		int haveNum = userDataScript.UserMonsterLen;
		int limitNum = userDataScript.BoxLimit;
		// If either count is zero the count label is left unchanged.
		if(limitNum > 0 && haveNum > 0){
			if(haveNum <= limitNum){
				// D3 pads to three digits, so 7 of 100 reads "007/100". Over the limit, for
				// example 105 of 100, the NGUI colour tags turn the count red.
				string[] str = new string[] {string.Format("所持数 {0:D3}/{1:D3}", haveNum, limitNum)};
				kaijuDraw.SetStatus(0, str, 1, false);
			}
			else{
				string[] str = new string[] {string.Format("所持数 [ff0000]{0:D3}[-]/{1:D3}", haveNum, limitNum)};
				kaijuDraw.SetStatus(0, str, 1, false);
			}
		}
		userDataScript.UpdateNewNumKaiju();
	}
	
	public override void Release()
	{
		userDataScript.UpdateNewNumKaiju();
		
		userDataScript.DeleteNewIconObj();
	}
	
	public void UpdateHaveNum(){
		//Gameマスタ更新
		SceneManager.ComManager.UpdateUser(
			true,
			u => {
				// The owned count is read before UpdateBoxLimit and the limit after it.
				int haveNum = userDataScript.UserMonsterLen;
				userDataScript.UpdateBoxLimit();
				int limitNum = userDataScript.BoxLimit;
				
				if(limitNum > 0 && haveNum > 0){
					if(haveNum <= limitNum){
						string[] str = new string[] {string.Format("所持数 {0:D3}/{1:D3}", haveNum, limitNum)};
						kaijuDraw.SetStatus(0, str, 1, false);
					}
					else{
						string[] str = new string[] {string.Format("所持数 [ff0000]{0:D3}[-]/{1:D3}", haveNum, limitNum)};
						kaijuDraw.SetStatus(0, str, 1, false);
					}
				}
			});
	}
	
	
	public void OnClickedMonster()
	{
		StartCoroutine(CreateMonsterData());
	}
	
	IEnumerator CreateMonsterData()
	{
		// The button name is parsed as the id; SetCurrentMonster fills the Current properties read
		// below.
		userDataScript.SetCurrentMonster(long.Parse(UIButton.current.name ));
		
		UserKaiju uk = userDataScript.CurrentUK;
		KaijuMaster km = userDataScript.CurrentKM;
		KaijuLevelMaster klm = userDataScript.CurrentKLM;
		CharacterMaster cm = userDataScript.CurrentCM;
		
		if(uk != null && km != null && klm != null && cm != null){
			// param holds HP, attack and defense in indexes 0 to 2; speed comes straight from the
			// master.
			int[] param = SceneManager.SearchData.GetKaijuStatus(km, klm);
			// The last argument is true once the monster has been awakened at least once.
			statusDraw.SetStatus(uk.Rank, new string[] {cm.CharacterName,"HP："+ param[0],"攻撃力："+ param[1],"防御力："+ param[2], "素早さ："+ km.Speed}, km.ElementId, uk.AwakeCount > 0);
			if( iconObj != null )
			{
				Destroy(iconObj);
				iconObj = null;
			}
			
			bool isWait = false;
			// If icons are being created, a loading placeholder shows first and is replaced with
			// the real icon after the wait below.
			if(userDataScript.InIconCreate)
			{
				isWait = true;
				
				iconObj = (GameObject)Instantiate(userDataScript.LoadingObj, new Vector3(0, 0, 0), Quaternion.identity);
				iconObj.SetActive(true);
				iconObj.transform.parent = iconParent.transform;
				iconObj.transform.SetLocalPosition( 0f, 0f, 0f );
				iconObj.transform.SetLocalScale( 1f, 1f, 1f );
			}
			else{
				SceneManager.sceneManager.IconFactory.CreateKaijuIcon( uk, iconParent , 10, IconFactory.KAIJU_ICON_SIZE.MIDDLE,
				icon =>
				{
					iconObj = icon.gameObject;
					icon.SetPos( new Vector2(0,0) );
					icon.SetScale( new Vector2(1,1) );
				});
			}
			
			// The dialog opens before the wait, so details show while the icon loads.
			DialogManager.ShowDialogAtIndex(4);
			
			while(userDataScript.InIconCreate)
			{
				yield return null;
			}
			
			
			if(isWait)
			{
				SceneManager.sceneManager.IconFactory.CreateKaijuIcon( uk, iconParent , 10, IconFactory.KAIJU_ICON_SIZE.MIDDLE,
				icon =>
				{
					// The icon is hidden and positioned before the placeholder is destroyed, then
					// shown.
					icon.SetActive( false );
					icon.SetPos( new Vector2(0,0) );
					icon.SetScale( new Vector2(1,1) );
					
					Destroy(iconObj);
					
					icon.SetActiveAfterSetPos(true);
					iconObj = icon.gameObject;
				});
			}
		}else{
			Debug.Log("kaiju data get error");
			yield break;
		}
	}

	/// <summary>
	/// ソートダイアログソートボタンイベント
	/// </summary>
	public void OnClickSort()
	{
		var grid = parentObj.GetComponent<UIGrid>();
		
		// Passes true in the position where SetMonsterData in the sell screen passes IsMax,
		// matching Reset here.
		userDataScript.SetParent(parentObj.transform, new EventDelegate(this, "OnClickedMonster"), scrollScript,
		                         sortDialog.GetRankIdx(), sortDialog.GetSortIdx(), true, null, true);
		
		grid.Reposition();
		
		sortDialog.UpdateIdx();
		DialogManager.CloseAllDialog(true, false);
	}
	
}
