/*
 * Runs a sell screen where the player picks up to sellLen owned monsters from a sortable list and
 * sells them. Reset, called from Update while isUpdate is false, starts SetMonsterData. That
 * coroutine waits for userDataScript, refills the grid with buttons that call OnClickedMonster,
 * and empties the selection. Selected ids fill setSellId from index 0, and the slot at the same
 * index in sellLabel and sellIcon holds that monster's number label and icon. selNum counts the
 * filled slots. After any change the execute button and price are refreshed. Sell sends the ids,
 * clears isUpdate so the list reloads, and CheckWaitCreateData holds a loading indicator until the
 * reload ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Models;

public class Scene1_2 : Scene
{
	public UserData_p1 userDataScript;

	public UIScrollView scrollScript;
	public GameObject parentObj;

	public GameObject[] sellObj;
	public GameObject sellLabelPf;

	public UIButton exeButton;

	public StatusDraw1_2 statusDraw;

	//ソートダイアログ
	public UIButton sellDlgBtn;
	public SortDialog sortDialog;

	/// <summary>
	/// Number of sell slots, taken from sellObj; it sets the size of setSellId, sellIcon and
	/// sellLabel.
	/// </summary>
	private int sellLen;
	/// <summary>
	/// Count of filled slots; filled entries sit at indexes 0 to selNum-1 and empty ones hold -1 in
	/// setSellId.
	/// </summary>
	private int selNum;
	private long[] setSellId;
	private GameObject[] sellIcon;
	
	private GameObject[] sellLabel;
	
	/// <summary>
	/// While false, the next Update calls Reset; Sell sets it back to false to force a reload.
	/// </summary>
	private bool isUpdate;
	
	/// <summary>
	/// True while SetMonsterData runs; CheckWaitCreateData polls it.
	/// </summary>
	private bool inSet = false;
	
	public override void Awake()
	{
		sellLen = sellObj.GetLength(0);
		setSellId = new long[sellLen];
		sellIcon = new GameObject[sellLen];
		
		sellLabel = new GameObject[sellLen];
		for(int i = 0; i < sellLen; i++)
		{
			setSellId[i] = -1;
			// Labels are built once and reused; each shows its 1-based slot number, so index 0
			// reads "1".
			sellLabel[i] = (GameObject)Instantiate(sellLabelPf, new Vector3(0, 0, 0), Quaternion.identity);
			sellLabel[i].transform.parent = transform;
			sellLabel[i].transform.localPosition = new Vector3(0, 0, 0);
			sellLabel[i].transform.localScale = new Vector3(1, 1, 1);
			UILabel label = sellLabel[i].GetComponentInChildren<UILabel>();
			label.text = (i+1).ToString();
			sellLabel[i].SetActive(false);
		}
	}
	
	// Use this for initialization
	public override void Start()
	{
		
	}
	
	// Update is called once per frame
	public override void Update()
	{
		// Reset sets isUpdate, so this fires once until Sell clears the flag.
		if(!isUpdate)
		{
			Reset();
		}
	}
	
	/// <summary>
	/// ダイアログに入って来ない全てのダイアログがないか確認
	/// </summary>
	/// <returns>The wait create data.</returns>
	IEnumerator CheckWaitCreateData()
	{
		
		// Waits until no dialog is showing, such as the ones Sell closes, before the loading
		// indicator appears.
		while(DialogManager.CheckAnyDialogShowing())
		{
			
			yield return null;
			
		}
		
		SceneManager.sceneController.EnableLoading(2511, 2, true);
		
		//守護獣セット中なら終了待ち
		while(inSet)
		{
			yield return null;
		}
		
		SceneManager.sceneController.DisableLoading(2511);
	}
	
	public override void Reset()
	{
		// Set before the coroutine starts so the next frame's Update does not start a second one.
		isUpdate = true;
		
		StartCoroutine(SetMonsterData());
		
		userDataScript.UpdateNewNumKaiju();
	}
	
	public override void Release()
	{
		for(int i = 0; i < sellLen; i++)
		{
			setSellId[i] = -1;
			sellLabel[i].SetActive(false);
			sellLabel[i].transform.parent = transform;
			if(sellIcon[i] != null)
			{
				sellIcon[i].SetActive(false);
			}
		}
		userDataScript.SetButtonEnableAll(true);

		// Stops every coroutine started by this component, including a pending SetMonsterData or
		// icon build.
		StopAllCoroutines();
		
		userDataScript.UpdateNewNumKaiju();
		
		userDataScript.DeleteNewIconObj();
	}
	
	IEnumerator SetMonsterData()
	{
		inSet = true;
		
		SceneManager.sceneController.EnableLoading(872, 2, true);
		
		// Waits until the user data is loaded, holds at least one monster, and is not creating
		// icons.
		while(userDataScript.InUpdate || userDataScript.UserMonsterDB == null || userDataScript.UserMonsterLen <= 0 ||
			  userDataScript.InIconCreate || userDataScript.MonsterObj == null)
		{
			yield return null;
		}
		
		UIGrid grid = parentObj.GetComponent<UIGrid>();
		var childObj = grid.GetChildList();
		
		// Detaches every current grid child before SetParent refills the list.
		foreach (var child in childObj)
		{
			grid.RemoveChild(child);
		}
		grid.repositionNow = true;
		grid.Reposition();

		// With new monsters present the list is forced to date order with true in the IsMax
		// position; otherwise the sort dialog's choices apply.
		if(userDataScript.NewKaijuNum > 0){
			userDataScript.SetParent(parentObj.transform, new EventDelegate(this, "OnClickedMonster"), scrollScript,
			                         sortDialog.GetRankIdx(), (int)SORT_TYPE.DATE, true, null, false);
		}
		else{
			userDataScript.SetParent(parentObj.transform, new EventDelegate(this, "OnClickedMonster"), scrollScript,
			                         sortDialog.GetRankIdx(), sortDialog.GetSortIdx(), sortDialog.IsMax, null, false);
		}
		//売却リセット
		int sellCnt = 0;
		while(sellCnt < sellLen)
		{
			setSellId[sellCnt] = -1;
			sellLabel[sellCnt].SetActive(false);
			sellLabel[sellCnt].transform.parent = transform;
			if(sellIcon[sellCnt] != null)
			{
				sellIcon[sellCnt].SetActive(false);
			}
			sellCnt++;
		}
		selNum = 0;

		userDataScript.SetButtonEnableAll(true);
		
		// selNum is 0 here, so the execute button ends disabled.
		UpdateExeButton();
		
		SceneManager.sceneController.DisableLoading(872);
		
		inSet = false;
	}
	
	long[] GetSellId()
	{
		// Returns a copy of the filled prefix, or null when nothing is selected.
		if(selNum > 0)
		{
			long[] ret = new long[selNum];
			for(int i = 0; i < selNum; i++)
			{
				ret[i] = setSellId[i];
			}
			return ret;
		}
		
		return null;
	}
	
	public void OnClickedMonster()
	{
		// The pressed button's object name holds the user monster id as text.
		long monster_id = long.Parse(UIButton.current.name );
		// cnt is the slot index if the monster is already selected, else -1. Blocked monsters can
		// be neither added nor removed.
		int cnt = System.Array.IndexOf(setSellId, monster_id);
		if(userDataScript.FavoriteUserKaijuId == monster_id){
			DialogManager.ShowCommonDialogOneButton(
				"選択エラー",
				"お気に入り怪獣は売却できません。",
				null, null,
				true, "はい");
		}else if(userDataScript.DefenceDeck != null && userDataScript.DefenceDeck.Any(x => x != null && x.KaijuId == monster_id)){
			DialogManager.ShowCommonDialogOneButton(
				"選択エラー",
				"防御パーティ編成中の怪獣は\n売却できません。",
				null, null,
				true, "はい");
		}else if(userDataScript.LockUserKaijuId != null && userDataScript.LockUserKaijuId.Any(x => x == monster_id)){
			DialogManager.ShowCommonDialogOneButton(
				"選択エラー",
				"保護されている怪獣のため売却できません。\n売却するには詳細画面より保護を解除してください。",
				null, null,
				true, "はい");
		}
		else{
			// Clicking toggles: an unselected monster is added and a selected one is removed.
			if(cnt < 0)
			{
				AddSellId(monster_id);
			}
			else
			{
				DeleteSellId(cnt);
			}
			
			SoundManager.Instance.PlaySE("10001");
		
			UpdateExeButton();
		}
	}
	
	public void OnClickReset()
	{
		//売却リセット
		for(int i = 0; i < selNum; i++ )
		{
			setSellId[i] = -1;
			sellLabel[i].SetActive(false);
			sellLabel[i].transform.parent = transform;
			if(sellIcon[i] != null)
			{
				sellIcon[i].SetActive(false);
			}
		}
		selNum = 0;
		
		SoundManager.Instance.PlaySE("10001");
		
		userDataScript.SetButtonEnableAll(true);
		
		UpdateExeButton();
	}
	
	/// <summary>
	/// Does nothing once all slots are full; otherwise fills slot selNum.
	/// </summary>
	void AddSellId(long id)
	{
		if(selNum < sellLen )
		{
			setSellId[selNum] = id;
			// Moves the slot's number label onto the monster's list object so the list shows its
			// pick order.
			sellLabel[selNum].transform.parent = userDataScript.GetMonsterObj(id).transform;
			sellLabel[selNum].transform.localPosition = new Vector3(0, 0, 0);
			sellLabel[selNum].SetActive(true);
			
			// selNum is passed before the increment so the icon lands in the slot just filled.
			StartCoroutine(CreateKaijuIcon(selNum, id));
			
			selNum++;
			
			if(selNum >= sellLen)
			{
				userDataScript.SetButtonEnableAll(setSellId, true);
			}
		}
	}
	
	/// <summary>
	/// Puts the monster's icon in slot idx. While userDataScript is creating icons, a loading
	/// placeholder stands in and is swapped for the real icon afterwards.
	/// </summary>
	IEnumerator CreateKaijuIcon(int idx, long id)
	{
		if(sellIcon[idx] != null)
		{
			Destroy(sellIcon[idx]);
			sellIcon[idx] = null;
		}
		
		bool isWait = false;
		if(userDataScript.InIconCreate)
		{
			isWait = true;
			
			sellIcon[idx] = (GameObject)Instantiate(userDataScript.LoadingObj, new Vector3(0, 0, 0), Quaternion.identity);
			sellIcon[idx].SetActive(true);
			sellIcon[idx].transform.parent = sellObj[idx].transform;
			sellIcon[idx].transform.SetLocalPosition( 0f, 0f, 0f );
			sellIcon[idx].transform.SetLocalScale( 1f, 1f, 1f );
		}
		else{
			UserKaiju uk = userDataScript.GetUserMonster(id);
			// An unknown id leaves the slot without an icon.
			if( uk == null )	yield break;
			SceneManager.sceneManager.IconFactory.CreateKaijuIcon( uk, sellObj[idx] , 10, IconFactory.KAIJU_ICON_SIZE.MIDDLE,
			icon =>
			{
				sellIcon[idx] = icon.gameObject;
				icon.SetPos( new Vector2(0,0) );
				icon.SetScale( new Vector2(1,1) );
			});
		}
		
		while(userDataScript.InIconCreate)
		{
			yield return null;
		}
		
		if(isWait)
		{
			UserKaiju uk = userDataScript.GetUserMonster(id);
			if( uk == null )	yield break;
			SceneManager.sceneManager.IconFactory.CreateKaijuIcon( uk, sellObj[idx] , 10, IconFactory.KAIJU_ICON_SIZE.MIDDLE,
			icon =>
			{
				// The new icon is hidden and positioned before the placeholder is destroyed, then
				// shown.
				icon.SetActive( false );
				icon.SetPos( new Vector2(0,0) );
				icon.SetScale( new Vector2(1,1) );
				
				Destroy(sellIcon[idx]);
				
				icon.SetActiveAfterSetPos(true);
				sellIcon[idx] = icon.gameObject;
			});
		}
	}
	
	/// <summary>
	/// Removes slot idx and shifts later slots down one place so filled slots stay packed. For
	/// example, ids [A,B,C] with idx 0 become [B,C,-1] and selNum becomes 2.
	/// </summary>
	void DeleteSellId(int idx)
	{
		if(idx >= 0 && idx < selNum )
		{
			GameObject prevObj = sellIcon[idx];
			Transform prevTr = null;
			
			while(idx < selNum-1)
			{
				// Stops shifting at the first empty slot.
				if(setSellId[idx+1] < 0)
				{
					break;
				}
				setSellId[idx] = setSellId[idx+1];
				// prevTr keeps the slot parent the moved icon came from; the next step needs it
				// because that icon has already been reparented.
				Transform tr = (prevTr != null) ? prevTr : sellIcon[idx].transform.parent;
				prevTr = sellIcon[idx+1].transform.parent;
				sellIcon[idx] = sellIcon[idx+1];
				sellIcon[idx].transform.parent = tr;
				sellIcon[idx].transform.localPosition = new Vector3(0, 0, 0); 
				sellIcon[idx].transform.localScale = new Vector3(1, 1, 1);
				// Each label takes over the next label's monster, so numbers shift with the picks.
				sellLabel[idx].transform.parent = sellLabel[idx+1].transform.parent;
				sellLabel[idx].transform.localPosition = new Vector3(0, 0, 0);
				idx = idx + 1;
			}
			setSellId[idx] = -1;
			
			// prevObj is the removed monster's icon; the last slot is then emptied.
			Destroy(prevObj);
			sellIcon[idx] = null;
			sellLabel[idx].SetActive(false);
			sellLabel[idx].transform.parent = transform;
			selNum--;
			
			// After the decrement this holds only if the selection was full. With sellLen 10,
			// removing from 10 gives 9, which is at least 9, so buttons are re-enabled.
			if(selNum >= sellLen-1)
			{
				userDataScript.SetButtonEnableAll(true);
			}
		}
	}
	
	void UpdateExeButton()
	{
		long[] id = GetSellId();
		int sellNum = 0;
		if(id != null)
		{
			sellNum = GetSellMoney();
			
			exeButton.isEnabled = true;
		}
		else
		{
			exeButton.isEnabled = false;
		}
		
		// Passes owned count, box limit, total price, selected count and slot count.
		statusDraw.SetStatus(userDataScript.UserMonsterLen, userDataScript.BoxLimit, sellNum, selNum, sellLen);
	}
	
	/// <summary>
	/// Sums SellPrice from the level row whose attribute and level match each selected monster. For
	/// example, picks at (attribute 1, level 5) and (2, 3) add the prices of those two rows.
	/// </summary>
	int GetSellMoney()
	{
		UserKaiju[] uk_master = userDataScript.UserMonsterDB;
		KaijuMaster[] km_master = userDataScript.MonsterDB;
		KaijuLevelMaster[] klm_master = userDataScript.MonsterLevelDB;
		long[] matId = GetSellId();
		// Returns 0 when any table is empty.
		if(uk_master.Length <= 0 || km_master.Length <= 0 || klm_master.Length <= 0 || matId.Length <= 0)
		{
			return 0;
		}
		// ToDictionary throws if the user list repeats a KaijuId.
		var userKaiju_dic = uk_master
			.Where(x => matId.Contains(x.KaijuId))
				.ToDictionary(x =>  x.KaijuId);
		
		List<long> kaijuMasterId = new List<long>();
		foreach (var pair in userKaiju_dic){
			kaijuMasterId.Add(pair.Value.KaijuMasterId);
		}
		
		int ret = 0;
		
		List<KaijuMaster> km_a = new List<KaijuMaster>();
		// Keeps the first entry per KaijuMasterId so the ToDictionary below does not throw on
		// duplicates.
		foreach(var km in km_master)
		{
			KaijuMaster data = km;
			if(!km_a.Any(x => x.KaijuMasterId == data.KaijuMasterId))
			{
				km_a.Add(data);
			}
		}
		kaijuMasterId = kaijuMasterId.Distinct().ToList();
		var kaijuMaster_dic = km_a
			.Where(x => kaijuMasterId.Contains(x.KaijuMasterId))
				.ToDictionary(x => x.KaijuMasterId);
		
		foreach(long uk_id in matId)
		{
			long km_id = userKaiju_dic[uk_id].KaijuMasterId;
			string[] keys = new string[] {
				kaijuMaster_dic[km_id].AttributeId.ToString()
				,userKaiju_dic[uk_id].Level.ToString()
			};
			// First throws when no level row matches.
			KaijuLevelMaster klm = klm_master
				.Where(x => x.AttributeId == kaijuMaster_dic[km_id].AttributeId && x.Level == userKaiju_dic[uk_id].Level)
					.First();
			ret += klm.SellPrice;
		}
		return ret;
	}
	
	public void OpenSellDialog()
	{
		//ダイアログの設定・表示
		sellDlgBtn.onClick.Clear ();
		// Clearing first keeps repeated openings from stacking handlers.
		sellDlgBtn.onClick.Add(new EventDelegate(this, "OnClickedExe"));
		DialogManager.ShowDialogAtName("Sell");
	}

	/// <summary>
	/// 売却実行
	/// </summary>
	public void OnClickedExe()
	{
		long[] sellId = GetSellId();
		// A power-core warning takes priority, then the sort dialog's confirm setting, then an
		// immediate sale.
		if(userDataScript.CheckSetPowerCore(sellId)){
			DialogManager.ShowCommonDialog(
				"売却",
				"能力コアがセットされた怪獣が含まれています。\n売却しますか？\n\n※セットされている能力コアは無くなりますのでご注意ください。",
				()=>{
					Sell(sellId);
				}, null,
				null, true,
				"はい", "いいえ");
		}else if(GetIsConf())
		{
			DialogManager.ShowCommonDialog(
				"最終確認",
				"本当に売却してもよろしいですか？",
				()=>{
					Sell(sellId);
				}, null,
				null, true,
				"はい", "いいえ");
		}else{
			Sell(sellId);
		}
	}
	private void Sell(long[] sellId)
	{
		// Deleting from the last index down means no slot shifts; indexes at or past selNum are
		// ignored.
		for(int i = sellLen-1; i >= 0; i--)
		{
			DeleteSellId(i);
		}
		
		// sellId was taken before the slots were cleared, so it still holds the selection.
		userDataScript.Sell(sellId,
		                    () => {
			StartCoroutine(CheckWaitCreateData());
		});
		
		UpdateExeButton();
		
		DialogManager.CloseAllDialog(true, false);
		// The next Update reloads the list through Reset.
		isUpdate = false;
	}

	/// <summary>
	/// ソートダイアログソートボタンイベント
	/// </summary>
	public void OnClickSort()
	{
		var grid = parentObj.GetComponent<UIGrid>();
		
		// Passes true as the last argument, where SetMonsterData passes false.
		userDataScript.SetParent(parentObj.transform, new EventDelegate(this, "OnClickedMonster"), scrollScript,
		                         sortDialog.GetRankIdx(), sortDialog.GetSortIdx(), sortDialog.IsMax, null, true);
		
		grid.Reposition();
		
		sortDialog.UpdateIdx();
		DialogManager.CloseAllDialog(true, false);
	}

	/// <summary>
	/// 確認の有無 (ソートダイアログ上でのインスペクタから設定)
	/// </summary>
	public bool GetIsConf()
	{
		return sortDialog.IsConf;
	}
}
