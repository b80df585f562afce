/*
 * Runs a tap-to-destroy mini-game: the player's monster attacks a target whose health and defence
 * are rolled from master data, or set to fixed values in the download variant. Each tap deals
 * randomised damage, and the target's picture, a progress gauge and shake feedback follow the
 * health that remains. Initialize or InitializeForDownload must run before any tap so that the
 * target, stats, timer and status are set. After that, OnToutch lowers health, CountDownTimer
 * lowers the timer, and CheckFeverStatus turns either one reaching zero into a single lasting
 * result. The target is drawn either as a region of a texture atlas looked up through a UV map, or
 * as one of several sprites, one per damage level.
 */
using System.Collections;
using System.Collections.Generic;
using Ixvorio.GProject.Client.Models;
using UnityEngine;

public class FeverModeController : MonoBehaviour
{
	// The answer of CheckFeverStatus for which DownloadDestroyController counts no win: the target
	// still stands. The mini-game never counts its timer down, so its only other answer is 1.
	public static class GameOption
	{
		public const int GameOver = 0;
	}

	[SerializeField]
	private GameObject[] collectObejcts;

	[SerializeField]
	private Transform viewTransForm;

	[SerializeField]
	private GameObject targetObject;

	[SerializeField]
	private UILabel time;

	[SerializeField]
	private Shake shake;

	[SerializeField]
	private float attackParam;

	[SerializeField]
	private float targetObjectHealthParam;

	[SerializeField]
	private float targetObjectMaxHealthParam;

	[SerializeField]
	private float targetObjectDefenceParam;

	[SerializeField]
	private DestroyRewardDialog destrowRewordDialog;

	[SerializeField]
	private UIButton btnFever;

	[SerializeField]
	private GameObject gauge;

	[SerializeField]
	private UILabel percentLabel;

	[SerializeField]
	private GameObject tapIcon;

	/// <summary>
	/// Seconds left. CountDownTimer stops it at zero, and zero makes CheckFeverStatus report a
	/// timeout.
	/// </summary>
	private float timer = 9999f;

	private UITexture targetObjectTexture;

	/// <summary>
	/// Tint for a hit flash: OnToutch applies it, then tweens back to norColor over one second.
	/// </summary>
	private Color damageColor = new Color(1f, 0f, 0.2f, 1f);

	private Color norColor = new Color(1f, 1f, 1f, 1f);

	private bool feverEnable;

	private float timeLimit;

	/// <summary>
	/// Pairs of lower and upper rate bounds, one pair per rank: rank 0 uses 0.56–0.7, rank 1 uses
	/// 0.8–1.0 and rank 2 uses 0.96–1.2 of the master value.
	/// </summary>
	private float[] targetHealthRateArray = new float[6] { 0.56f, 0.7f, 0.8f, 1f, 0.96f, 1.2f };

	private float[] targetDefenceRateArray = new float[6] { 0.56f, 0.7f, 0.8f, 1f, 0.96f, 1.2f };

	private Dictionary<string, Rect> uvMap;

	private Script_SpriteStudio_PartsRoot sSKaiju;

	private DestroyObjectMaster destroyObjectMaster;

	private int clearRank;

	/// <summary>
	/// 0 while running, 1 after the target is destroyed, -1 after time runs out. Once non-zero it
	/// stays that way until InitializeForDownload sets it back to 0; Initialize does not reset it.
	/// </summary>
	private int status;

	private CommunicationDataController.DestroyModeInfo destroyModeInfo;

	private GameObject sSObj;

	private string targetObjectName = string.Empty;

	/// <summary>
	/// Damage level whose picture is shown, from 1 (intact) to 4. OnToutch compares against it, so
	/// the picture and the strong shake change only when the level moves.
	/// </summary>
	private int currentDamageLevel = 1;

	/// <summary>
	/// Stops a new attack animation from starting until the current one's end callback has run.
	/// </summary>
	private bool isOnAttackAnimation;

	[SerializeField]
	private GameObject[] targetArrayForDownLoad;

	[SerializeField]
	private GameObject targetsParent;

	[SerializeField]
	private TweenPosition gaugeTween;

	[SerializeField]
	private TweenPosition iconTween;

	/// <summary>
	/// damageSum and attackNum add up over all taps; neither initialiser resets them.
	/// </summary>
	public float damageSum { get; set; }

	public int attackNum { get; set; }

	public void Awake()
	{
	}

	public void Start()
	{
	}

