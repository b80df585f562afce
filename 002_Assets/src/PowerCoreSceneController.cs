/*
 * Manages the power core screen for the current kaiju: it fetches the user's core list from the
 * game API, fills the six equip slots of powerCoreCtrl with icons, and builds a sorted, scrollable
 * list of unequipped cores for one category. UpdatePowerCoreList starts a request and resets the
 * flags, then Update polls SetPowerCore each frame until the list and current kaiju are ready. A
 * single coroutine then redraws the slots, the category counts and any open list. Category and
 * sell windows slide in and out through four TweenPosition groups, and list item buttons are
 * rebound between the equip handler and the sell handler depending on isSell.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;

public class PowerCoreSceneController : MonoBehaviour
{

	public UserData_p1 userDataScript;
	public Scene1_6 sceneScript;

	public PowerCoreController powerCoreCtrl;

	public GameObject powerCoreItem;
	public GameObject corePositionPf;

	public UIScrollView scrollView;
	public UIGrid uiGrid;

	public CoreCategory[] coreCategory;

	public GameObject coreWindowObj;
	public UIButton closeBtn;
	public UIButton shopBtn;

	public UILabel categoryName;

	/// <summary>
	/// Items built by the last OpenCoreList call; GetCoreObj and ChangeOnClickCore search and
	/// rebind this list.
	/// </summary>
	List<GameObject> coreObj;
	UserPowerCoreList powerCoreList;
	/// <summary>
	/// Indexed by tweenGroup minus one: 0 opens a category, 1 closes it, 2 opens selling, 3 closes
	/// selling.
	/// </summary>
	TweenPosition[] coreWindowMove;

	/// <summary>
	/// Core type passed to the last OpenCoreList, or -1 while no category window is open; a refresh
	/// reopens this type.
	/// </summary>
	int openCategoryIdx = -1;

	bool isErrored = false;
	bool isSet = false;
	bool isSell;
	/// <summary>
	/// Set by the GetPowerCoreList success callback; the refresh coroutine waits until this or
	/// isErrored becomes true.
	/// </summary>
	bool isCreateCoreAsset = false;

    public void Awake()
    {

    }

    public void Start()
	{
		TweenPosition[] tween = coreWindowObj.GetComponents<TweenPosition>();
		coreWindowMove = new TweenPosition[tween.Length];
		foreach (TweenPosition t in tween) {
			// Each tween's group number picks its slot, so groups must run 1..N with no gaps or
			// repeats, or the array is overrun or left with nulls.
			coreWindowMove [t.tweenGroup - 1] = t;
		}
	}

	public void Update()
	{
		SetPowerCore();
	}

	/// <summary>
	/// Runs every frame but starts the refresh at most once per isSet reset, and only after a list
	/// has loaded without error, a current kaiju exists and user data is not mid-update.
	/// </summary>
	public void SetPowerCore()
	{
		if( isSet || isErrored || powerCoreList == null ) {
			return;
		}

		UserKaiju uk = userDataScript.CurrentUK;
		if (uk == null || userDataScript.InUpdate)
		{
			return;
		}
		
		// Set before the coroutine starts so the next frame's call cannot launch a second one.
		isSet = true;
		StartCoroutine (UpdateUserPowerCore ());
	}

	IEnumerator UpdateUserPowerCore()
	{
		SceneManager.sceneController.EnableLoading(9182, 2, false);

		yield return null;

		// Waits for the GetPowerCoreList callback. If that request fails, the loading indicator is
		// hidden and no refresh is done.
		while (!isCreateCoreAsset && !isErrored) {
			yield return null;
		}

		if (!isCreateCoreAsset) {
			SceneManager.sceneController.DisableLoading(9182);
			yield break;
		}

		UserKaiju uk = userDataScript.CurrentUK;
		// Slot n on the kaiju maps to index n-1 here and to setCore[n-1]; a null or non-positive
		// id means the slot is empty.
		long?[] uk_core = new long?[]{uk.Core1, uk.Core2, uk.Core3, uk.Core4, uk.Core5, uk.Core6};

		for (int coreCnt = 0; coreCnt < 6; coreCnt++) {
			// Every slot is cleared first, so a slot whose core is missing from the list ends up
			// empty instead of keeping a stale icon.
			powerCoreCtrl.RemoveCore (coreCnt + 1);

			if (uk_core [coreCnt] != null && uk_core [coreCnt].Value > 0) {
				IEnumerable<UserPowerCore> upc = powerCoreList.UserPowerCoreData.Where (x => x.PowerCoreId == uk_core [coreCnt].Value);
				if (upc.Count () <= 0) {
					continue;
				}
				
				// The master row must match both the master id and the user core's level, because
				// the icon is drawn from level-specific parameters.
				IEnumerable<PowerCoreMaster> pcm = powerCoreList.PowerCoreParam.Where (x => x.PowerCoreMasterId == upc.First ().PowerCoreMasterId && x.Level == upc.First ().Level);
				if (pcm.Count () <= 0) {
					continue;
				}

				// name and i are declared inside the loop body so the asynchronous icon callback
				// captures this slot's values; for slot 3 holding core 5021, name is {"5021","3"}
				// and i is 2.
				string[] name = new string[]{uk_core [coreCnt].Value.ToString (), (coreCnt + 1).ToString ()};
				int i = int.Parse (name [1]) - 1;

				// コアの初期化
				if (powerCoreCtrl.setCore [i].name.Split ('-').Length == 2) {
					powerCoreCtrl.RemoveCore (i + 1);
				}
				
				// Leftover children are destroyed so the new icon is the slot's only child.
				GameObject[] child = powerCoreCtrl.setCore[i].GetChildren (true);
				foreach (GameObject g in child) {
					if (g != null) {
						Destroy (g);
					}
				}


				SceneManager.sceneManager.IconFactory.CreatePowerCoreIcon (
					pcm.First (),
					powerCoreCtrl.setCore [i].gameObject,
					10,
					IconFactory.POWER_CORE_ICON_TYPE.CORE_ONRY,
					(PowerCoreIcon2 icon) => {
						icon.SetPos (0, 0);
						icon.SetScale (1.3f, 1.3f);

						BoxCollider b_collider = icon.GetComponent<BoxCollider> ();
						if (b_collider != null) {
							// Collider and button on a slot icon are disabled so the icon itself
							// does not react to clicks.
							b_collider.enabled = false;
						}
						UIButton u_button = icon.GetComponent<UIButton> ();
						if (u_button != null) {
							u_button.enabled = false;
						} 

						// This "coreId-slot" name is what the dash check reads on the next
						// refresh.
						powerCoreCtrl.setCore [i].name = name [0] + "-" + name [1];
						powerCoreCtrl.setCore [i].gameObject.SetActive (true);
						powerCoreCtrl.isUpdate = true;
					},
					null
				);
			}
		}

		// Counts are rebuilt from the freshly fetched list, and an open category is reopened so
		// its contents match.
		SetCoreCategory ();

		if (openCategoryIdx >= 0) {
			OpenCoreList (openCategoryIdx);
		}

		SceneManager.sceneController.DisableLoading(9182);
	}

    /// <summary>
    /// Redraws one slot: name[1] is the 1-based slot number, but the core drawn is whichever id the
    /// current kaiju stores for that slot, and name only forms the slot's new object name. Unlike
    /// the coroutine, it leaves the slot untouched when the core or its master row is not found.
    /// </summary>
    public void SetCore(string[] name)
    {
        int idx = int.Parse(name[1]) - 1;
        UserKaiju uk = userDataScript.CurrentUK;
        if (uk == null)
        {
            return;
        }

        long?[] uk_core = new long?[]{uk.Core1, uk.Core2, uk.Core3, uk.Core4, uk.Core5, uk.Core6};
        if (uk_core[idx] != null && uk_core[idx].Value > 0)
        {
            IEnumerable<UserPowerCore> upc = powerCoreList.UserPowerCoreData.Where(x => x.PowerCoreId == uk_core[idx].Value);
            if (upc.Count() <= 0)
            {
                return;
            }

            IEnumerable<PowerCoreMaster> pcm = powerCoreList.PowerCoreParam.Where(x => x.PowerCoreMasterId == upc.First().PowerCoreMasterId && x.Level == upc.First().Level);
            if (pcm.Count() <= 0)
            {
                return;
            }

            if (powerCoreCtrl.setCore[idx].name.Split('-').Length == 2)
            {
                powerCoreCtrl.RemoveCore(idx+1);
            }

            GameObject[] child = powerCoreCtrl.setCore[idx].GetChildren(true);
            foreach (GameObject g in child)
            {
                if (g != null)
                {
                    Destroy(g);
                }
            }

            SceneManager.sceneManager.IconFactory.CreatePowerCoreIcon(
                pcm.First(),
                powerCoreCtrl.setCore [idx].gameObject,
                10,
                IconFactory.POWER_CORE_ICON_TYPE.CORE_ONRY,
                (PowerCoreIcon2 icon) =>
                {
                    icon.SetPos(0, 0);
                    icon.SetScale(1.3f, 1.3f);

                    BoxCollider b_collider = icon.GetComponent<BoxCollider>();
                    if (b_collider != null)
                    {
                        b_collider.enabled = false;
                    }
                    UIButton u_button = icon.GetComponent<UIButton>();
                    if (u_button != null)
                    {
                        u_button.enabled = false;
                    }


                    powerCoreCtrl.setCore[idx].name = name[0] + "-" + name[1];
                    powerCoreCtrl.setCore[idx].gameObject.SetActive(true);

                    powerCoreCtrl.isUpdate = true;

                },
                null
            );
        }
    }

	/// <summary>
	/// Each category shows how many cores have a GetCoreType equal to its index plus one and IsSet
	/// equal to 0.
	/// </summary>
	void SetCoreCategory()
	{
		int cateLen = coreCategory.Length;
		for (int cateCnt = 0; cateCnt < cateLen; cateCnt++) {
			IEnumerable<UserPowerCore> upc = powerCoreList.UserPowerCoreData.Where (x => GetCoreType(x.PowerCoreMasterId) == cateCnt+1 && x.IsSet == 0);
			coreCategory [cateCnt].Set (upc.Count ());
		}
	}

	/// <summary>
	/// Rebuilds the grid for one core type: unequipped cores are filtered, ordered by GetSortCore,
	/// turned into items, then swapped in for the grid's children. onFinish runs after the grid is
	/// rebuilt, and openCategoryIdx is updated last so the empty check still sees the previous
	/// state.
	/// </summary>
	void OpenCoreList(int openId, Action onFinish = null)
	{
		if (powerCoreList == null) {
			return;
		}

		// コア取得+ソート
		UserPowerCore[] upcList = powerCoreList.UserPowerCoreData.Where (x => GetCoreType(x.PowerCoreMasterId) == openId && x.IsSet <= 0).ToArray();
		List<int> sortList = GetSortCore (upcList);

		coreObj = new List<GameObject> ();

		foreach (int cnt in Enumerable.Range(0, upcList.Length)) {
			// sortList holds indices into upcList, so this walks the cores in sorted order.
			UserPowerCore core = upcList [sortList [cnt]];

			GameObject addObj = (GameObject)Instantiate (powerCoreItem);
			addObj.transform.localPosition = new Vector3 (0, 0, 0);
			// Item name is "coreId-position"; GetCoreObj matches on the part before the dash.
			addObj.name = core.PowerCoreId + "-" + (core.PowerCoreMasterId % 10);
			addObj.GetComponent<UIDragScrollView> ().scrollView = scrollView;

			// 配置追加
			GameObject cpos = (GameObject)Instantiate (corePositionPf);
			cpos.transform.parent = addObj.transform;
			cpos.transform.localPosition = new Vector3 (0, 0, 0);
			cpos.transform.localScale = new Vector3 (1, 1, 1);
			DrawCorePosition drawPos = cpos.GetComponent<DrawCorePosition> ();
			drawPos.Set ( (int)(core.PowerCoreMasterId % 10) );

			// ボタン追加
			if (isSell) {
				addObj.GetComponent<UIButton> ().onClick.Add (new EventDelegate (sceneScript, "OnClickedMonster"));
			} else {
				addObj.GetComponent<UIButton> ().onClick.Add (new EventDelegate (powerCoreCtrl, "OnClicked"));
			}

			// アイコン追加
			IEnumerable<PowerCoreMaster> param = powerCoreList.PowerCoreParam.Where (x => x.PowerCoreMasterId == core.PowerCoreMasterId && x.Level == core.Level);
			if (param.Count () <= 0) {
				// Without a master row the item gets no icon and is not added to coreObj, so it is
				// never parented to the grid.
				continue;
			}
				
			SceneManager.sceneManager.IconFactory.CreatePowerCoreIcon (
				param.First (),
				addObj,
				10,
				IconFactory.POWER_CORE_ICON_TYPE.NORMAL,
				(PowerCoreIcon2 icon) => {
					icon.SetPos (0, 0);
					icon.SetScale (1.4f, 1.4f);

					BoxCollider b_collider = icon.GetComponent<BoxCollider> ();
					if (b_collider != null) {
						b_collider.enabled = false;
					}
					UIButton u_button = icon.GetComponent<UIButton> ();
					if (u_button != null) {
						u_button.enabled = false;
					} 

					// アイコンをリストに追加後に、スクロールバーのサイズを更新する必要があるためここで処理
					icon.onFinishAfterSetParent (() => {
						uiGrid.repositionNow = true;
						uiGrid.Reposition ();
					});

				},
				null
			);

			coreObj.Add (addObj);
		}

		// If a refresh reopens a category that no longer has any cores, the counts are updated and
		// its window is closed.
		if (openCategoryIdx >= 0 && coreObj.Count () <= 0) {
			SetCoreCategory ();
			CloseCategory ();
		}

		// Old items are destroyed before the new ones are parented, so the grid ends up holding
		// only this call's items.
		List<Transform> childList = uiGrid.GetChildList();
		foreach (Transform child in childList) {
			uiGrid.RemoveChild (child);
			GameObject.Destroy (child.gameObject);
		}

		// リポジション
		uiGrid.repositionNow = true;
		uiGrid.Reposition ();

		foreach( GameObject obj in coreObj ) {
			obj.transform.parent = this.uiGrid.transform;
			obj.transform.localScale = new Vector3 (1, 1, 1);
			obj.transform.localPosition = new Vector3 (0, 0, 0);
		}

		// スクロールバーの位置を初期化
		if( this.scrollView != null && this.scrollView.panel != null ) {
			this.scrollView.transform.localPosition = new Vector3 (0, 0, 0);
			this.scrollView.panel.clipOffset = new Vector2 (0, 0);
			this.scrollView.DisableSpring ();
		}

		if (onFinish != null) {
			onFinish ();
		}

		openCategoryIdx = openId;

		SceneManager.sceneController.DisableLoading(true);
	}

	/// <summary>
	/// Insertion sort that returns indices: each core goes before the first placed core for which
	/// IsInsertSort holds, or at the end. Higher rank comes first, then lower position, and equal
	/// cores keep input order. For master ids 1023, 1031, 1021 (rank 2,3,2; position 3,1,1) the
	/// result is [1,2,0].
	/// </summary>
	List<int> GetSortCore(UserPowerCore[] upcList)
	{
		List<int> list = new List<int> ();
		int len = upcList.Length; 
		for (int cnt = 0; cnt < len; cnt++) {
			bool isAdd = false;
			int addLen = list.Count ();
			for (int addCnt = 0; addCnt < addLen; addCnt++) {
				if (IsInsertSort (upcList [list [addCnt]], upcList [cnt])) {
					list.Insert (addCnt, cnt);
					isAdd = true;
					break;
				}
			}

			if (!isAdd) {
				list.Add (cnt);
			}
		}

		return list;
	}

	/// <summary>
	/// True when desc belongs before src: src has a lower rank, or the same rank and a higher
	/// position.
	/// </summary>
	bool IsInsertSort(UserPowerCore src, UserPowerCore desc)
	{
		int srcId = GetCoreRank (src.PowerCoreMasterId);
		int descId = GetCoreRank (desc.PowerCoreMasterId);
		if (srcId < descId) {
			return true;
		} else if (srcId == descId) {
			int srcPos = GetCorePosition (src.PowerCoreMasterId);
			int descPos = GetCorePosition (desc.PowerCoreMasterId);
			if (srcPos > descPos) {
				return true;
			}
		}
			
		return false;
	}

	/// <summary>
	/// Tens digit of the master id; 12345 gives 4.
	/// </summary>
	public int GetCoreRank( long coreMasterId )
	{
		return (int)(coreMasterId / 10) % 10;
	}

	/// <summary>
	/// Ones digit of the master id; 12345 gives 5.
	/// </summary>
	public int GetCorePosition( long coreMasterId )
	{
		return (int)(coreMasterId % 10);
	}

	/// <summary>
	/// Thousands and ten-thousands digits; 12345 gives 12.
	/// </summary>
	public int GetCoreType( long coreMasterId )
	{
		return (int)(coreMasterId / 1000) % 100;
	}

	public void OpenCategory()
	{
		// The button name carries the 1-based category after an underscore; "Btn_3" gives index 2
		// and core type 3, and out-of-range numbers are ignored.
		string[] splitObjName = UIButton.current.name.Split ('_');
		int idx = int.Parse (splitObjName[1]) - 1;
		if (0 > idx || idx >= coreCategory.Length)
		{
			return;
		}

		string[] typeName = new string[]{
			"攻撃力",
			"防御力",
			"体力",
			"素早さ",
			"クリティカル",
			"G波",
			"攻防",
			"スキル",
			"攻撃力超",
			"体力超"
		};
		categoryName.text = typeName [idx] + "コア";

		// The open tween plays only if the list was built, because OpenCoreList returns before
		// onFinish when no list is loaded.
		OpenCoreList (idx+1, () => {
			coreWindowMove [0].gameObject.SetActive (true);
			coreWindowMove [0].ResetToBeginning ();
			coreWindowMove [0].PlayForward ();
			ChangeOnClickCore ();
		});

		// Close is rebound to CloseCategory, replacing any CloseSell binding left by sell mode.
		closeBtn.onClick.Clear ();
		closeBtn.onClick.Add (new EventDelegate (this, "CloseCategory"));
		shopBtn.gameObject.SetActive (true);

		ChangeOnClickCore ();
	}

	public void CloseCategory()
	{
		coreWindowMove [1].ResetToBeginning ();
		coreWindowMove [1].PlayForward ();
		openCategoryIdx = -1;
		isSell = false;
	}

	/// <summary>
	/// Switches to sell mode: current items are rebound to the scene's sell handler, and setting
	/// isSell makes later OpenCoreList calls bind that handler too.
	/// </summary>
	public void OpenSell()
	{
		coreWindowMove [2].gameObject.SetActive (true);
		coreWindowMove [2].ResetToBeginning ();
		coreWindowMove [2].PlayForward ();

		closeBtn.onClick.Clear ();
		closeBtn.onClick.Add (new EventDelegate (this, "CloseSell"));
		shopBtn.gameObject.SetActive (false);
		ChangeOnClickCore (true);
		isSell = true;
	}

	public void CloseSell()
	{
		coreWindowMove [3].ResetToBeginning ();
		coreWindowMove [3].PlayForward ();
		// Handlers are cleared first so repeated closes do not stack deactivation callbacks.
		coreWindowMove [3].onFinished.Clear ();
		coreWindowMove [3].onFinished.Add (new EventDelegate (() => {
			coreWindowMove [3].gameObject.SetActive (false);
		}));

		openCategoryIdx = -1;
		sceneScript.ResetSell ();
		isSell = false;
	}

	/// <summary>
	/// Clears and rebinds every item in coreObj to either powerCoreCtrl.OnClicked or
	/// sceneScript.OnClickedMonster; the parameter shadows the isSell field.
	/// </summary>
	void ChangeOnClickCore(bool isSell = false)
	{
		if (!isSell) {
			// 装備用
			foreach (GameObject obj in coreObj) {
				UIButton u_button = obj.GetComponent<UIButton> ();
				u_button.onClick.Clear ();
				u_button.onClick.Add (new EventDelegate (powerCoreCtrl, "OnClicked"));
			}
		} else {
			// 売却用
			foreach (GameObject obj in coreObj) {
				UIButton u_button = obj.GetComponent<UIButton> ();
				u_button.onClick.Clear ();
				u_button.onClick.Add (new EventDelegate (sceneScript, "OnClickedMonster"));
			}
		}
	}

	/// <summary>
	/// Clearing isSet lets the next Update redraw the slots from the list already loaded.
	/// </summary>
	public void ResetCurrentCore()
	{
		isSet = false;
	}

	/// <summary>
	/// Clearing powerCoreList and the flags makes SetPowerCore wait, and a coroutine that is
	/// already waiting keeps waiting for this request's callback. On failure, isErrored blocks
	/// further refreshes until the next call.
	/// </summary>
	public void UpdatePowerCoreList(bool isLoading = false)
	{
		if (isLoading) {
			SceneManager.sceneController.EnableLoading(6291, 2, false);
		}

		isSet = false;
		isErrored = false;
		isCreateCoreAsset = false;
		powerCoreList = null;
		SceneManager.ComManager.GameApi.GetPowerCoreList(
			(UserPowerCoreList list) => {
				powerCoreList = list;
				isCreateCoreAsset = true;
				if (isLoading) {
					SceneManager.sceneController.DisableLoading(6291);
				}
			},
			(ErrorResult error) => {
				isErrored = true;
				if (isLoading) {
					SceneManager.sceneController.DisableLoading(6291);
				}
				return;
			}
		);
	}

	public GameObject GetCoreObj(long coreId)
	{
		// Compares only the text before the first dash, so an item named "5021-3" matches id 5021.
		IEnumerable<GameObject> cObj = coreObj.Where (x => String.Compare (x.name.Split ('-')[0], coreId.ToString ()) == 0);
		if (cObj.Count () > 0) {
			return cObj.First ();
		}

		return null;
	}

	public UserPowerCoreList PowerCoreList {
		get { return powerCoreList; }
	}
}
