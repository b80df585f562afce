/*
 * Shows the detail screen for the monster whose records userDataScript currently holds, and
 * handles its favorite, lock, sell and skill buttons. Update fills every label, sprite and button
 * once, guarded by isStatusSet, and Reset clears that flag so the next frame redraws the screen.
 * The favorite, lock and sell handlers send a request through SceneManager's communication objects
 * and change local user data and button states only in the success callbacks. Favorite and lock
 * state together decide whether selling is allowed.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using System.Collections.Generic;

/// <summary>
/// シーン1-8 モンスター詳細
/// </summary>
public class Scene1_8 : Scene {


	public UserData_p1 userDataScript;
	public StatusDraw statusDraw;
	public GameObject SSParentObj;

	public UIButton favoriteBtn;
	public UIButton lockBtn;
	public UISprite lockImage;
	public UIButton sellBtn;
	public UILabel sellLabel;
	public UILabel kaijuDesc;

	public GameObject[] skillBtn;
	public SkillData skillData;

	public UILabel skillTitle;
	public UILabel skillBody;
	public UILabel skillTurn;
	public UILabel skillDuration;

	public UISprite expSprite;
	public GameObject[] expMaxObj;

	public GameObject[] arrowLabel;
	public UILabel[] nowLabel;

	/// <summary>
	/// Becomes true only after a full pass of Update with all four current records present, so the
	/// screen is built once per Reset.
	/// </summary>
	private bool isStatusSet;


	/// <summary>初期化処理前に呼び出されるメソッド</summary>
	public override void Awake() {
	}

	/// <summary>初期化時に呼び出されるメソッド</summary>
	public override void Start() {
	}

	/// <summary>毎フレーム呼び出されるメソッド</summary>
	public override void Update() {
		if (!isStatusSet) {
			
			var uk = userDataScript.CurrentUK;
			var km = userDataScript.CurrentKM;
			var lvm = userDataScript.CurrentKLM;
			var cm = userDataScript.CurrentCM;

			// If any record is missing, the scene switches to "1" and the flag stays false.
			if (uk == null || km == null || lvm == null || cm == null) {
				SceneManager.sceneController.SetScene("1", false);
				return;
			}

			// The status array is read by index: 0 hp, 1 attack, 2 defense, 3 speed, 4 special
			// attack, 5 special defense.
			var status = SceneManager.SearchData.GetKaijuStatus(km, lvm);
			var preExp = 0;
			var level = uk.Level.ToString();
			var hp = status[0].ToString();
			var attack = status[1].ToString();
			var defense = status[2].ToString();
			var speed = status[3].ToString();
			var specialAttack = status[4].ToString();
			var specialDefense = status[5].ToString();
			var gwaveHard = "0";

			// gwaveHard stays "0" when no entry matches the monster's id.
			var gwaveData = userDataScript.KaijuGwaveMasterList.Where(x => x.KaijuGwaveMasterId == km.KaijuGwaveMasterId).ToArray();
			if (gwaveData.Any()) {
				gwaveHard = GetGwaveHard(gwaveData.First().TypeId);
			}

			var growType = GetGrowType(km.AttributeId);

			// Above level 1, preExp becomes the Exp of the previous level's row for the same
			// attribute. The nowLabel slots show the current values, while the strings later
			// passed to statusDraw are replaced with level 1 values.
			if (uk.Level > 1) {
				var preLvm = userDataScript.MonsterLevelDB.Where(x => x.AttributeId == km.AttributeId && x.Level == uk.Level - 1).FirstOrDefault();
				if (preLvm != null) {
					preExp = preLvm.Exp;
				}

				var firstLvm = userDataScript.MonsterLevelDB.Where(x => x.AttributeId == km.AttributeId && x.Level == 1).FirstOrDefault();
				if (firstLvm != null) {
					var firstStatus = SceneManager.SearchData.GetKaijuStatus(km, firstLvm);
					nowLabel[0].text = level;
					nowLabel[1].text = hp;
					nowLabel[2].text = attack;
					nowLabel[3].text = defense;
					nowLabel[4].text = speed;
					nowLabel[6].text = specialAttack;
					nowLabel[7].text = specialDefense;

					level = firstLvm.Level.ToString();
					hp = firstStatus[0].ToString();
					attack = firstStatus[1].ToString();
					defense = firstStatus[2].ToString();
					speed = firstStatus[3].ToString();
					specialAttack = firstStatus[4].ToString();
					specialDefense = firstStatus[5].ToString();
				}

				foreach (var label in arrowLabel) {
					label.SetActive(true);
				}
			} else {
				// At level 1 there is nothing to compare, so the current-value labels are blanked
				// and the arrows hidden.
				foreach (var label in nowLabel) {
					label.text = string.Empty;
				}

				foreach (var label in arrowLabel) {
					label.SetActive(false);
				}
			}

			// At or above MaxLevel the bar is emptied and the max markers are shown instead.
			if (uk.Level >= km.MaxLevel) {
				expSprite.fillAmount = 0;
				foreach (var obj in expMaxObj) {
					obj.SetActive(true);
				}
			} else {
				// Progress within the current level, for example preExp 100, lvm.Exp 300, uk.Exp
				// 150 gives 50 / 200 = 0.25.
				expSprite.fillAmount = ((float)(uk.Exp - preExp) / (float)(lvm.Exp - preExp));
				foreach (var obj in expMaxObj) {
					obj.SetActive(false);
				}
			}

			// Slot 5 is always hidden and blank; this must follow the arrow loops above, which
			// would otherwise turn it on.
			arrowLabel[5].SetActive(false);
			nowLabel[5].text = string.Empty;

			// statusDraw expects this order: name, exp, level, hp, attack, defense, speed, grow
			// type, gwave hardness, special attack, special defense. The last argument is true
			// once AwakeCount is positive.
			statusDraw.SetStatus(uk.Rank, new string[] { cm.CharacterName, uk.Exp.ToString(), level, hp, attack, defense, speed, growType, gwaveHard, specialAttack, specialDefense }, km.ElementId, uk.AwakeCount > 0);
			userDataScript.SetKaijuSS(SSParentObj.transform, km, uk.AwakeCount >= 1);

			sellLabel.text = "売却価格:" + lvm.SellPrice;
			// Literal backslash-n pairs in the description become real line breaks.
			kaijuDesc.text = cm.Description.Replace("\\n", "\n");

			// お気に入りの場合は、売却とお気に入りボタンを非活性にする
			if (userDataScript.FavoriteUserKaijuId == uk.KaijuId) {
				favoriteBtn.isEnabled = false;
				sellBtn.isEnabled = false;
			} else {
				favoriteBtn.isEnabled = true;
				sellBtn.isEnabled = true;
			}

			// ロックされている場合は、売却ボタンを非活性にする
			if (userDataScript.LockUserKaijuId != null && userDataScript.LockUserKaijuId.Any(x => x == uk.KaijuId)) {
				SetLockImage(true);
				// An enabled favorite button here means the monster is not the favorite; a
				// favorite already has sell disabled.
				if (favoriteBtn.isEnabled) {
					sellBtn.isEnabled = false;
				}
			} else {
				SetLockImage(false);
			}

			if (userDataScript.SkillListMasterList != null) {
				var skillListMaster = userDataScript.SkillListMasterList.Where(x => x.SkillListMasterId == km.SkillListId).ToArray();
				var userKaijuSkillLevelList = userDataScript.UserKaijuList.UserKaijuSkillLevelList.Where(x => x.UserKaijuId == uk.KaijuId).ToArray();
				if (skillListMaster.Any() && userKaijuSkillLevelList.Any()) {
					// The third argument is 3 when AwakeRank is 5 or more, otherwise 2 if
					// awakened, else 1. The fourth is 0 once AwakeCount reaches AwakeMax, else 2
					// for Rank 5 or more, otherwise 1. For example AwakeRank 2, AwakeCount 1,
					// AwakeMax 3, Rank 4 gives 2 and 1.
					skillData.Set(
						skillListMaster.First(),
						userDataScript.DownloadListMasterList,
						(uk.AwakeRank < 5) ? ((uk.AwakeCount > 0) ? 2 : 1) : 3,
						(uk.AwakeCount >= km.AwakeMax) ? 0 : (uk.Rank >= 5) ? 2 : 1,
						userKaijuSkillLevelList.First());
				}
			}

			isStatusSet = true;
		}
	}

	/// <summary>
	/// typeId up to 2 gives the first label, 3 or 4 the second, anything larger the third.
	/// </summary>
	private string GetGwaveHard(int typeId) {
		if (typeId <= 2) {
			return "低め";
		} else if (typeId <= 4) {
			return "普通";
		}
		return "強め";
	}

	/// <summary>
	/// Only the last decimal digit counts, so 23 maps like 3. Digits outside 1 to 4, including 0
	/// and the negative remainders of negative ids, give an empty string.
	/// </summary>
	public static string GetGrowType(int attributeId) {
		var small = attributeId % 10;

		switch (small) {
			case 1:
				return "体力型";
			case 2:
				return "攻撃型";
			case 3:
				return "防御型";
			case 4:
				return "猛攻撃型";
			default:
				return string.Empty;
		}
	}

	/// <summary>フラグメントを初期化する際のメソッド</summary>
	public override void Reset() {
		isStatusSet = false;
	}

	/// <summary>
	/// お気に入りを変更する際のメソッド
	/// </summary>
	public void OnClickedFavorite() {
		var comManager = SceneManager.ComManager;
		var uk = userDataScript.CurrentUK;

		if (comManager == null || uk == null) { return; }

		// Local state and buttons change only after the server reply, matching the favorite rule
		// applied in Update.
		comManager.SetFavoriteUserKaijuId(uk.KaijuId, (result) => {
			userDataScript.FavoriteUserKaijuId = uk.KaijuId;
			favoriteBtn.isEnabled = false;
			sellBtn.isEnabled = false;
		});
	}

	/// <summary>
	/// ロックの有無を変更する際のメソッド
	/// </summary>
	public void OnClickedLock() {
		var uk = userDataScript.CurrentUK;
		var lockIds = userDataScript.LockUserKaijuId;

		if (uk == null || lockIds == null) { return; }

		// The loading overlay shown here is hidden only inside the success callbacks below.
		SceneManager.sceneController.EnableLoading(7961, 2, true);
		// Toggles: a locked monster is unlocked, any other is locked.
		if (lockIds.Any(x => x == uk.KaijuId)) {
			SceneManager.ComManager.GameApi.DeleteLockKaiju(new long[] { uk.KaijuId }, (result) => {
				SceneManager.sceneController.DisableLoading(7961);
				userDataScript.LockUserKaijuId.Remove(uk.KaijuId);

				SetLockImage(false);
				// Sell comes back only when the monster is not the favorite.
				if (favoriteBtn.isEnabled) {
					sellBtn.isEnabled = true;
				}
			}, null);
		} else {
			SceneManager.ComManager.GameApi.AddLockKaiju(new long[] { uk.KaijuId }, (result) => {
				SceneManager.sceneController.DisableLoading(7961);
				userDataScript.LockUserKaijuId.Add(uk.KaijuId);

				SetLockImage(true);
				sellBtn.isEnabled = false;
			}, null);
		}
	}

	/// <summary>
	/// 売却ボタンを押した際のメソッド
	/// </summary>
	public void OnClickedSell() {
		var uk = userDataScript.CurrentUK;

		if (uk == null) { return; }

		var userKaijuIds = new long[] { uk.KaijuId };

		SceneManager.sceneController.EnableLoading(2619, 0, true);
		// Dialogs close right after the request is sent, not when it completes.
		userDataScript.Sell(userKaijuIds, () => {
			StartCoroutine(MoveNextScene());	
		});

		DialogManager.CloseAllDialog(true, false);
	}

	/// <summary>
	/// シーン遷移のコルーチン
	/// </summary>
	/// <returns></returns>
	private IEnumerator MoveNextScene() {
		// Waits frame by frame until icon creation and updating both finish before leaving for
		// scene "1-3".
		while (userDataScript.InIconCreate || userDataScript.InUpdate) {
			yield return null;
		}

		SceneManager.sceneController.DisableLoading(2619);
		SceneManager.sceneController.SetScene("1-3", false);
	}

	/// <summary>
	/// スキルのボタンが押された際のメソッド
	/// </summary>
	public void OnClickedSkill() {
		var tmpNum = 0;
		// The pressed button's index is found by comparing against UIButton.current. With no match
		// tmpNum stays 0, and with several matches the last one wins.
		for (var i = 0; i < skillBtn.Length; i++) {
			if (skillBtn[i] == UIButton.current.gameObject) {
				tmpNum = i;
			}
		}

		var skillListMaster = skillData.SkillListMaster;
		var skillId = skillData.GetSkillId(skillListMaster, tmpNum);

		// The skill id must be a key in SkillStatusDic, or the indexer throws.
		var skillStatusMaster = userDataScript.SkillStatusDic[skillId];
		var maxLevel = skillStatusMaster.MaxLevel;
		var level = skillData.GetSkillLevel(tmpNum);

		// Level 0 adds no suffix, the max level adds " Lv.MAX", and any other level adds, for
		// example, " Lv.3".
		var lv = (level == 0) ? string.Empty : ((level == maxLevel) ? " Lv.MAX" : " Lv." + level);
		// The key joins attribute id and level with a hyphen, for example "12-3".
		var skillLevelMaster = userDataScript.SkillLevelDic[string.Format("{0}-{1}", skillStatusMaster.SkillAttributeId, level)];
		
		var duration = SceneManager.sceneManager.Comon.GetSkillDuration(skillStatusMaster, skillLevelMaster);
		var standbyTurn = string.Format("発動ターン数:{0}", SceneManager.sceneManager.Comon.GetSkillStandbyTurn(skillStatusMaster, skillLevelMaster));
		// A zero duration is shown as "-".
		var durationTurn = string.Format("持続ターン数:{0}", (duration == 0) ? "-" : ("" + duration));

		skillTitle.text = skillData.GetSkillName(skillListMaster, tmpNum) + lv;
		skillBody.text = skillData.GetSkillDetail(skillListMaster, tmpNum);
		skillTurn.text = standbyTurn;
		skillDuration.text = durationTurn;
		DialogManager.ShowDialogAtName("SkillData", true ,true);
	}

	/// <summary>
	/// ロック画像を表示する時に呼び出されるメソッド
	/// </summary>
	/// <param name="isLock">ロックするかどうか</param>
	private void SetLockImage(bool isLock) {

		if (isLock) {
			// The status image and the button's normal sprite always get the same sprite name.
			lockImage.spriteName = lockBtn.normalSprite = "btn_protect_on";
		} else {
			lockImage.spriteName = lockBtn.normalSprite = "btn_protect_off";
		}
	}
}