	/// <summary>
	/// Sets up a normal run. The monster is built inside the master-dictionary callback, so it can
	/// appear after this method returns. The atlas and UV map must be assigned before
	/// ChangeTargetObjectTex(1) reads the map, and destroyObjectMaster must be set before
	/// SetupObjectParam reads its HP and defence.
	/// </summary>
	public void Initialize(long leaderMonsterId, int leaderMonsterAttackParam, CommunicationDataController.DestroyModeInfo destroyInfo, Texture2D atlas, Dictionary<string, Rect> map)
	{
		destroyModeInfo = destroyInfo;
		destroyObjectMaster = destroyModeInfo.destroyObjectMaster;
		SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary(delegate(Dictionary<long, KaijuMaster> kaiju)
		{
			MakeMonsterObjectsFromPrefab(leaderMonsterId, kaiju);
		});
		// Base key into the UV map; ChangeTargetObjectTex appends "_" and the damage level to it.
		targetObjectName = string.Empty + destroyInfo.destroyObjectMaster.ImageName;
		targetObjectTexture = targetObject.GetComponent<UITexture>();
		targetObjectTexture.mainTexture = atlas;
		uvMap = map;
		ChangeTargetObjectTex(1);
		attackParam = leaderMonsterAttackParam;
		timer = (timeLimit = destroyModeInfo.time);
		SetupObjectParam();
		shake.AutoStart = false;
		feverEnable = true;
		if (gauge != null && percentLabel != null)
		{
			gauge.transform.SetLocalScaleX(0f);
			percentLabel.text = "0%";
		}
	}

	/// <summary>
	/// Sets up the download variant with a monster passed in rather than loaded. Every entry tween
	/// restarts from its first frame, and the target gets fixed stats: attack 500, HP 50000 times a
	/// rolled rate, and no defence. Status and the attack lock are cleared, so a finished run can
	/// be played again.
	/// </summary>
	public void InitializeForDownload(GameObject gidoGodz)
	{
		sSObj = gidoGodz;
		TweenPosition monsterTween = sSObj.GetComponent<TweenPosition>();
		monsterTween.ResetToBeginning();
		monsterTween.enabled = true;
		monsterTween.PlayForward();
		TweenPosition targetsTween = targetsParent.GetComponent<TweenPosition>();
		targetsTween.ResetToBeginning();
		targetsTween.enabled = true;
		targetsTween.PlayForward();
		sSKaiju = sSObj.GetComponentInChildren<Script_SpriteStudio_PartsRoot>();
		targetObjectName = "d_obj0003";
		ChangeTargetObjectTex(1);
		attackParam = 500f;
		SetupObjectParamForDownload();
		// At this value the timeout branch of CheckFeverStatus needs 999999 seconds of
		// CountDownTimer calls to be reached.
		timer = 999999f;
		shake.AutoStart = false;
		feverEnable = true;
		status = 0;
		isOnAttackAnimation = false;
		gauge.transform.SetLocalScaleX(0f);
		percentLabel.text = "0%";
		gaugeTween.ResetToBeginning();
		gaugeTween.enabled = true;
		gaugeTween.PlayForward();
		iconTween.ResetToBeginning();
		iconTween.enabled = true;
		iconTween.PlayForward();
	}

	public void ActivateDestroyButton()
	{
		btnFever.isEnabled = true;
		btnFever.enabled = true;
	}

	/// <summary>
	/// Starts a one-second fade of the shown sprite to transparent; ChangeTargetActiveForDownload
	/// puts alpha back to 1 when a sprite is shown again.
	/// </summary>
	public void HideTargetForDownloadWithFadeout()
	{
		UISprite currentTargetSpriteForDownload = GetCurrentTargetSpriteForDownload();
		TweenAlpha tweenAlpha = TweenAlpha.Begin(currentTargetSpriteForDownload.gameObject, 1f, 0f);
	}

	private void HideTargetForDownload()
	{
		foreach (GameObject target in targetArrayForDownLoad)
		{
			target.SetActive(false);
		}
	}

	/// <summary>
	/// Damage level 1 maps to index 0. An index past the array leaves the current sprite as it is.
	/// </summary>
	private void ChangeTargetActiveForDownload(int idx)
	{
		if (idx < targetArrayForDownLoad.Length)
		{
			HideTargetForDownload();
			targetArrayForDownLoad[idx].SetActive(true);
			targetArrayForDownLoad[idx].GetComponent<UISprite>().alpha = 1f;
		}
	}

	public void Initialize()
	{
		destroyModeInfo = null;
		feverEnable = false;
	}

