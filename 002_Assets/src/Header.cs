/*
 * Draws the player header: money, gold, name, stamina (St) and PvP stamina (Bp) with gauges, a
 * level gauge, and recovery countdowns. Start asks for the player level master, and LoadMasterData
 * polls the cache until it is ready. It then stores the list and calls SetParamWithUpdateUser,
 * which fetches the user and passes it to SetParam. After that, Update re-applies SetParam
 * whenever the shared ComManager raises its isUserUpdated flag. Gauge changes after the first one
 * are animated by MoveStGauge and MoveBpGauge. Both read the target rates and cached totals that
 * SetParam writes.
 */
using Assets.script.Library;
using Ixvorio.GProject.Client.Models;
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class Header : MonoBehaviour
{
	[SerializeField]
	private UILabel moneyLabel;

	[SerializeField]
	private UILabel goldLabel;

	[SerializeField]
	private UILabel nameLabel;

	[SerializeField]
	private UILabel staminaLabel;

	public UILabel pvpStaminaLabel;

	[SerializeField]
	private UILabel levelLabel;

	public UISprite levelGauge;

	public GameObject levelArrow;

	public string overStLabelColor;

	public string overBpLabelColor;

	public UILabel[] staminaInfoLabel;

	public UILabel[] bpInfoLabel;

	public GameObject expInfo;

	public UILabel[] expInfoLabel;

	public GameObject infoClose;

	public bool isDrawPvp;

	public GameObject stParentObj;

	public UISprite stGauge;

	public GameObject stMaxEffect;

	public GameObject bpParentObj;

	public UISprite bpGauge;

	public GameObject bpMaxEffect;

	public GameObject underLvObj;

	public GameObject[] overLvObj;

	public float gaugeMoveRate = 0.005f;

	/// <summary>
	/// Target fill for the St gauge, kept within 0..1. A negative value means SetParam has not run
	/// yet, so the first call snaps the gauge to its value instead of animating.
	/// </summary>
	private float stRateTo = -1f;

	private float bpRateTo = -1f;

	private PlayerLevelMaster[] playerLevelMasterList;

	/// <summary>
	/// The current and max St and Bp values cached by the last SetParam. MoveStGauge, MoveBpGauge,
	/// SetStText, SetBpText and the getters read them.
	/// </summary>
	private int currentMaxSt;

	private int currentUserSt;

	private int currentMaxBp;

	private int currentUserBp;

	public void Awake()
	{
	}

	public void SetParam(User user)
	{
		UserStatus status = user.UserStatus;
		if (status == null)
		{
			return;
		}
		UnityUtil.SetTextIfNotNull(this.moneyLabel, string.Empty + status.MoneyPoint);
		UnityUtil.SetTextIfNotNull(this.goldLabel, string.Empty + status.GoldPoint);
		UnityUtil.SetTextIfNotNull(this.nameLabel, user.Name);
		// OverSt is counted, so the rate can exceed 1. For example, St 45 plus OverSt 10 over
		// MaxSt 50 gives 1.1, so the label is wrapped in an NGUI colour tag using overStLabelColor
		// and the gauge is clamped to 1.
		float stRate = (float)(status.St + status.OverSt) / (float)status.MaxSt;
		UnityUtil.SetTextIfNotNull(this.staminaLabel, (stRate <= 1f) ? string.Format("{0} / {1}", status.St + status.OverSt, status.MaxSt) : string.Format("[{2}]{0}[-] / {1}", status.St + status.OverSt, status.MaxSt, this.overStLabelColor));
		if (this.stRateTo < 0f)
		{
			this.stGauge.fillAmount = ((stRate <= 1f) ? stRate : 1f);
			this.stRateTo = this.stGauge.fillAmount;
		}
		else
		{
			this.stRateTo = ((stRate > 1f) ? 1f : stRate);
			if (this.stRateTo != this.stGauge.fillAmount)
			{
				// Starts a new animation toward the rate just set. Passing -1000 tells MoveStGauge
				// to keep stRateTo as it is.
				base.StartCoroutine(this.MoveStGauge(-1000));
			}
		}
		// The max effect shows at exactly full as well as when over the max.
		this.stMaxEffect.SetActive(stRate >= 1f);
		// The whole PvP section runs only when pvpStaminaLabel is assigned. In that case bpGauge
		// and bpMaxEffect are used without null checks.
		if (this.pvpStaminaLabel != null)
		{
			float bpRate = (float)(status.PvpSt + status.OverPvpSt) / (float)status.MaxPvpSt;
			UnityUtil.SetTextIfNotNull(this.pvpStaminaLabel, (bpRate <= 1f) ? string.Format("{0} / {1}", status.PvpSt + status.OverPvpSt, status.MaxPvpSt) : string.Format("[{2}]{0}[-] / {1}", status.PvpSt + status.OverPvpSt, status.MaxPvpSt, this.overBpLabelColor));
			if (this.bpRateTo < 0f)
			{
				this.bpGauge.fillAmount = ((bpRate <= 1f) ? bpRate : 1f);
				this.bpRateTo = this.bpGauge.fillAmount;
			}
			else
			{
				this.bpRateTo = ((bpRate > 1f) ? 1f : bpRate);
				if (this.bpRateTo != this.bpGauge.fillAmount)
				{
					base.StartCoroutine(this.MoveBpGauge(-1000));
				}
			}
			this.bpMaxEffect.SetActive(bpRate >= 1f);
		}
		// Re-applies the stored St/Bp display mode, so a refresh keeps whichever group
		// ChangeStaminaDraw last chose.
		this.ChangeStaminaDraw(this.isDrawPvp);
		// These are cached before the level checks, so the early returns below still leave the
		// totals current.
		this.currentUserSt = status.St + status.OverSt;
		this.currentMaxSt = status.MaxSt;
		this.currentUserBp = status.PvpSt + status.OverPvpSt;
		this.currentMaxBp = status.MaxPvpSt;
		// The level and timer part needs the master list from LoadMasterData. Calls made before it
		// arrives stop here, leaving level, timers and the level-gated objects untouched.
		if (this.playerLevelMasterList == null || this.levelGauge == null)
		{
			return;
		}
		PlayerLevelMaster[] source = Enumerable.ToArray<PlayerLevelMaster>(Enumerable.Where<PlayerLevelMaster>(this.playerLevelMasterList, (PlayerLevelMaster x) => x.Level == user.Level));
		if (!Enumerable.Any<PlayerLevelMaster>(source))
		{
			return;
		}
		PlayerLevelMaster playerLevelMaster = Enumerable.First<PlayerLevelMaster>(source);
		// The user counts as max level when their row's Level is at least the Level of the last
		// row in list order.
		bool isMaxLevel = Enumerable.Last<int>(Enumerable.Select<PlayerLevelMaster, int>(this.playerLevelMasterList, (PlayerLevelMaster x) => x.Level)) <= playerLevelMaster.Level;
		int expPerLevel = playerLevelMaster.ExpAdd;
		UnityUtil.SetTextIfNotNull(this.levelLabel, isMaxLevel ? "MAX" : user.Level.ToString());
		// Below max level: (Exp - row.Exp) / ExpAdd, so Exp 1250, row.Exp 1000 and ExpAdd 500 give
		// 0.5. At max level, OverExp cycles through ExpAdd instead: OverExp 1200 with ExpAdd 500
		// gives 200/500, which is 0.4.
		this.levelGauge.fillAmount = (isMaxLevel ? ((float)(status.OverExp % expPerLevel) / (float)expPerLevel) : ((float)(status.Exp - playerLevelMaster.Exp) / (float)playerLevelMaster.ExpAdd));
		if (this.levelArrow != null)
		{
			// Turns the arrow clockwise in proportion to the fill, so a fill of 0.5 gives -180
			// degrees.
			this.levelArrow.transform.SetLocalEulerAnglesZ(-this.levelGauge.fillAmount * 360f);
		}
		UnityUtil.SetTextIfNotNull(this.expInfoLabel[0], string.Format("{0}", playerLevelMaster.Level));
		if (isMaxLevel)
		{
			UnityUtil.SetTextIfNotNull(this.expInfoLabel[1], string.Format("{0}/{1}", status.OverExp % expPerLevel, expPerLevel));
		}
		else
		{
			UnityUtil.SetTextIfNotNull(this.expInfoLabel[1], string.Format("{0}/{1}", status.Exp - playerLevelMaster.Exp, playerLevelMaster.ExpAdd));
		}
		// When stamina is full or over, both countdowns read zero.
		if (status.St + status.OverSt >= status.MaxSt)
		{
			UnityUtil.SetTextIfNotNull(this.staminaInfoLabel[0], string.Format("00:00:00", new object[0]));
			UnityUtil.SetTextIfNotNull(this.staminaInfoLabel[1], string.Format("00:00:00", new object[0]));
		}
		else
		{
			// Server time is turned into Unix seconds: ticks since 1970 divided by 10,000,000. The
			// time to the next point is LastStRecoverTime + 300 - now.
			int stRecoverSeconds = 300;
			long serverUnixTicks = new DateTime(1970, 1, 1).Ticks;
			serverUnixTicks = user.CurrentServerTime.Ticks - serverUnixTicks;
			long secondsToNextSt = status.LastStRecoverTime + (long)stRecoverSeconds - serverUnixTicks / 10000000L;
			UnityUtil.SetTextIfNotNull(this.staminaInfoLabel[0], string.Format("{0:D2}:{1:D2}:{2:D2}", secondsToNextSt / 3600L, secondsToNextSt / 60L % 60L, secondsToNextSt % 60L));
			// Adds a full interval for each remaining missing point after the next one. With MaxSt
			// 50, current 47 and 120 s to the next point, this gives 120 + 2 × 300 = 720 s, shown
			// as "00:12:00".
			long secondsToFullSt = secondsToNextSt + (long)((status.MaxSt - status.St - status.OverSt - 1) * stRecoverSeconds);
			UnityUtil.SetTextIfNotNull(this.staminaInfoLabel[1], string.Format("{0:D2}:{1:D2}:{2:D2}", secondsToFullSt / 3600L, secondsToFullSt / 60L % 60L, secondsToFullSt % 60L));
		}
		// From level 5 the overLvObj parts replace underLvObj, and the Bp countdowns are filled
		// in. Below level 5 the Bp labels are left as they were.
		if (user.Level >= 5)
		{
			foreach (GameObject gameObject in this.overLvObj)
			{
				gameObject.SetActive(true);
			}
			this.underLvObj.SetActive(false);
			if (status.PvpSt + status.OverPvpSt >= status.MaxPvpSt)
			{
				UnityUtil.SetTextIfNotNull(this.bpInfoLabel[0], string.Format("00:00:00", new object[0]));
				UnityUtil.SetTextIfNotNull(this.bpInfoLabel[1], string.Format("00:00:00", new object[0]));
			}
			else
			{
				// Same calculation as for St, but with an 1800-second interval per point.
				int bpRecoverSeconds = 1800;
				long serverUnixTicks = new DateTime(1970, 1, 1).Ticks;
				serverUnixTicks = user.CurrentServerTime.Ticks - serverUnixTicks;
				long secondsToNextBp = status.LastPvpStRecoverTime + (long)bpRecoverSeconds - serverUnixTicks / 10000000L;
				UnityUtil.SetTextIfNotNull(this.bpInfoLabel[0], string.Format("{0:D2}:{1:D2}:{2:D2}", secondsToNextBp / 3600L, secondsToNextBp / 60L % 60L, secondsToNextBp % 60L));
				long secondsToFullBp = secondsToNextBp + (long)((status.MaxPvpSt - status.PvpSt - status.OverPvpSt - 1) * bpRecoverSeconds);
				UnityUtil.SetTextIfNotNull(this.bpInfoLabel[1], string.Format("{0:D2}:{1:D2}:{2:D2}", secondsToFullBp / 3600L, secondsToFullBp / 60L % 60L, secondsToFullBp % 60L));
			}
		}
		else
		{
			foreach (GameObject overLvPart in this.overLvObj)
			{
				overLvPart.SetActive(false);
			}
			this.underLvObj.SetActive(true);
		}
	}

	/// <summary>
	/// Animates the St gauge toward stRateTo by gaugeMoveRate per frame. At 0.005, going from 0.2
	/// to 0.7 takes 100 frames. `to` is in St points: -999..-1 become 0, and -1000 keeps the
	/// current stRateTo. The coroutine finishes once the fill reaches or passes the target,
	/// snapping to it exactly.
	/// </summary>
	public IEnumerator MoveStGauge(int to = -1000)
	{
		if (to < 0 && to > -1000)
		{
			to = 0;
		}
		if (to >= 0 && this.currentMaxSt > 0)
		{
			if (to < this.currentMaxSt)
			{
				// For example, to 30 with max 50 gives a target of 0.6. Any value at or above the
				// max gives 1 and shows the max effect.
				this.stRateTo = (float)to / (float)this.currentMaxSt;
				this.stMaxEffect.SetActive(false);
			}
			else
			{
				this.stRateTo = 1f;
				this.stMaxEffect.SetActive(true);
			}
		}
		for (;;)
		{
			if (this.stRateTo > this.stGauge.fillAmount)
			{
				this.stGauge.fillAmount += this.gaugeMoveRate;
				if (this.stRateTo <= this.stGauge.fillAmount)
				{
					this.stGauge.fillAmount = this.stRateTo;
					yield break;
				}
			}
			else if (this.stRateTo < this.stGauge.fillAmount)
			{
				this.stGauge.fillAmount -= this.gaugeMoveRate;
				if (this.stRateTo >= this.stGauge.fillAmount)
				{
					this.stGauge.fillAmount = this.stRateTo;
					yield break;
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Bp counterpart of MoveStGauge, following the same `to` rules against currentMaxBp, bpRateTo
	/// and bpGauge.
	/// </summary>
	public IEnumerator MoveBpGauge(int to = -1000)
	{
		if (to < 0 && to > -1000)
		{
			to = 0;
		}
		if (to >= 0 && this.currentMaxBp > 0)
		{
			if (to < this.currentMaxBp)
			{
				this.bpRateTo = (float)to / (float)this.currentMaxBp;
				this.bpMaxEffect.SetActive(false);
			}
			else
			{
				this.bpRateTo = 1f;
				this.bpMaxEffect.SetActive(true);
			}
		}
		for (;;)
		{
			if (this.bpRateTo > this.bpGauge.fillAmount)
			{
				this.bpGauge.fillAmount += this.gaugeMoveRate;
				if (this.bpRateTo <= this.bpGauge.fillAmount)
				{
					this.bpGauge.fillAmount = this.bpRateTo;
					yield break;
				}
			}
			else if (this.bpRateTo < this.bpGauge.fillAmount)
			{
				this.bpGauge.fillAmount -= this.gaugeMoveRate;
				if (this.bpRateTo >= this.bpGauge.fillAmount)
				{
					this.bpGauge.fillAmount = this.bpRateTo;
					yield break;
				}
			}
			yield return null;
		}
	}

	public void Start()
	{
		// Only requests the load. LoadMasterData polls the cache until the data is ready.
		SceneManager.sceneManager.Comon.LoadMaster<PlayerLevelMaster>("player_level_master");
		base.StartCoroutine(this.LoadMasterData(null));
	}

	public void SetParamWithUpdateUser(bool isLoading = true)
	{
		SceneManager.ComManager.UpdateUser(isLoading, new Action<User>(this.SetParam), null);
	}

	/// <summary>
	/// Each frame while the master is not ready, a cache error is reset, loading is hidden, and a
	/// one-button dialog is shown whose button switches to scene "6". Polling then continues.
	/// </summary>
	private IEnumerator LoadMasterData(Action onFinish = null)
	{
		while (!Cache.IsPrepared(new string[]
		{
			"player_level_master"
		}))
		{
			if (Cache.HasError)
			{
				Cache.ResetError();
				SceneManager.sceneController.DisableLoading(true);
				DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。", delegate
				{
					SceneManager.sceneController.DisableLoading(true);
					SceneManager.sceneController.SetNextScene("6");
				}, null, true, "はい");
			}
			yield return null;
		}
		this.playerLevelMasterList = Cache.GetMaster<PlayerLevelMaster>("player_level_master");
		this.SetParamWithUpdateUser(true);
		if (onFinish != null)
		{
			onFinish();
		}
		yield break;
	}

	public void Update()
	{
		// The flag is cleared after use, so each user update is applied once.
		if (SceneManager.ComManager.isUserUpdated)
		{
			this.SetParam(SceneManager.ComManager.User);
			SceneManager.ComManager.isUserUpdated = false;
		}
	}

	public int GetCurrentHeaderSt()
	{
		return this.currentUserSt;
	}

	public int GetCurrentHeaderBp()
	{
		return this.currentUserBp;
	}

	/// <summary>
	/// Uses the cached max from the last SetParam. This lets callers show a count, including an
	/// over-max count in the over colour, without a new status.
	/// </summary>
	public void SetStText(int num)
	{
		this.staminaLabel.text = ((num <= this.currentMaxSt) ? string.Format("{0} / {1}", num, this.currentMaxSt) : string.Format("[{2}]{0}[-] / {1}", num, this.currentMaxSt, this.overStLabelColor));
	}

	public void SetBpText(int num)
	{
		this.pvpStaminaLabel.text = ((num <= this.currentMaxBp) ? string.Format("{0} / {1}", num, this.currentMaxBp) : string.Format("[{2}]{0}[-] / {1}", num, this.currentMaxBp, this.overBpLabelColor));
	}

	public void SetGoldPointText(int num)
	{
		this.goldLabel.text = string.Empty + num;
	}

	public void SetMoneyText(long num)
	{
		this.moneyLabel.text = string.Empty + num;
	}

	public void OnClickExpInfo()
	{
		this.expInfo.SetActive(true);
		this.infoClose.SetActive(true);
	}

	public void OnClickInfoClose()
	{
		this.expInfo.SetActive(false);
		this.infoClose.SetActive(false);
	}

	/// <summary>
	/// Shows either the St group or the Bp group and hides the other. The mode is stored so later
	/// SetParam calls keep it. The PvP objects are null-checked here, but staminaLabel is not.
	/// </summary>
	public void ChangeStaminaDraw(bool isPvp = false)
	{
		this.isDrawPvp = isPvp;
		if (!isPvp)
		{
			this.staminaLabel.gameObject.SetActive(true);
			if (this.stParentObj != null)
			{
				this.stParentObj.SetActive(true);
			}
			if (this.pvpStaminaLabel != null)
			{
				this.pvpStaminaLabel.gameObject.SetActive(false);
			}
			if (this.bpParentObj != null)
			{
				this.bpParentObj.SetActive(false);
			}
		}
		else
		{
			this.staminaLabel.gameObject.SetActive(false);
			if (this.stParentObj != null)
			{
				this.stParentObj.SetActive(false);
			}
			if (this.pvpStaminaLabel != null)
			{
				this.pvpStaminaLabel.gameObject.SetActive(true);
			}
			if (this.bpParentObj != null)
			{
				this.bpParentObj.SetActive(true);
			}
		}
	}
}
