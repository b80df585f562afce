/*
 * Drives a Unity screen for managing power cores on a player's kaiju: picking the kaiju, setting,
 * removing and training cores, and selling several cores at once. Start loads the core master
 * tables through Cache and userDataScript. Reset and UpdateSelectKaiju then refresh the kaiju
 * list, the status panel and the current core view. They also open a kaiju-select prompt when no
 * kaiju is current. Bulk sale keeps parallel slot arrays (setSellId, sellIcon, sellLabel) filled
 * from index 0 up to selNum-1. Every add, remove or reset of that selection ends in
 * UpdateExeButton, which recomputes the total price.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;

public class Scene1_6 : Scene {
	#region " Field and Properties "
	// ゲームオブジェクト
	public UserData_p1 userDataScript;
	public PowerCoreSceneController coreScnCtrl;
	public PowerCoreController	powerCoreCtrl;
	public StatusDraw status;
	public GameObject SSParentObj;

    public TutorialDialog tutoCore;

	public GameObject[] sellObj;
	public GameObject sellLabelPf;
	public UIButton exeButton;
	public UILabel priceLabel;
	public UIButton sellDlgBtn;
    public KaijuSelect kaijuSelect;
    public UIScrollView scrollScript;
	public GameObject parentObj;
	public SortDialog sortDialog;
	public StatusDraw statusDraw;
	public GameObject iconParent;
	
	// masterList
	private PowerCoreBonusPatternMaster[] coreBonusPatMasterList;
	private PowerCoreMaster[] coreMasterList;
	private PowerCoreCostMaster[] coreCostMasterList;

	/// <summary>
	/// Each of these stays null until LoadMasterData has finished; GetSellMoney returns 0 while
	/// coreCostMasterList is still null.
	/// </summary>
	public PowerCoreBonusPatternMaster[] CoreBonusPatMasterList { get {return coreBonusPatMasterList;} }
	public PowerCoreMaster[] CoreMasterList { get {return coreMasterList;} }
	public PowerCoreCostMaster[] CoreCostMasterList { get {return coreCostMasterList;} }

    /// <summary>
    /// Set by Reset when the TutorialCore pref is 0. Update clears it after showing the tutorial
    /// dialog, and OpenKaijuSetDialog waits until it is false.
    /// </summary>
    bool isTutorial;

	// 売却
	private int sellLen;
	/// <summary>
	/// Number of filled sell slots; slots 0..selNum-1 hold ids, the rest hold -1.
	/// </summary>
	private int selNum;
	private long[] setSellId;
	private GameObject[] sellIcon;
	private GameObject[] sellLabel;
	 
	/// <summary>
	/// Kaiju icon shown under iconParent in the detail dialog, or a loading placeholder while icons
	/// are still being built.
	/// </summary>
	private GameObject iconObj;
	
	#endregion

	#region まとめて売却
	public override void Awake() {
		// One sell slot per entry in sellObj; the three arrays below are indexed by slot.
		sellLen = sellObj.GetLength(0);
		setSellId = new long[sellLen];
		sellIcon = new GameObject[sellLen];
		sellLabel = new GameObject[sellLen];
	
		for(int i=0; i<sellLen; i++) {
			setSellId[i] = -1;
			sellLabel[i] = (GameObject)Instantiate(sellLabelPf, new Vector3(0, 0, 0), Quaternion.identity);
			sellLabel[i].transform.parent = transform;
			sellLabel[i].transform.localPosition = new Vector3(0, 0, 0);
			sellLabel[i].transform.localScale = new Vector3(1, 1, 1);
	
			UILabel label = sellLabel[i].GetComponentInChildren<UILabel>();
			// Labels are numbered from 1, so slot 0 shows "1"; the number stays with the slot, not
			// with a particular core.
			label.text = (i+1).ToString();
	
			sellLabel[i].SetActive(false);
		}
	}
	#endregion

	#region スタート
	public override void Start() {
		Cache.ResetLoading();
		StartCoroutine(LoadMasterData());
	}

	private IEnumerator LoadMasterData(Action onFinish = null) {
		// The same id 9581 is passed to DisableLoading below to end this loading display.
		SceneManager.sceneController.EnableLoading(9581, 0, true);

		while( !Cache.IsPrepared(new string[] {
			"power_core_cost_master",
			"power_core_bonus_pattern_master"
		})) {
			// On a cache error the dialog sends the player to scene "6", but this loop keeps
			// yielding until both tables are prepared.
			if( Cache.HasError ) {
				Cache.ResetError();
				SceneManager.sceneController.AllDisableLoading();
				DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。", delegate() {
					SceneManager.sceneController.DisableLoading(true);
					SceneManager.sceneController.SetNextScene("6");
				}, null, true, "はい"); 
			}
			yield return null;
		}

		// The core master comes from userDataScript rather than Cache, so this also waits for that
		// list to be filled.
		while(userDataScript.PowerCoreMasterList == null) {
			yield return null;
		}

		this.coreMasterList = userDataScript.PowerCoreMasterList;
		this.coreCostMasterList = Cache.GetMaster<PowerCoreCostMaster>("power_core_cost_master");
		this.coreBonusPatMasterList = Cache.GetMaster<PowerCoreBonusPatternMaster>("power_core_bonus_pattern_master");

		SceneManager.sceneController.DisableLoading(9581);

        // Start passes no callback, so this branch only runs for other callers.
        if (onFinish != null) {
            onFinish();
		}
	}

    public override void Update()
    {
        if (isTutorial)
        {
            // Runs once per Reset at most, because the flag is cleared right after the dialog is
            // shown.
            DialogManager.ShowDialogAtIndex(12);
            isTutorial = false;
        }
    }

    /// <summary>
    /// Refreshes the whole screen: tutorial flag, kaiju list, box counts, the current kaiju display
    /// or the kaiju-select prompt, the current core view and the sell selection.
    /// </summary>
    public override void Reset() {
		if( PlayerPrefs.GetInt("TutorialCore", 0) == 0) {
			this.isTutorial = true;
		}

		StartCoroutine(SetMonsterData());

        SetKaijuNum();

		
		UserKaiju uk = userDataScript.CurrentUK;
		KaijuMaster km = userDataScript.CurrentKM;
		CharacterMaster cm = userDataScript.CurrentCM;
		// With no current kaiju the status panel shows rank 0 and element 1 with an empty name,
		// and the player is prompted to choose a kaiju.
		if(uk == null || km == null || cm == null) {
			status.SetStatus(0, new string[]{string.Empty}, 1, false); // エレメントなし
			userDataScript.DisableKaijuSS();

            StartCoroutine(OpenKaijuSetDialog());
		} else {
			SetKaijuData();
		}

		coreScnCtrl.ResetCurrentCore();
		ResetSell();

		userDataScript.UpdateNewNumCore();
	}
	#endregion

    #region SetKaijuNum
    private void SetKaijuNum() {
        kaijuSelect.HaveNum = userDataScript.UserMonsterLen;
        kaijuSelect.BoxLimit = userDataScript.BoxLimit;
    }
    #endregion

    #region pause/release 
    public override void Release() {
		coreScnCtrl.CloseSell();
		userDataScript.UpdateNewNumCore();
	}
	#endregion

    #region SetData 
    /// <summary>
    /// Callers check that CurrentUK, CurrentKM and CurrentCM are non-null before calling this; any
    /// AwakeCount above 0 counts as awakened.
    /// </summary>
    private void SetKaijuData() {
        UserKaiju uk = userDataScript.CurrentUK;
        KaijuMaster km = userDataScript.CurrentKM;
        CharacterMaster cm = userDataScript.CurrentCM;

        status.SetStatus(uk.Rank, new string[] { cm.CharacterName }, km.ElementId, uk.AwakeCount > 0);
        userDataScript.SetKaijuSS(SSParentObj.transform, km, uk.AwakeCount >= 1);
    }
    #endregion

    #region 怪獣選択から 
    /// <summary>
    /// Same refresh as the kaiju part of Reset, then closes the kaiju select panel once loading has
    /// ended.
    /// </summary>
    public void UpdateSelectKaiju() {
		UserKaiju uk = userDataScript.CurrentUK;
		KaijuMaster km = userDataScript.CurrentKM;
		CharacterMaster cm = userDataScript.CurrentCM;

		if(uk == null || km == null || cm == null) {
			status.SetStatus(0, new string[]{string.Empty}, 1, false); // エレメントなし
			userDataScript.DisableKaijuSS();

			StartCoroutine(OpenKaijuSetDialog());
		} else {
			SetKaijuData();
        }

		coreScnCtrl.ResetCurrentCore();
		ResetSell();

		StartCoroutine(CloseKaijuSelect());
	}
    /// <summary>
    /// Yields one frame first, then waits for any loading display to end before closing.
    /// </summary>
    private IEnumerator CloseKaijuSelect() {
        yield return null;

        while (SceneManager.sceneController.IsLoading())
        {
            yield return null;
        }

        kaijuSelect.Close();
    }
    private IEnumerator OpenKaijuSetDialog() {
        yield return null;

        // The prompt waits for the tutorial dialog to be shown, for loading to end and for every
        // open dialog to close, so it appears after them.
        while (isTutorial || SceneManager.sceneController.IsLoading() || DialogManager.CheckAnyDialogShowing())
        {
            yield return null;
        }

        DialogManager.ShowCommonDialogOneButton("怪獣選択", "能力コアをセットする怪獣を\n選択してください", delegate () {
            kaijuSelect.Open();
        }, null, true, "OK");
    }

    #endregion

    #region[Function] SetMonsterData
    private IEnumerator SetMonsterData() {
		SceneManager.sceneController.EnableLoading(489, 2, true);
		// The list is rebuilt only when user data is not updating, has at least one monster, and
		// is not creating icons.
		while(this.userDataScript.InUpdate || this.userDataScript.UserMonsterDB == null || this.userDataScript.UserMonsterLen <= 0
			|| this.userDataScript.InIconCreate || this.userDataScript.MonsterObj == null) {
			yield return null;
		}
	
		var grid = parentObj.GetComponent<UIGrid>();
		var childObj = grid.GetChildList();
		// Existing entries are detached from the grid before SetParent fills it again.
		foreach(var child in childObj) {
			grid.RemoveChild(child);
		}
		grid.repositionNow = true;
		grid.Reposition();
	
		// The sort dialog's rank filter, sort key and direction decide the order, and each entry
		// calls OnClickedUserKaiju when tapped.
		userDataScript.SetParent(parentObj.transform, new EventDelegate(this, "OnClickedUserKaiju"), scrollScript, sortDialog.GetRankIdx(), sortDialog.GetSortIdx(), sortDialog.IsMax, null, false);
		userDataScript.SetButtonEnableAll(true);
	
		// Gives the rebuilt list one frame before the loading display started above, with id 489,
		// is turned off.
		yield return null;
	
		SceneManager.sceneController.DisableLoading(489);
	}
	#endregion


	#region ResetSell
	// 売却リセット
	public void ResetSell() {
		// Clears every slot, not only the first selNum, and returns the labels to this object.
		for(int i=0; i<sellLen; i++) {
			setSellId[i] = -1;
			sellLabel[i].SetActive(false);
			sellLabel[i].transform.parent = transform;
			if (sellIcon[i] != null) {
				sellIcon[i].SetActive(false);
			}
		}
		selNum = 0;
		UpdateExeButton();
	}
	#endregion

    #region 説明を見ない 
    // 説明を見ない
    public void CloseTutorialCore() {
        // A checked box stores 1, so the next Reset will not set isTutorial; unchecking stores 0
        // and shows it again.
        if (tutoCore.IsChecked)
        {
            PlayerPrefs.SetInt("TutorialCore", 1);
        } else
        {
            PlayerPrefs.SetInt("TutorialCore", 0);
        }
    }
    #endregion

    #region[Function] 特訓選択
    public void TrainingOnClick() {
		// TapCoreName holds the core id at [0] and, for set and remove, the position at [1];
		// int.Parse throws on non-numeric text.
		string[] str = powerCoreCtrl.TapCoreName;

		DialogManager.CloseAllDialog(true, false);

		if( str != null ) {
			Debug.Log("training core : [coreId] " + str[0]);

			// Only the core list is refreshed after training; the kaiju list is rebuilt only after
			// set or remove.
			userDataScript.TrainingCore(int.Parse(str[0]), info => {
				coreScnCtrl.UpdatePowerCoreList(true);
			});
		}
	}
	#endregion

	#region[Function] 装備選択時のダイアログ
	public void OpenSetAlert() {
		DialogManager.ShowCommonDialogOneButton("注意", "既にコアがセットされています。\n新しくセットする場合は\n現在のコアを外してから\nセットしてください。", null, null, true, "OK");
	}

	public void SetOnClicked() {
		string[] str = powerCoreCtrl.TapCoreName;

		DialogManager.CloseAllDialog(true, false);

		if( str != null ) {
			Debug.Log("set core : [coreId] " + str[0] + " : [position] " + str[1]);
			userDataScript.SetCore(userDataScript.CurrentUK.KaijuId, int.Parse(str[0]), int.Parse(str[1]), info => {
				coreScnCtrl.UpdatePowerCoreList(false);
				StartCoroutine(SetMonsterData());
			});
		}
	}

	public void RemoveOnClicked() {
		string[] names = powerCoreCtrl.TapCoreName;

		DialogManager.CloseAllDialog(true, false);

		if( names != null && names.Length >= 2 ) {
			// The removal request is sent only when the player confirms with "はい".
			DialogManager.ShowCommonDialog("注意", "能力コアを外すのにはゴールドを消費します。\n外しますか？", delegate() {
				Debug.Log("remove core : [coreId] " + names[0] + " : [position] " + names[1]);

				userDataScript.RemoveCore(userDataScript.CurrentUK.KaijuId, int.Parse(names[0]), int.Parse(names[1]), info => {
					coreScnCtrl.UpdatePowerCoreList(false);
					StartCoroutine(SetMonsterData());
				});
			}, null, null, true, "はい", "いいえ");
		}
	}
	#endregion

	#region[Function] まとめて売却
	// idの連番を返す
	private long[] GetSellId() {
		// Copies only the filled prefix of setSellId; an empty selection returns null, which
		// UpdateExeButton treats as "nothing to sell".
		if(selNum > 0) {
			long[] tmp = new long[selNum];
			for(int j=0; j<selNum; j++) {
				tmp[j] = setSellId[j];
			}
			return tmp;
		}
		return null;
	}

	// 売却ボタン
	public void OnClickedMonster() {
		// The button name starts with the core id before the first '-', e.g. "123-x" gives 123.
		string[] mStr = UIButton.current.name.Split('-');
		long mId = Int64.Parse(mStr[0]);
	
		// Tapping a core that is already selected removes it; otherwise it is added to the next
		// free slot.
		int idx = Array.IndexOf(setSellId, mId);
		if (idx < 0)
		{
			AddSellId(mId);
		} else
		{
			DeleteSellId(idx);
		}
		SoundManager.Instance.PlaySE("10001", null);
		UpdateExeButton();
	}
	
	// 売却リセット
	public void OnClickReset() {
		// Clears only the filled slots, since the slots from selNum upward are already empty.
		for(int i=0; i<selNum; i++) {
			setSellId[i] = -1;
			sellLabel[i].SetActive(false);
			sellLabel[i].transform.parent = transform;
			if (sellIcon[i] != null) {
				sellIcon[i].SetActive(false);
			}
		}
		selNum = 0;
		SoundManager.Instance.PlaySE("10001", null);
		UpdateExeButton();
	}

	// sellObjにアイコン追加
	private void AddSellId(long id) {
		// When all slots are full the tap is ignored.
		if(selNum < sellLen) {
			setSellId[selNum] = id;
			// The slot's number label is moved onto the core's own list object, so the number
			// appears over the tapped core.
			sellLabel[selNum].transform.parent = coreScnCtrl.GetCoreObj(id).transform;
			sellLabel[selNum].transform.localPosition = new Vector3(0, 0, 0);
			sellLabel[selNum].SetActive(true);

			// Any icon left in this slot from an earlier selection is destroyed before a new one
			// is created.
			if(sellIcon[selNum] != null) {
				Destroy(sellIcon[selNum]);
			}

			// アイコン作成
			var pcList = coreScnCtrl.PowerCoreList;
			var upc = pcList.UserPowerCoreData.Where(x => x.PowerCoreId == id);
			// If the core or its level parameters are not found, the method returns before
			// selNum++, so the slot is not counted.
			if( !upc.Any() ) {
				return;
			}
			var pcm = pcList.PowerCoreParam.Where(x => x.PowerCoreMasterId == upc.First().PowerCoreMasterId && x.Level == upc.First().Level);
			if( !pcm.Any() ) {
				return;
			}
			SceneManager.sceneManager.IconFactory.CreatePowerCoreIcon(pcm.First(), sellObj[selNum], 10, IconFactory.POWER_CORE_ICON_TYPE.NORMAL, icon => {
				icon.SetPos(0.0f, 0.0f);
				icon.SetScale(1.5f, 1.5f);
				sellIcon[selNum] = icon.gameObject;
				icon.SetActiveAfterSetPos(true);
			}, null);

			selNum++;
		}
	}
	
	// アイコンを詰める処理
	private void DeleteSellId(int idx) {
		// Shifts later slots down by one so that the filled slots stay contiguous. Example: slots
		// [a,b,c] with idx 0 become [b,c,-1]. Icon b moves to slot 0's parent and icon c to slot
		// 1's. Label "1" moves onto b's core and label "2" onto c's. Icon a is destroyed, label
		// "3" is hidden and selNum drops to 2.
		if(idx >= 0 && idx < selNum) {
			GameObject tmpIcon = sellIcon[idx]; // 削除
	
			Transform tmpTfm = null;
			while(idx < selNum-1) {
				// A -1 id marks the end of the filled slots, so the shifting stops there.
				if(setSellId[idx+1] < 0) break;
				setSellId[idx] = setSellId[idx+1];

				Transform prevTfm;
				// Each icon takes the previous slot's parent; tmpTfm remembers that parent,
				// because sellIcon[idx+1] is reassigned on the next pass.
				if(tmpTfm != null) {
					prevTfm = tmpTfm;
				} else {
					prevTfm = sellIcon[idx].transform.parent;
				}
				tmpTfm = sellIcon[idx+1].transform.parent;

				sellIcon[idx] = sellIcon[idx+1];
				sellIcon[idx].transform.parent = prevTfm;
				sellIcon[idx].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				sellIcon[idx].transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);

				sellLabel[idx].transform.parent = sellLabel[idx+1].transform.parent;
				sellLabel[idx].transform.localPosition = new Vector3(0, 0, 0);

				idx++;
			}
			setSellId[idx] = -1;

			Destroy(tmpIcon);
			sellIcon[idx] = null;

			sellLabel[idx].SetActive(false);
			sellLabel[idx].transform.parent = transform;

			selNum--;
		}
	}

	// 売却ボタンの状態更新
	private void UpdateExeButton() {
		// The sell button is enabled only when at least one core is selected; the label shows the
		// total price, or 0.
		long[] id = GetSellId();
		int money = 0;
		if(id != null) {
			money = GetSellMoney();
			exeButton.isEnabled = true;
		} else {
			exeButton.isEnabled = false;
		}
		priceLabel.text = "合計売価:" + money;
	}
	
	// 売却金額取得
	private int GetSellMoney() {
		if( coreCostMasterList == null ) {
			return 0;
		}
	
		long[] sellId = GetSellId();
		if( sellId.Length <= 0 ) {
			return 0;
		}
	
		int sum = 0;
		// For each id the price is found in four steps: the user core, then its master id and
		// level, then the parameter row, then the cost entry with the same level and rank. Any
		// step that finds no match adds 0. Example: prices 100 and 250 give "合計売価:350".
		foreach(long coreId in sellId) {
			// まずPowerCoreMasterIdとレベルを取得
			var pcList = coreScnCtrl.PowerCoreList;
			var upc = pcList.UserPowerCoreData.Where(x => x.PowerCoreId == coreId);
			if( upc.Count() <= 0 ) {
				continue;
			}
			var pcm = pcList.PowerCoreParam.Where(x => x.PowerCoreMasterId == upc.First().PowerCoreMasterId && x.Level == upc.First().Level);
			if( pcm.Count() <= 0 ) {
				continue;
			}
	
			// ランク & レベルから売る値を取得
			var pccmList = coreCostMasterList.Where(x => x.Level == pcm.First().Level && x.Rank == pcm.First().Rank);
			if( pccmList.Count() > 0 ) {
				sum += pccmList.First().SellPrice;
			}
		}
	
		return sum;
	}
	
	// 売却金額表示
	public void OpenSellDialog() {
		// The handler list is cleared before adding, so repeated openings leave exactly one
		// OnClickedSellExe handler.
		sellDlgBtn.onClick.Clear();
		sellDlgBtn.onClick.Add(new EventDelegate(this, "OnClickedSellExe"));
	
		DialogManager.ShowDialogAtName("Sell", true, true);
		return;
	}

	// 売却
	public void OnClickedSellExe() {
		// The ids are copied before the slots are emptied. Deleting from the last index down means
		// no shifting happens, and indices at or above selNum are skipped by DeleteSellId.
		long[] id = GetSellId();
		for(int i=sellLen-1; i>=0; i--) {
			DeleteSellId(i);
		}
	
		userDataScript.SellCore(id, () => {
			coreScnCtrl.UpdatePowerCoreList(false);
		});
		// The selection is empty by now, so the button is disabled and the price is shown as 0
		// while the sale request runs.
		UpdateExeButton();
	
		DialogManager.CloseAllDialog(true, false);
	
		return;
	}
	#endregion

	#region OnClickUserKaiju
	// イベント
	public void OnClickedUserKaiju() {
		StartCoroutine(CreateMonsterData());
	}
	
	// 怪獣データを生成
	private IEnumerator CreateMonsterData() {
		// The tapped list entry's button name is the kaiju id.
		userDataScript.SetCurrentMonster(long.Parse(UIButton.current.name));
	
		UserKaiju uk = userDataScript.CurrentUK;
		KaijuMaster km = userDataScript.CurrentKM;
		KaijuLevelMaster klm = userDataScript.CurrentKLM;
		CharacterMaster cm = userDataScript.CurrentCM;
					
		if (uk != null && km != null && klm != null && cm != null) {
			// GetKaijuStatus supplies HP, attack and defense at [0], [1] and [2]; speed is read
			// straight from the master.
			int[] param = SceneManager.SearchData.GetKaijuStatus(km, klm);
			statusDraw.SetStatus(uk.Rank, 
					new string[] {
						cm.CharacterName, 
						"HP：" + param[0],  
						"攻撃力：" + param[1],
						"防御力：" + param[2],
						"素早さ：" + km.Speed 
					}, km.ElementId, uk.AwakeCount > 0); 
			
			if (this.iconObj != null) {
				Destroy(this.iconObj);
				this.iconObj = null;
			}
			bool isWait = false;
			// While icons are still being generated, a copy of LoadingObj is shown instead and
			// replaced further down.
			if (userDataScript.InIconCreate) {
				isWait = true;
				iconObj = (GameObject)Instantiate(userDataScript.LoadingObj, new Vector3(0,0,0), Quaternion.identity);
				iconObj.SetActive(true);
				
		     	iconObj.transform.parent = iconParent.transform;
				iconObj.transform.SetLocalPosition(0, 0, 0);
		     	iconObj.transform.SetLocalScale(1, 1, 1);
			}
			else {
				SceneManager.sceneManager.IconFactory.CreateKaijuIcon(uk, iconParent, 10, IconFactory.KAIJU_ICON_SIZE.MIDDLE, icon => {
					iconObj = icon.gameObject;
					icon.SetPos(new Vector2(0,0));
					icon.SetScale(new Vector2(1,1));
				}, null);
			}
			
			// One frame plus any loading display pass before the dialog opens.
			yield return null;
			
			while (SceneManager.sceneController.IsLoading()) {
				yield return null;
			}
			
			DialogManager.ShowDialogAtName("CoreMonsterDialog", true, true);
			
			while (userDataScript.InIconCreate) {
				yield return null;
			}
			
			// The placeholder is destroyed inside the icon callback, and the new icon takes its
			// place in iconObj.
			if (isWait) {
				SceneManager.sceneManager.IconFactory.CreateKaijuIcon(uk, iconParent, 10, IconFactory.KAIJU_ICON_SIZE.MIDDLE, icon => {
					icon.SetActive(false);
					icon.SetPos(new Vector2(0,0));
					icon.SetScale(new Vector2(1,1));
					Destroy(this.iconObj);
					icon.SetActiveAfterSetPos(true);
					iconObj = icon.gameObject;
				}, null);
			}
		} else {
			Debug.Log("kaiju data get error");
			yield break;
		}
	}
	#endregion

	#region SortClicked
    // ソートボタンが押された時
    public void OnClickSort() {
        var grid = this.parentObj.GetComponent<UIGrid>();
        // Rebuilds the list with the sort dialog's current settings, then commits those settings
        // with UpdateIdx and closes the dialog.
        userDataScript.SetParent(parentObj.transform, new EventDelegate(this, "OnClickedUserKaiju"), scrollScript, sortDialog.GetRankIdx(), sortDialog.GetSortIdx(), sortDialog.IsMax, null, false);
        grid.Reposition();
        sortDialog.UpdateIdx();
        DialogManager.CloseAllDialog(true, false);
    }
    #endregion 
}