	/// <summary>
	/// Weighted random pick. The weights become running totals: for example, weights 3 and 1 give
	/// thresholds 0, 3, 4, so a roll of 0–2 picks the first entry and a roll of 3 picks the second.
	/// The chosen weight entry's id is then looked up in destroyObjects; no match, or a total
	/// weight of 0, returns null.
	/// </summary>
	private DestroyObjectMaster SelectDestroyObject(DestroyObjectWeightMaster[] weightMasters, DestroyObjectMaster[] destroyObjects)
	{
		int totalWeight = 0;
		int[] thresholds = new int[weightMasters.Length + 1];
		thresholds[0] = 0;
		int index = 1;
		foreach (DestroyObjectWeightMaster destroyObjectWeightMaster in weightMasters)
		{
			totalWeight += destroyObjectWeightMaster.Weight;
			thresholds[index] = totalWeight;
			index++;
		}
		// The upper bound is exclusive, so the roll lies in 0 to totalWeight-1 and falls into
		// exactly one band whenever totalWeight is positive.
		int roll = Random.Range(0, totalWeight);
		index = 0;
		while (index < thresholds.Length - 1)
		{
			if (thresholds[index] <= roll && roll < thresholds[index + 1])
			{
				foreach (DestroyObjectMaster destroyObject in destroyObjects)
				{
					if (weightMasters[index].DestroyObjectMasterId == destroyObject.DestroyObjectMasterId)
					{
						return destroyObject;
					}
				}
			}
			index++;
		}
		return null;
	}

	public void SetFeverCameraActive(bool b)
	{
		viewTransForm.parent.gameObject.SetActive(b);
	}

	/// <summary>
	/// Loads the leader's prefab by path and instantiates it right away; the rest of the setup
	/// waits in WaitCreate until the SpriteStudio root is present.
	/// </summary>
	private GameObject MakeMonsterObjectsFromPrefab(long leaderMonsterId, Dictionary<long, KaijuMaster> kaijuMasters)
	{
		string path = string.Empty;
		path = MonsterController.GetKaijuPath(leaderMonsterId, kaijuMasters);
		ResourceRequest resourceRequest = Resources.LoadAsync(path);
		sSObj = (GameObject)Object.Instantiate(resourceRequest.asset);
		StartCoroutine(WaitCreate(sSObj));
		return sSObj;
	}

	/// <summary>
	/// Polls once per frame. When the root is found, the monster is parented under viewTransForm,
	/// mirrored on X at 1.9 scale, and given a position adjuster that is handed the new parent,
	/// which is why parenting happens first.
	/// </summary>
	private IEnumerator WaitCreate(GameObject SSObj)
	{
		while (SSObj.GetComponentInChildren<Script_SpriteStudio_PartsRoot>() == null)
		{
			yield return null;
		}
		sSKaiju = sSObj.GetComponentInChildren<Script_SpriteStudio_PartsRoot>();
		sSObj.layer = 9;
		Transform transform = sSObj.transform;
		transform.parent = viewTransForm;
		transform.SetLocalScale(-1.9f, 1.9f, 1f);
		KaijuPositionAdjuster kaijuPositionAdjuster = (KaijuPositionAdjuster)sSObj.AddComponent("KaijuPositionAdjuster");
		kaijuPositionAdjuster.SSObject = SSObj;
		kaijuPositionAdjuster.KaijuParent = SSObj.transform.parent.gameObject;
	}

	/// <summary>
	/// In atlas mode, used when Initialize cached a UITexture, level 3 for example selects the UV
	/// rect under the key name_3, which must exist in the map. Otherwise the download sprite for
	/// that level is shown.
	/// </summary>
	private void ChangeTargetObjectTex(int damageLevel)
	{
		if (targetObjectTexture != null)
		{
			targetObjectTexture.uvRect = uvMap[targetObjectName + "_" + damageLevel];
		}
		else if (targetArrayForDownLoad != null)
		{
			ChangeTargetActiveForDownload(damageLevel - 1);
		}
	}

	/// <summary>
	/// incidence is a percentage. The roll is 1–100, so incidence 30 keeps fever on for about 30
	/// rolls in 100 after a clear; without a clear, fever is always enabled.
	/// </summary>
	private bool CheckFeverEnable(bool cleared, int incidence)
	{
		if (cleared)
		{
			int roll = Random.Range(1, 101);
			if (roll > incidence)
			{
				feverEnable = false;
				return feverEnable;
			}
		}
		feverEnable = true;
		return feverEnable;
	}

