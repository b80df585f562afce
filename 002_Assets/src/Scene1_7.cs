/*
 * Drives a monster awakening screen. It waits for the cached item and awake-pattern masters and
 * the user's awake items, lists owned monsters in a sortable grid, and shows the selected
 * monster's status, required materials and the skills awakening would add. Update calls
 * SetAwakeItem every frame. That method first finds the awake pattern for the current monster and
 * hands it to awakeItem, then fills the skill preview and execute button once awakeItem is ready.
 * The flags isSet and isSetCanAwake hold that two-step state; selecting a monster or finishing an
 * awakening clears them so later frames rebuild it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;

public class Scene1_7 : Scene {

	public UserData_p1 userDataScript;
	public StatusDraw statusDraw;
	public AwakeItem awakeItem;
	public UIButton ExeBtn;
	public GameObject SSParentObj;
	public GameObject awakeAnim;
	public TutorialDialog tutoAwake;
	public GameObject[] skillBtn;
	public SkillData skillData;
	public UILabel skillTitle;
	public UILabel skillBody;
	public UILabel skillTurn;
	public UILabel skillDuration;
	public UILabel nextSkillText;
	public KaijuSelect kaijuSelect;


	public UIScrollView scrollScript;
	public GameObject parentObj;
	public SortDialog sortDialog;
	public StatusDraw status;
	public GameObject iconParent;

	private ItemMaster[] itemMasterList;
	private AwakePatternMaster[] awakePatternMaster;
	private UserItemList[] awakeItemList;
	private AwakePatternMaster currentPattern;
	private GameObject iconObj;

	/// <summary>
	/// True once the current monster's awake pattern has been passed to awakeItem; false makes
	/// SetAwakeItem search for the pattern again.
	/// </summary>
	private bool isSet;
	/// <summary>
	/// True once the skill preview and button state were computed for the current pattern, so that
	/// work runs once per pattern rather than every frame.
	/// </summary>
	private bool isSetCanAwake;
	/// <summary>
	/// Set from PlayerPrefs in SetAwakeData; Update consumes it once, and OpenKaijuSetDialog waits
	/// until it is cleared.
	/// </summary>
	private bool isTutorial;

	public override void Awake()
	{
	}

	public override void Start() {
		StartCoroutine(LoadMasterData());
	}

	/// <summary>
	/// Polls every frame until both masters are cached. On a cache error it resets the error, shows
	/// a dialog whose OK returns to scene "6", and keeps polling.
	/// </summary>
	private IEnumerator LoadMasterData(Action onFinish = null) {
		while (!Cache.IsPrepared("item_master", "awake_pattern_master")) {
			if (Cache.HasError) {
				Cache.ResetError();
				SceneManager.sceneController.AllDisableLoading();
				DialogManager.ShowCommonDialogOneButton(
					title: "エラー",
					body: "通信エラーが発生しました。\nトップページに戻ります。",
					onOk: delegate {
						SceneManager.sceneController.AllDisableLoading();
						SceneManager.sceneController.SetNextScene("6");
					},
					buttonText: "はい"
				);
			}
			yield return null;
		}

		// The awake item list is filled asynchronously by userDataScript, so the fields below are
		// only assigned once it exists; SetAwakeItem returns early until then.
		while (userDataScript.UserAwakeItemList == null)
		{
			yield return null;
		}

		awakeItemList = userDataScript.UserAwakeItemList;
		itemMasterList = Cache.GetMaster<ItemMaster>("item_master");
		awakePatternMaster = Cache.GetMaster<AwakePatternMaster>("awake_pattern_master");

		SceneManager.sceneController.DisableLoading(8372);

		if (onFinish != null) {
			onFinish();
		}
	}

	public override void Update() {
		if (isTutorial) {
			DialogManager.ShowDialogAtIndex(11);
			isTutorial = false;
		}
		// Runs every frame; the flags inside SetAwakeItem keep the work to one pass per selection.
		SetAwakeItem();
	}

	private void SetAwakeItem()
	{
		// Second phase: the pattern was set, user data is not mid-update and masters are loaded.
		// It still returns until awakeItem reports IsSet.
		if (isSet && !userDataScript.InUpdate && itemMasterList != null) {
			if (!isSetCanAwake) {
				if (!awakeItem.IsSet) {
					return;
				}
				UserKaiju currenyUk = userDataScript.CurrentUK;
				KaijuMaster km = userDataScript.CurrentKM;
				nextSkillText.text = "";
				if (userDataScript.SkillListMasterList != null) {
					var sl = userDataScript.SkillListMasterList.Where(x => x.SkillListMasterId == km.SkillListId);
					UserKaijuSkillLevel[] ukl = userDataScript.UserKaijuList.UserKaijuSkillLevelList.Where(x => x.UserKaijuId == currenyUk.KaijuId).ToArray();

					int skillNum = 0;
					int attrIdx = 0;
					// Number of new skills to preview: 0 at the awakening cap, 2 for rank 5 or
					// above, otherwise 1. For example, AwakeCount 0, AwakeMax 2 and Rank 5 give 2.
					if (currenyUk.AwakeCount >= km.AwakeMax){
						skillNum = 0;
					} else if (currenyUk.Rank >= 5) {
						skillNum = 2;
					} else {
						skillNum = 1;
					}

					// Starting skill slot: 3 when AwakeRank is 5 or above, 2 after any awakening,
					// otherwise 1.
					if (currenyUk.AwakeRank >= 5) {
						attrIdx = 3;
					} else {
						if (currenyUk.AwakeCount > 0) {
							attrIdx = 2;
						} else {
							attrIdx = 1;
						}
					}

					if (sl.Any() && ukl.Any()) {
						skillData.Set(sl.First(), userDataScript.DownloadListMasterList, attrIdx, skillNum, ukl.First());
					}
					if (currenyUk.AwakeCount < km.AwakeMax) {
						nextSkillText.text = "覚醒条件を満たすと、";
						bool isAnyItem = false;
						// Appends each non-empty skill name from slot attrIdx onward. With attrIdx
						// 1 and skillNum 2, slots 1 and 2 are read. If no name is found, the whole
						// text, prefix included, is cleared.
						for (int i = 0; i < skillNum; i++) {
							string name = skillData.GetSkillName(sl.First(), attrIdx + i);
							if (!string.IsNullOrEmpty(name)) {
								nextSkillText.text += "「" + name + "」";
								isAnyItem = true;
							}
						}
						if (isAnyItem) {
							nextSkillText.text += "を新たに獲得！";
						} else {
							nextSkillText.text = "";
						}
					}
				}

				// Execution is allowed only when awakeItem says the materials suffice and the
				// monster is still below AwakeMax.
				if (awakeItem.CanAwake && currenyUk.AwakeCount < km.AwakeMax) {
					ExeBtn.isEnabled = true;
				} else {
					ExeBtn.isEnabled = false;
				}

				isSetCanAwake = true;
			}
		} else {
			if (awakePatternMaster == null || awakeItemList == null || userDataScript.CurrentUK == null) {
				return;
			}

			// Patterns are keyed by base monster master id, so filtering first leaves at most one
			// key, and the first value becomes currentPattern. Setting isSet and clearing
			// isSetCanAwake hands off to the second phase on later frames.
			var dic = awakePatternMaster
				.Where(x => x.BaseKaijuId == userDataScript.CurrentUK.KaijuMasterId)
				.ToDictionary(x => x.BaseKaijuId);
			if (dic != null && dic.Count > 0) {
				this.currentPattern = dic.Values.ToArray()[0];
				awakeItem.SetItem(currentPattern, awakeItemList, itemMasterList);
				isSet = true;
				isSetCanAwake = false;
			}
		}
	}

	public override void Reset()
	{
		SetKaijuNum();
		SetAwakeData();
		userDataScript.UpdateNewNumAwake();
	}

	private void SetKaijuNum()
	{
		kaijuSelect.HaveNum = userDataScript.UserMonsterLen;
		kaijuSelect.BoxLimit = userDataScript.BoxLimit;
	}

	/// <summary>
	/// Loading id 2385 is disabled at the end of this same call; the started coroutines manage
	/// their own loading ids.
	/// </summary>
	public void SetAwakeData() {
		SceneManager.sceneController.EnableLoading(2385);

		// A stored value of 0, or no value, means the awakening tutorial is shown again.
		if (PlayerPrefs.GetInt("TutorialAwake", 0) == 0) {
			isTutorial = true;
		}

		StartCoroutine(SetMonsterData());

		UserKaiju uk = userDataScript.CurrentUK;
		KaijuMaster km = userDataScript.CurrentKM;
		CharacterMaster cm = userDataScript.CurrentCM;

		if (uk == null || km == null || cm == null) {
			// With no current monster, the status panel is blanked and the user is prompted to
			// pick one.
			statusDraw.SetStatus(0, new string[1] { "" }, 1, false);
			userDataScript.DisableKaijuSS();
			StartCoroutine(OpenKaijuSetDialog());
		} else {
			SetKaijuData();
		}

		ExeBtn.isEnabled = false;

		// Forces SetAwakeItem to look up the pattern again for whichever monster is current.
		isSet = false;

		SceneManager.sceneController.DisableLoading(2385);
	}

	private void SetKaijuData()
	{
		UserKaiju uk = userDataScript.CurrentUK;
		KaijuMaster km = userDataScript.CurrentKM;
		CharacterMaster cm = userDataScript.CurrentCM;

		statusDraw.SetStatus(uk.Rank, new[] { cm.CharacterName }, km.ElementId, uk.AwakeCount > 0);

		nextSkillText.text = "";
		if (userDataScript.SkillListMasterList != null) {
			var sl = userDataScript.SkillListMasterList.Where(x => x.SkillListMasterId == km.SkillListId);
			UserKaijuSkillLevel[] ukl = userDataScript.UserKaijuList.UserKaijuSkillLevelList.Where(x => x.UserKaijuId == uk.KaijuId).ToArray();

			int skillNum = 0;
			int attrIdx = 0;
			if (uk.AwakeCount >= km.AwakeMax){
				skillNum = 0;
			} else if (uk.Rank >= 5) {
				skillNum = 2;
			} else {
				skillNum = 1;
			}

			if (uk.AwakeRank >= 5) {
				attrIdx = 3;
			} else {
				if (uk.AwakeCount > 0) {
					attrIdx = 2;
				} else {
					attrIdx = 1;
				}
			}

			// If skillData.Set fails, the method returns before the next-skill text and
			// SetKaijuSS, so the monster image is not refreshed.
			if (sl.Any() && ukl.Any()) {
				if (!skillData.Set(sl.First(), userDataScript.DownloadListMasterList, attrIdx, skillNum, ukl.First())) {
					return;
				}
			}

			if (uk.AwakeCount < km.AwakeMax) {
				nextSkillText.text = "覚醒条件を満たすと、";
				bool isAnyItem = false;
				for (int i = 0; i < skillNum; i++) {
					string name = skillData.GetSkillName(sl.First(), attrIdx + i);
					if (!string.IsNullOrEmpty(name)) {
						nextSkillText.text += "「" + name + "」";
						isAnyItem = true;
					}
				}
				if (isAnyItem) {
					nextSkillText.text += "を新たに獲得！";
				} else {
					nextSkillText.text = "";
				}
			}
		}
		// The last argument marks the image as awakened once AwakeCount reaches 1.
		userDataScript.SetKaijuSS(SSParentObj.transform, km, uk.AwakeCount >= 1);
	}

	/// <summary>
	/// Refreshes the screen after an awakening completes, rebuilding the list and the current
	/// monster's data, then closing the selector once everything is ready again.
	/// </summary>
	private void UpdateSelectKaiju() {
		StartCoroutine(SetMonsterData());

		UserKaiju uk = userDataScript.CurrentUK;
		KaijuMaster km = userDataScript.CurrentKM;
		CharacterMaster cm = userDataScript.CurrentCM;

		if (uk == null || km == null || cm == null) {
			statusDraw.SetStatus(0, new string[1] { "" }, 1, false);
			userDataScript.DisableKaijuSS();
			StartCoroutine(OpenKaijuSetDialog());
		} else {
			SetKaijuData();
		}

		ExeBtn.isEnabled = false;

		// Clearing isSet and isSetCanAwake forces SetAwakeItem to reload the items and recompute
		// the skill preview and button after an awakening or a reselection.
		isSet = false;
		isSetCanAwake = false;
		userDataScript.DisableAwakeAnimation();
		StartCoroutine(CloseKaijuSelect());
	}

	/// <summary>
	/// Waits a frame, then keeps loading id 2619 up until SetAwakeItem has finished both phases and
	/// skillData is set.
	/// </summary>
	private IEnumerator CloseKaijuSelect() {
		yield return null;
		SceneManager.sceneController.EnableLoading(2619, 2);

		// Also waits while two or more loading ids are active, which includes this coroutine's own
		// 2619.
		while (!isSetCanAwake || !isSet || !skillData.IsSet || SceneManager.sceneController.LoadingId.Count() >= 2)
		{
			yield return null;
		}
		SceneManager.sceneController.DisableLoading(2619);
		kaijuSelect.Close();
	}

	/// <summary>
	/// The prompt is delayed until the tutorial flag, any loading and any open dialog have cleared,
	/// so it never stacks on them.
	/// </summary>
	private IEnumerator OpenKaijuSetDialog() {
		yield return null;
		while (isTutorial || SceneManager.sceneController.IsLoading() || DialogManager.CheckAnyDialogShowing()) {
			yield return null;
		}
		DialogManager.ShowCommonDialogOneButton(
			title: "怪獣選択",
			body: "覚醒させる怪獣を\n選択してください",
			onOk: delegate {
				kaijuSelect.Open();
			},
			buttonText: "OK"
		);
	}

	/// <summary>
	/// Waits until the user's monster data and icons are ready, then rebuilds the grid with the
	/// current sort settings. Each entry is wired to OnClickedUserKaiju.
	/// </summary>
	private IEnumerator SetMonsterData()
	{

		SceneManager.sceneController.EnableLoading(957, 2, false);

		while (userDataScript.InUpdate ||
		       userDataScript.UserMonsterDB == null ||
		       userDataScript.UserMonsterLen <= 0 ||
		       userDataScript.InIconCreate ||
		       userDataScript.MonsterObj == null)
		{
			yield return null;
		}

		// Old children are removed before SetParent repopulates the grid, so entries are not
		// duplicated.
		UIGrid grid = parentObj.GetComponent<UIGrid>();
		var childObj = grid.GetChildList();
		foreach (var child in childObj) {
			grid.RemoveChild(child);
		}
		grid.repositionNow = true;
		grid.Reposition();

		userDataScript.SetParent(parentObj.transform, new EventDelegate(this, "OnClickedUserKaiju"), scrollScript,
			sortDialog.GetRankIdx(), sortDialog.GetSortIdx(), sortDialog.IsMax, null,false);
		userDataScript.SetButtonEnableAll(true);

		SceneManager.sceneController.DisableLoading(957);

	}

	private void ActivateAuraOnAnimation() {
		KaijuMaster km = userDataScript.CurrentKM;
		userDataScript.SelectAura(true);
	}

	/// <summary>
	/// A checked box stores 1, which stops SetAwakeData from raising the tutorial flag on later
	/// visits.
	/// </summary>
	public void CloseTutorialAwake()
	{
		if (tutoAwake.IsChecked) {
			PlayerPrefs.SetInt("TutorialAwake", 1);
		} else {
			PlayerPrefs.SetInt("TutorialAwake", 0);
		}
	}

	public override void Release()
	{
		awakeAnim.SetActive(false);
		userDataScript.UpdateNewNumAwake();
	}

	public void OnClicked()
	{
		if (currentPattern == null) {
			return;
		}

		// The pattern has five material slots; ids of 0 or less are dropped. For example, {10, 0,
		// 12, 0, 0} sends [10, 12].
		long[] idList = {
			currentPattern.MaterialItemId1,
			currentPattern.MaterialItemId2,
			currentPattern.MaterialItemId3,
			currentPattern.MaterialItemId4,
			currentPattern.MaterialItemId5
		};

		List<long> arrayList = new List<long>();
		foreach (long id in idList) {
			if (id > 0) {
				arrayList.Add(id);
			}
		}
		// Schedules the aura by method name 6 seconds later, independent of the server response.
		Invoke("ActivateAuraOnAnimation", 6f);
		var monsterId = userDataScript.CurrentUK.KaijuId;
		userDataScript.AwakeMonster(monsterId, arrayList, delegate(ResultMassage info) {
			// Clearing the list makes SetAwakeItem return early until the refetch below assigns
			// the new list.
			awakeItemList = null;
			SceneManager.ComManager.GameApi.GetUserAwakeItemList(delegate(UserItemList[] list) {
				awakeItemList = list;
			}, delegate {
				SceneManager.sceneController.AllDisableLoading();
				DialogManager.ShowCommonDialogOneButton(
					title: "エラー",
					body: "通信エラーが発生しました。\nトップページに戻ります。",
					onOk: delegate {
						SceneManager.sceneController.AllDisableLoading();
						SceneManager.sceneController.SetNextScene("6");
					},
					buttonText: "はい"
				);
			});
			// Called right away without waiting for the refetch; the null awakeItemList holds
			// SetAwakeItem back meanwhile.
			UpdateSelectKaiju();

		});
	}

	public void OnClickedSkill()
	{
		int idx = 0;
		// Finds which skill button raised the click; if none matches, index 0 is used.
		for (int i = 0; i < skillBtn.Length; i++) {
			if (skillBtn[i] == UIButton.current.gameObject) {
				idx = i;
			}
		}

		SkillListMaster sl = skillData.SkillListMaster;
		long skillId = skillData.GetSkillId(sl, idx);
		SkillStatusMaster ssm = userDataScript.SkillStatusDic[skillId];
		var maxLv = ssm.MaxLevel;
		var skillLv = skillData.GetSkillLevel(idx);
		string lvString = "";
		// Level 0 shows no suffix, the status master's MaxLevel shows " Lv.MAX", and any other
		// level shows its number.
		if (skillLv == 0) {
			lvString = "";
		} else if (skillLv == maxLv) {
			lvString = " Lv.MAX";
		} else {
			lvString = " Lv." + skillLv;
		}

		// The level table is keyed by attribute id and level joined with a dash. For example,
		// attribute 7 at level 3 gives "7-3".
		SkillLevelMaster slm = userDataScript.SkillLevelDic[ssm.SkillAttributeId + "-" + skillLv];

		var duration = SceneManager.sceneManager.Comon.GetSkillDuration(ssm, slm);
		string turnString = "発動ターン数:" + SceneManager.sceneManager.Comon.GetSkillStandbyTurn(ssm, slm);
		// A duration of 0 is displayed as "-".
		string durationString = "持続ターン数:" + (duration == 0 ? "-" : "" + duration);
		skillTitle.text = skillData.GetSkillName(sl, idx) + lvString;
		skillBody.text = skillData.GetSkillDetail(sl, idx);
		skillTurn.text = turnString;
		skillDuration.text = durationString;
		DialogManager.ShowDialogAtName("SkillData");
	}

	public ItemMaster[] ItemMasterList => itemMasterList;

	public void OnClickedUserKaiju() {
		// The grid button's name carries the monster id. Clearing isSet makes SetAwakeItem find
		// the new monster's pattern.
		StartCoroutine(CreateMonsterData(long.Parse(UIButton.current.name)));

		isSet = false;
	}

	private IEnumerator CreateMonsterData(long kaijuId) {
		userDataScript.SetCurrentMonster(kaijuId);

		UserKaiju uk = userDataScript.CurrentUK;
		KaijuMaster km = userDataScript.CurrentKM;
		KaijuLevelMaster klm = userDataScript.CurrentKLM;
		CharacterMaster cm = userDataScript.CurrentCM;
		if (uk != null && km != null && klm != null && cm != null) {

			int[] param = SceneManager.SearchData.GetKaijuStatus(km, klm);

			// param holds HP, attack and defense in slots 0 to 2; speed is read from the master
			// directly.
			status.SetStatus(uk.Rank,
				new[] { cm.CharacterName, "HP：" + param[0], "攻撃力：" + param[1], "防御力：" + param[2], "素早さ：" + km.Speed },
				km.ElementId, uk.AwakeCount > 0);

			if (iconObj != null) {
				Destroy(iconObj);
				iconObj = null;
			}

			// While icons are still being created, a loading placeholder stands in, and the real
			// icon replaces it after creation finishes.
			bool isWait = false;
			if (userDataScript.InIconCreate) {
				isWait = true;
				iconObj = (GameObject) Instantiate(userDataScript.LoadingObj, new Vector3(0, 0, 0), Quaternion.identity);
				iconObj.SetActive(true);
				iconObj.transform.parent = iconParent.transform;
				iconObj.transform.SetLocalPosition(0, 0, 0);
				iconObj.transform.SetLocalScale(1, 1, 1);
			} else {
				SceneManager.sceneManager.IconFactory.CreateKaijuIcon(uk, iconParent, 10, IconFactory.KAIJU_ICON_SIZE.MIDDLE,
					delegate(KaijuIcon2 icon) {
						iconObj = icon.gameObject;
						icon.SetPos(new Vector2(0, 0));
						icon.SetScale(new Vector2(1, 1));
					});
			}

			// Yields once, then waits for loading to finish before opening the monster dialog.
			yield return null;

			while (SceneManager.sceneController.IsLoading()) {
				yield return null;
			}
			DialogManager.ShowDialogAtName("AwakeMonsterDialog");

			while (userDataScript.InIconCreate) {
				yield return null;
			}

			// The new icon is hidden while positioned, the placeholder is destroyed, and the icon
			// is shown, so both are never visible at once.
			if (isWait) {
				SceneManager.sceneManager.IconFactory.CreateKaijuIcon(uk, iconParent, 10, IconFactory.KAIJU_ICON_SIZE.MIDDLE,
					delegate(KaijuIcon2 icon) {
						icon.SetActive(false);
						icon.SetPos(new Vector2(0, 0));
						icon.SetScale(new Vector2(1, 1));
						Destroy(iconObj);
						icon.SetActiveAfterSetPos(true);
						iconObj = icon.gameObject;
					});
			}
		} else {
			Debug.Log("kaiju data get error");
		}


	}

	/// <summary>
	/// Re-lists the grid with the sort dialog's current settings, records them via UpdateIdx, and
	/// closes all dialogs.
	/// </summary>
	public void OnClickSort()
	{
		UIGrid grid = parentObj.GetComponent<UIGrid>();
		userDataScript.SetParent(parentObj.transform, new EventDelegate(this, "OnClickedUserKaiju"), scrollScript,
			sortDialog.GetRankIdx(), sortDialog.GetSortIdx(), sortDialog.IsMax, null,false);
		grid.Reposition();
		sortDialog.UpdateIdx();
		DialogManager.CloseAllDialog(true, false);
	}
}
