/*
 * Drives the power core equipment screen. Each slot button's name encodes a user core id and a
 * slot number. The code sums the stat bonuses of the slotted cores and adds every bonus pattern
 * whose required core types are all present. Stat values are stored offset by 100 and shown as
 * percentages after GetCoreParam subtracts 100. Tapping a core calls SetCurrent to fill the core
 * dialog with the icon, position marker, costs, status and the core being replaced, then wires the
 * dialog's set button to a scene handler. Slot changes set isUpdate, so the next Update rebuilds
 * the bonus text once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using System;

public class PowerCoreController: MonoBehaviour
{
	public PowerCoreSceneController coreScnCtrl;
	public Scene1_6 sceneScript;
	public UIButton[] setCore;
	public UIButton coreTrainBtn;
	public UIButton coreSetBtn;
	public UILabel coreSetTxt;
	public StatusDraw statusDraw;
	public GameObject iconParentObj;
	public UILabel costLabel;
	public UILabel setCoreLabel;
	public GameObject bonusObj;
	public UILabel bonusLabel;
	public UIScrollView bonusScroll;
	public UILabel removeCostLabel;
	public GameObject removeCostImage;
	public GameObject[] rankRemoveImage;
	public UILabel coreRemoveName;
	public UILabel coreRemoveLevel;
	public GameObject corePositionPf;
	
	/// <summary>
	/// Length of every stat array, one entry per stat in the order HP, attack, defense, speed,
	/// critical, avoid, G-wave, skill, as used by GetCoreParam and GetCoreDetail.
	/// </summary>
	private int core_param_max = 8;
	
	/// <summary>
	/// Parts of the last tapped button name split on '-': [0] is the user core id, [1] the 1-based
	/// slot number.
	/// </summary>
	private string[] tapCoreName;
	
	[HideInInspector]
	public bool isUpdate = false;
	
	public void Start() {
		
	}
	
	//==============================================================================
	// Update
	// 【引　数】なし
	// 【戻り値】なし
	//==============================================================================
	public void Update() {
		if (isUpdate) {
			isUpdate = false;
			UpdateBonusPattern();
		}
	}
	
	/// <summary>
	/// coreIdx is 1-based. Values outside 1 to 6 leave the slots alone but still flag a refresh.
	/// Renaming a slot to "none" makes its name split into one part, so UpdateBonusPattern skips it
	/// and SetCurrent treats it as empty.
	/// </summary>
	public void RemoveCore(int coreIdx) {
		coreIdx--;
		if (coreIdx >= 0 && coreIdx < 6) {
			setCore[coreIdx].name = "none";
			setCore[coreIdx].gameObject.SetActive(false);
		}
		isUpdate = true;
	}
	
	private void UpdateBonusPattern() {
		PowerCoreBonusPatternMaster[]	coreBonus = sceneScript.CoreBonusPatMasterList;
		UserPowerCoreList coreList = coreScnCtrl.PowerCoreList;
		
		// If either master list is not loaded yet, the labels keep their previous text.
		if (coreBonus == null || coreList == null) {
			return;
		}
		
		// Holds the core type of each filled slot, one entry per slot, so two cores of the same
		// type count separately when patterns are matched.
		List<int> components = new List<int>();
		// Starts all null, meaning no slot has given that stat yet; AddCoreParam keeps null only
		// where both sides are null.
		int?[] param = new int?[core_param_max];
		foreach (UIButton coreButton in setCore)
		{
			string[] corenames = coreButton.name.Split('-');
			if (corenames.Length < 2) {
				continue;
			}	
			IEnumerable<UserPowerCore> getCoreList = from x in coreList.UserPowerCoreData
				where x.PowerCoreId == Int64.Parse(corenames[0]) select x;
			if (getCoreList.Count() <= 0)
				continue;
			UserPowerCore upc = getCoreList.First();
			components.Add(coreScnCtrl.GetCoreType(upc.PowerCoreMasterId));
			IEnumerable<PowerCoreMaster> getCoreMaster = from x in coreList.PowerCoreParam
				where x.PowerCoreMasterId == upc.PowerCoreMasterId && x.Level == upc.Level select x;
			// If a slotted core has no master row for its level, the method returns before any
			// label or scroll position is touched.
			if (getCoreMaster.Count() <= 0)
				return;
			PowerCoreMaster cm = getCoreMaster.First();
			
			param = AddCoreParam(param, cm);
		}
		
		// Scroll view goes back to its origin before the label heights change.
		bonusScroll.transform.localPosition = new Vector3(0f, 0f, 0f);
		bonusScroll.panel.clipOffset = new Vector2(0f, 0f);
		bonusScroll.DisableSpring();
		
		int component_num = components.Count();
		if (component_num <= 0) {
			setCoreLabel.text = "なし";
			// Places the bonus block 13 units below the printed height of the core list label,
			// e.g. a 60-unit tall label gives y = -73.
			bonusObj.transform.SetLocalPositionY(-13f - setCoreLabel.printedSize.y);
			return;
		}
		setCoreLabel.text = GetCoreDetail(param);
		bonusObj.transform.SetLocalPositionY(-13f - setCoreLabel.printedSize.y);
		
		int?[] bonusParam = new int?[core_param_max];
		bool isBonus = false;
		foreach (PowerCoreBonusPatternMaster bonusMaster in coreBonus) {
			// Marks slotted cores already used by this pattern, so one core meets at most one
			// requirement.
			bool[] check = new bool[component_num];
			int?[] trainIds = {
				bonusMaster.Core1, bonusMaster.Core2, bonusMaster.Core3,
				bonusMaster.Core4, bonusMaster.Core5, bonusMaster.Core6
			};
			foreach (int? trainId in trainIds) {
				if (!trainId.HasValue) {
					continue;
				}
				for (int i = 0; i < component_num; i++) {
					if (!check[i] && components[i] == trainId.Value) {
						check[i] = true;
						break;
					}
				}
			}
			// Each true in check came from exactly one required id, so the counts are equal only
			// when every required type found an unused core. Example: a pattern needs types 2 and
			// 2 while the slots hold 2 and 3; the second 2 finds no match, 1 < 2, so no bonus. A
			// pattern with no required cores always applies.
			if (trainIds.Where(x => x.HasValue).Count() <= check.Where(x => x == true).Count()) {
				// Bonuses of all matching patterns accumulate into one array.
				bonusParam = AddCoreParam(bonusParam, bonusMaster);
				isBonus = true;
			}
		}
		
		if (isBonus) {
			bonusLabel.text = GetCoreDetail(bonusParam);
		} else {
			bonusLabel.text = "なし";
		}
	}
	
	/// <summary>
	/// SetCurrent returns true only when the tapped slot already holds a core that resolves, in
	/// which case the set button goes through OpenSetAlert; otherwise it calls SetOnClicked.
	/// </summary>
	public void OnClicked() {
		bool res = SetCurrent(UIButton.current.name);
		coreSetTxt.text = "セット";
		// Cleared first so repeated taps leave only one handler on the button.
		coreSetBtn.onClick.Clear();
		if (res == true) {
			coreSetBtn.onClick.Add(new EventDelegate(sceneScript, "OpenSetAlert"));
		} else {
			coreSetBtn.onClick.Add(new EventDelegate(sceneScript, "SetOnClicked"));
		}
		DialogManager.ShowDialogAtName("CoreDialog", true, true);
	}
	
	/// <summary>
	/// Remove mode blanks the set button's text, routes it to the scene's remove handler and makes
	/// SetCurrent show the release cost.
	/// </summary>
	public void RemoveOnClicked() {
		SetCurrent(UIButton.current.name, true);
		coreSetTxt.text = string.Empty;
		coreSetBtn.onClick.Clear();
		coreSetBtn.onClick.Add(new EventDelegate(sceneScript, "RemoveOnClicked"));
		DialogManager.ShowDialogAtName("CoreDialog", true, true);
	}
	
	/// <summary>
	/// Expects btnName as "coreId-slot" with slot within setCore, otherwise the parse or index
	/// throws. Returns false before updating the dialog if the tapped core or its master row is
	/// missing, and also returns false when the target slot is empty or unresolved.
	/// </summary>
	private bool SetCurrent(string btnName, bool isRemove = false) {
		tapCoreName = btnName.Split('-');
		string[] oldCoreName = setCore[int.Parse(tapCoreName[1]) - 1].name.Split('-');
		UserPowerCoreList coreList = coreScnCtrl.PowerCoreList;
		
		IEnumerable<UserPowerCore> getUserCore = from x in coreList.UserPowerCoreData
			where x.PowerCoreId == Int64.Parse(tapCoreName[0]) select x;
		if (!getUserCore.Any())
			return false;
		UserPowerCore userCore = getUserCore.First();
		
		IEnumerable<PowerCoreMaster> getCoreMas = from x in coreList.PowerCoreParam
			where x.PowerCoreMasterId == userCore.PowerCoreMasterId && x.Level == userCore.Level select x;
		if (!getCoreMas.Any())
			return false;
		PowerCoreMaster coreMas = getCoreMas.First();
		
		// Old icons and markers are destroyed so the newly created ones are the only children.
		GameObject[] children = iconParentObj.GetChildren(true);
		
		foreach(GameObject child in children)
		{
			if(child != null)
				Destroy(child);
		}
		
		
		// The callback turns the icon into a display-only image: it is centered, unscaled and not
		// clickable, and its level is hidden.
		SceneManager.sceneManager.IconFactory.CreatePowerCoreIcon(coreMas, iconParentObj, 10, IconFactory.POWER_CORE_ICON_TYPE.NORMAL, icon => {
			icon.SetPos(0, 0);
			icon.SetScale(1, 1);
			BoxCollider box = icon.GetComponent<BoxCollider>();
			if (box != null) {
				box.enabled = false;
			}
			UIButton button = icon.GetComponent<UIButton>();
			if (button != null) {
				button.enabled = false;
			}
			icon.HideLevel();
		});
		
		GameObject cPo = (GameObject)Instantiate(corePositionPf);
		cPo.transform.parent = iconParentObj.transform;
		cPo.transform.localPosition = new Vector3(0f,0f,0f);
		cPo.transform.localScale = new Vector3(1f,1f,1f);
		DrawCorePosition CorePos = cPo.GetComponent<DrawCorePosition>();
		// Passes the last decimal digit of the master id, e.g. 1023 gives 3.
		CorePos.Set((int)(coreMas.PowerCoreMasterId % 10));
		
		PowerCoreCostMaster[] costMaster = sceneScript.CoreCostMasterList;
		bool isEnableTrain = false;
		bool isEnableSet = false;
		
		if (costMaster != null) {
			IEnumerable<PowerCoreCostMaster> getCostMaster = from x in costMaster
				where x.Level == coreMas.Level && x.Rank == coreMas.Rank select x;
			if (getCostMaster.Any()) {
				long userMoney = SceneManager.ComManager.User.UserStatus.MoneyPoint;
				long trainCost = getCostMaster.First().Cost;
				long releaseCost = getCostMaster.First().ReleaseCost;
				if (userMoney >= trainCost) {
					isEnableTrain = true;
				}
				if (userMoney >= releaseCost) {
					isEnableSet = true;
				}
				costLabel.text = trainCost.ToString();
				if (isRemove == true) {
					removeCostLabel.text = "はずす    " + releaseCost;
					removeCostImage.SetActive(true);
				} else {
					// When setting rather than removing, the set button is enabled whatever the
					// release cost. With no matching cost row both flags stay false, so set and
					// train are disabled.
					isEnableSet = true;
					removeCostLabel.text = string.Empty;
					removeCostImage.SetActive(false);
				}
			}
		}
		
		if (isEnableSet) {
			coreSetBtn.isEnabled = true;
		} else {
			coreSetBtn.isEnabled = false;
		}
		
		PowerCoreMaster[] coreMaster = sceneScript.CoreMasterList;
		if (coreMaster != null) {
			IEnumerable<PowerCoreMaster> getNextCore = from x in coreMaster
				where x.PowerCoreMasterId == userCore.PowerCoreMasterId && x.Level == userCore.Level + 1 select x;
			// Training needs a level+1 row for the same master id and enough money; with no next
			// level the cost shows 0.
			if (getNextCore.Count() > 0 && isEnableTrain) {
				coreTrainBtn.isEnabled = true;
			} else {
				if (getNextCore.Count() <= 0) {
					costLabel.text = "0";
				}
				coreTrainBtn.isEnabled = false;
			}
		} else {
			costLabel.text = "0";
			coreTrainBtn.isEnabled = false;
		}
		
		statusDraw.SetStatus(
			coreMas.Rank,
			new string[]{
				coreMas.Name,
				"Lv." + coreMas.Level,
				GetCoreDetail(coreMas)
			},
			1
		);
		
		// oldCoreName comes from the slot being targeted, so a "none" slot skips this block and
		// yields false.
		if (oldCoreName.Length >= 2) {
			IEnumerable<UserPowerCore> oldCoreList = from x in coreList.UserPowerCoreData
				where x.PowerCoreId == Int64.Parse(oldCoreName[0]) select x;
			if (oldCoreList.Count() <= 0)
				return false;
			UserPowerCore oldUserCore = oldCoreList.First();
			IEnumerable<PowerCoreMaster> oldCoreMas = from x in coreList.PowerCoreParam
				where x.PowerCoreMasterId == oldUserCore.PowerCoreMasterId && x.Level == oldUserCore.Level select x;
			if (oldCoreMas.Count() <= 0)
				return false;
			PowerCoreMaster oldcoreMas = oldCoreMas.First();
			coreRemoveName.text = oldcoreMas.Name;
			// The level is padded to two digits, e.g. 5 shows as "Lv.05".
			coreRemoveLevel.text = "Lv." + string.Format("{0:D2}", oldcoreMas.Level);
			int thisRank = oldcoreMas.Rank;
			int imageLen = rankRemoveImage.Length;
			// The first Rank images are shown, e.g. rank 3 with five images lights the first
			// three.
			for (int i = 0; i < imageLen; i++ ) {
				if (thisRank > i) {
					rankRemoveImage[i].SetActive(true);
				} else {
					rankRemoveImage[i].SetActive(false);
				}
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Converts stored values into percentage bonuses in place by subtracting 100, e.g. 115 becomes
	/// 15; null entries stay null.
	/// </summary>
	private int?[] GetCoreParam(int?[] param) {
		for(int i=0,length=param.Length; i<length; i++) {
			if (param[i] != null) {
				param[i] = param[i] - 100;
			}
		}
		return param;
	}
	
	private int?[] GetCoreParam(PowerCoreMaster pcm) {
		return GetCoreParam(new int?[]{
			pcm.HpParam, pcm.AttackParam, pcm.DefenseParam, pcm.SpeedParam,
			pcm.CriticalParam, pcm.AvoidParam, pcm.GwaveParam, pcm.SkillParam
		});
	}
	
	private int?[] GetCoreParam(PowerCoreBonusPatternMaster pcbpm) {
		return GetCoreParam(new int?[]{
			pcbpm.HpParam, pcbpm.AttackParam, pcbpm.DefenseParam, pcbpm.SpeedParam,
			pcbpm.CriticalParam, pcbpm.AvoidParam, pcbpm.GwaveParam, pcbpm.SkillParam
		});
	}
	
	private int?[] AddCoreParam(PowerCoreMaster pcm1, PowerCoreMaster pcm2) {
		return AddCoreParam(GetCoreParam(pcm1), GetCoreParam(pcm2));
	}
	
	private int?[] AddCoreParam(int?[] param, PowerCoreMaster pcm) {
		return AddCoreParam(param, GetCoreParam(pcm));
	}
	
	private int?[] AddCoreParam(PowerCoreBonusPatternMaster pcbpm1, PowerCoreBonusPatternMaster pcbpm2) {
		return AddCoreParam(GetCoreParam(pcbpm1), GetCoreParam(pcbpm2));
	}
	
	private int?[] AddCoreParam(int?[] param, PowerCoreBonusPatternMaster pcbpm) {
		return AddCoreParam(param, GetCoreParam(pcbpm));
	}
	
	/// <summary>
	/// Sums element by element over param1's length, treating null as absent: 10 + null gives 10,
	/// null + null gives null. param2 must be at least as long.
	/// </summary>
	private int?[] AddCoreParam(int?[] param1, int?[] param2) {
		int size = param1.Length;
		List<int?> result = new List<int?>();
		
		for (int i = 0; i < size; i++) {
			if (param1[i] != null) {
				if (param2[i] != null) {
					result.Add(param1[i] + param2[i]);
				} else {
					result.Add(param1[i]);
				}
			} else {
				result.Add(param2[i]);
			}
		}
		
		return result.ToArray();
	}
	
	private string GetCoreDetail(PowerCoreMaster pcm) {
		return GetCoreDetail(GetCoreParam(pcm));
	}
	
	private string GetCoreDetail(PowerCoreBonusPatternMaster pcbpm) {
		return GetCoreDetail(GetCoreParam(pcbpm));
	}
	
	/// <summary>
	/// Builds one "name + value%" line per non-null stat and trims the trailing newline; all nulls
	/// give an empty string. status needs at least eight entries.
	/// </summary>
	public string GetCoreDetail(int?[] status)
	{
		string detail = string.Empty;
		string[] paramTitle = { "HP", "攻撃力", "防御力", "素早さ", "集中力", "回避率", "G波強度", "スキル効果" };
		for (int i = 0, tsize = paramTitle.Length; i < tsize; i++) {
			if (status[i] != null) {
				detail += string.Format("{0} + {1}%\n", paramTitle[i], status[i]);
			}
		}
		return detail.TrimEnd('\n');
	}
	
	/// <summary>
	/// Holds the split name that SetCurrent stored from the last tapped button.
	/// </summary>
	public string[] TapCoreName {
		get { return tapCoreName; }
		set { tapCoreName = value; }
	}
	
}