	/// <summary>
	/// Health is checked before the timer, so a target destroyed in the same frame the timer hits
	/// zero counts as cleared. Finish runs only on the change away from status 0, so repeated calls
	/// do not replay its sound.
	/// </summary>
	public int CheckFeverStatus()
	{
		if (status == 0)
		{
			if (targetObjectHealthParam <= 0f)
			{
				Finish(true);
				status = 1;
				return status;
			}
			if (timer <= 0f)
			{
				Finish(false);
				status = -1;
				return status;
			}
		}
		return status;
	}

	/// <summary>
	/// Both outcomes do the same thing: they stop the button, play the finish sound and move the
	/// battle to its clear-mission state.
	/// </summary>
	private void Finish(bool isClear)
	{
		btnFever.enabled = false;
		SoundManager.Instance.PlaySE("40003");
		BattleController.battleState = BattleController.BATTLE_STATE.CLEAR_MISSION;
	}

	public void HideObjects()
	{
		foreach (GameObject collectObject in collectObejcts)
		{
			collectObject.SetActive(false);
		}
	}

	/// <summary>
	/// Rolls a rank from 0–98: 0–24 gives rank 0 (25 of 99), 25–44 gives rank 1 (20 of 99), and
	/// 45–98 gives rank 2 (54 of 99). HP and defence each draw their own rate from the rank's band;
	/// for example, HP 1000 at rank 1 gives 800–1000 health. Current and max health start out
	/// equal.
	/// </summary>
	private void SetupObjectParam()
	{
		int rankIndex = 0;
		int roll = Random.Range(0, 99);
		if (roll < 25)
		{
			rankIndex = 0;
		}
		else if (roll < 45)
		{
			rankIndex = 1;
		}
		else
		{
			rankIndex = 2;
		}
		int hp = destroyObjectMaster.Hp;
		int defense = destroyObjectMaster.Defense;
		float healthRate = Random.Range(targetHealthRateArray[rankIndex * 2], targetHealthRateArray[rankIndex * 2 + 1]);
		float defenceRate = Random.Range(targetDefenceRateArray[rankIndex * 2], targetDefenceRateArray[rankIndex * 2 + 1]);
		targetObjectHealthParam = (targetObjectMaxHealthParam = (float)hp * healthRate);
		targetObjectDefenceParam = (float)defense * defenceRate;
	}

	/// <summary>
	/// Same rank roll as SetupObjectParam, but on a fixed 50000 HP with zero defence, so a rank 2
	/// target has 48000–60000 health.
	/// </summary>
	private void SetupObjectParamForDownload()
	{
		int rankIndex = 0;
		int roll = Random.Range(0, 99);
		if (roll < 25)
		{
			rankIndex = 0;
		}
		else if (roll < 45)
		{
			rankIndex = 1;
		}
		else
		{
			rankIndex = 2;
		}
		int baseHp = 50000;
		float healthRate = Random.Range(targetHealthRateArray[rankIndex * 2], targetHealthRateArray[rankIndex * 2 + 1]);
		targetObjectHealthParam = (targetObjectMaxHealthParam = (float)baseHp * healthRate);
		targetObjectDefenceParam = 0f;
	}

	public void Update()
	{
	}

	/// <summary>
	/// Stops at zero and shows two integer digits and two decimals, so 7.256 is shown as 07.26.
	/// </summary>
	public void CountDownTimer()
	{
		if (timer > 0f)
		{
			timer -= Time.deltaTime;
			timer = ((timer < 0f) ? 0f : timer);
		}
		time.text = timer.ToString("00.00");
	}

	/// <summary>
	/// Handles one tap. The SpriteStudio root is looked up again if WaitCreate has not cached it
	/// yet. Damage lands on every tap, even while an attack animation is still playing; only the
	/// new animation is skipped in that case.
	/// </summary>
	public void OnToutch()
	{
		if (sSKaiju == null && sSObj != null)
		{
			sSKaiju = sSObj.GetComponentInChildren<Script_SpriteStudio_PartsRoot>();
		}
		SoundManager.Instance.PlaySE("40002");
		if (!isOnAttackAnimation && sSKaiju != null)
		{
			// Picks attack1, attack2 or attack3; a name the animation set lacks falls back to
			// attack1.
			int attackNo = Random.Range(1, 4);
			string animationName = "attack" + attackNo;
			int animationIndex = sSKaiju.AnimationGetIndexNo(animationName);
			animationIndex = ((animationIndex != -1) ? animationIndex : sSKaiju.AnimationGetIndexNo("attack1"));
			sSKaiju.AnimationPlay(animationIndex, 1, -1, 0f, Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
			isOnAttackAnimation = true;
			// When the attack ends, the monster goes back to its 0stand animation and the lock is
			// released.
			sSKaiju.FunctionPlayEnd = delegate
			{
				int standIndex = sSKaiju.AnimationGetIndexNo("0stand");
				sSKaiju.AnimationPlay(standIndex, 0, -1, 0f, Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
				isOnAttackAnimation = false;
				return true;
			};
		}
		// Both random offsets lie in -30 to 30. Damage is attack plus its offset minus defence
		// plus its offset, floored at zero: attack 500, defence 0 and offsets +10 and -5 give 515.
		// Health can drop below zero.
		int attackRandom = Random.Range(-30, 31);
		int defenceRandom = Random.Range(-30, 31);
		float damage = ((attackParam + (float)attackRandom - (targetObjectDefenceParam + (float)defenceRandom) >= 0f) ? (attackParam + (float)attackRandom - (targetObjectDefenceParam + (float)defenceRandom)) : 0f);
		targetObjectHealthParam -= damage;
		damageSum += damage;
		attackNum++;
		// Fraction of health left; it drives both the picture level and the gauge.
		float healthRate = targetObjectHealthParam / targetObjectMaxHealthParam;
		// Feedback waits until the previous shake has finished, so a level change that happens
		// during a shake is shown on a later tap.
		if (shake.isFinished)
		{
			int damageLevel = CheckDamageLevel(healthRate);
			if (damageLevel != currentDamageLevel)
			{
				SoundManager.Instance.PlaySE("30007");
				ChangeTargetObjectTex(damageLevel);
				// The stronger shake settings are set just around this StartShake call and the
				// defaults restored right after, so ordinary hits keep the normal shake.
				shake.ChangeShakeParam(0.4f, 0.1f, 1f, 0f);
				shake.StartShake();
				shake.ChangeToDefaultParam();
				currentDamageLevel = damageLevel;
			}
			else
			{
				shake.StartShake();
			}
		}
		UITexture texture = targetObject.GetComponent<UITexture>();
		UISprite currentTargetSpriteForDownload = GetCurrentTargetSpriteForDownload();
		if (texture != null)
		{
			texture.color = damageColor;
			TweenColor.Begin(targetObject, 1f, norColor);
		}
		else if (currentTargetSpriteForDownload != null)
		{
			currentTargetSpriteForDownload.color = damageColor;
			TweenColor.Begin(currentTargetSpriteForDownload.gameObject, 1f, norColor);
		}
		if (gauge != null && percentLabel != null)
		{
			// Progress is the share of health removed, capped at 1 when health is negative: 12500
			// of 50000 left gives 0.75 and the label 75.00%.
			float progress = ((1f - healthRate <= 1f) ? (1f - healthRate) : 1f);
			percentLabel.text = (progress * 100f).ToString("#0.00") + "%";
			gauge.transform.SetLocalScaleX(progress);
		}
	}

	/// <summary>
	/// Returns the first active download sprite, or null when none is active.
	/// </summary>
	private UISprite GetCurrentTargetSpriteForDownload()
	{
		foreach (GameObject target in targetArrayForDownLoad)
		{
			if (target.activeSelf)
			{
				return target.GetComponent<UISprite>();
			}
		}
		return null;
	}

	/// <summary>
	/// The bands use strict greater-than: exactly 0.75 is level 2, exactly 0.25 is level 4, and any
	/// negative fraction is also level 4.
	/// </summary>
	private int CheckDamageLevel(float per)
	{
		if ((double)per > 0.75)
		{
			return 1;
		}
		if ((double)per > 0.5)
		{
			return 2;
		}
		if ((double)per > 0.25)
		{
			return 3;
		}
		return 4;
	}

	/// <summary>
	/// [0] is 1 when the target was destroyed, [1] is the whole seconds left (truncated), and [2]
	/// is total damage as max minus current health, so max 1000 with health -40 gives 1040.
	/// </summary>
	public int[] GetFeverFinishStatus()
	{
		int[] result = new int[3];
		result[0] = ((targetObjectHealthParam <= 0f) ? 1 : 0);
		result[1] = (int)timer;
		result[2] = (int)(targetObjectMaxHealthParam - targetObjectHealthParam);
		return result;
	}

	public void StartFinishAnim()
	{
		TweenPosition.Begin(tapIcon, 0.7f, new Vector3(0f, -600f, 0f));
	}

	public bool FeverEnable
	{
		get
		{
			return feverEnable;
		}
	}

	public CommunicationDataController.DestroyModeInfo DestroyModeInfo
	{
		get
		{
			return destroyModeInfo;
		}
	}
}
