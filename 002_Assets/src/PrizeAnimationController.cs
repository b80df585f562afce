/*
 * Plays the battle result screen for a mission or PvP. A StartAnimations overload stores the prize
 * data, sets the level label, shows the win or lose message with its sound, and schedules the
 * prize count-up. StartPrizeAnimation chooses the values and chains iTween count-ups, each a fixed
 * interval after the previous non-zero one, with steps going to the Update…Label methods.
 * ResetMessageAnimation and StartPointNameAnimation replay the message and point-name tweens.
 */
using UnityEngine;



public class PrizeAnimationController : MonoBehaviour {
	[SerializeField] private Header header;

	[SerializeField] private GameObject winMessage;
	[SerializeField] private GameObject loseMessage;
	[SerializeField] private GameObject pointNameObj;

	[SerializeField] private UILabel stLabel;
	[SerializeField] private UILabel moneyLabel;
	[SerializeField] private UILabel goldPointLabel;
	[SerializeField] private UILabel moneyLabelDestroyBonus;
	[SerializeField] private UILabel userExpLabel;
	[SerializeField] private UILabel userLevelLabel;

	[SerializeField] private float messageAnimDeray;
	[SerializeField] private float prizeAnimDeray;

	/// <summary>
	/// The result type is told apart by null checks on these, with PvP taking priority in
	/// ResetMessageAnimation.
	/// </summary>
	CommunicationDataController.MissionPrizeInfo missionPrizeInfo;
	CommunicationDataController.PvpPrizaInfo pvpPrizeInfo;

	/// <summary>
	/// The last money value shown; the destroy-bonus count-up starts from it.
	/// </summary>
	private long moneyValueForTween;
	private long destroyBonusMoney;


	public void Start()
	{

	}

	public void Update()
	{
	}


	public void StartAnimations(CommunicationDataController.MissionPrizeInfo prizeInfo, long destroyBonusMoney)
	{
		this.missionPrizeInfo = prizeInfo;
		this.userLevelLabel.text = string.Empty + prizeInfo.afterLevel;

		this.StartMessageAnimation(prizeInfo.isWin);

		this.destroyBonusMoney = destroyBonusMoney;
		// The bonus text stays empty unless the bonus is positive.
		this.moneyLabelDestroyBonus.text =  destroyBonusMoney > 0 ? "破壊神モードランクボーナス！\n + " + destroyBonusMoney : string.Empty;


		this.Invoke("StartMessageAnimation", messageAnimDeray);
		this.Invoke("StartPrizeAnimation", prizeAnimDeray);
	}

	public void StartAnimations(CommunicationDataController.PvpPrizaInfo prizeInfo)
	{
		this.pvpPrizeInfo = prizeInfo;
		this.userLevelLabel.text = string.Empty + prizeInfo.afterLevle;

		this.StartMessageAnimation(prizeInfo.isWin);

		// PvP has no destroy bonus, so the bonus label is cleared and the bonus count-up below is
		// skipped.
		destroyBonusMoney = 0;
		this.moneyLabelDestroyBonus.text =  destroyBonusMoney > 0 ? "破壊神モードランクボーナス！\n + " + destroyBonusMoney : string.Empty;


		this.Invoke("StartMessageAnimation", messageAnimDeray);
		this.Invoke("StartPrizeAnimation", prizeAnimDeray);
	}


	#region Message Animation

	public void StartMessageAnimation(bool isWin)
	{
		if (isWin)
		{
			SoundManager.Instance.PlaySE("60001");
		}
		else
		{
			SoundManager.Instance.PlaySE("60002");
		}

		winMessage.SetActive(isWin);
		loseMessage.SetActive(!isWin);
	}

	public void ResetMessageAnimation()
	{
		bool isWin = pvpPrizeInfo != null ? pvpPrizeInfo.isWin : missionPrizeInfo.isWin;
        if (isWin)
		{
			winMessage.SetActive(true);

                  var winTweens = winMessage.GetComponentsInChildren<UITweener>(true);
			foreach(var tween in winTweens)
			{

				tween.ResetToBeginning();
				tween.enabled = true;
				tween.PlayForward();
			}

                  var winSprites = winMessage.GetComponentsInChildren<UISprite>(true);
			foreach(var sprite in winSprites)
			{
				sprite.alpha = 0;
			}


		}
		else
		{
			loseMessage.SetActive(true);

                  var loseTweens = loseMessage.GetComponentsInChildren<UITweener>(true);
			foreach(var tween in loseTweens)
			{

				tween.ResetToBeginning();
				tween.enabled = true;
				tween.PlayForward();

			}

		}
	}

	#endregion




	public void StartPointNameAnimation()
	{
		this.pointNameObj.SetActive(true);

		this.winMessage.SetActive(false);
		this.loseMessage.SetActive(false);

        var tweens = pointNameObj.GetComponentsInChildren<UITweener>(true);
		foreach(var tween in tweens)
		{
            tween.ResetToBeginning();
			tween.enabled = true;
            tween.PlayForward();
		}
		// The x position is set after the tweens are restarted.
		this.pointNameObj.transform.SetLocalPositionX(-640);
	}



	private void StartPrizeAnimation()
	{
		long st = 0;
		long money = 0;
		long goldPoint = 0;
		long userExp = 0;

		if(missionPrizeInfo != null)
		{
			bool isWin = missionPrizeInfo.isWin;

			if (isWin)
			{
				st = missionPrizeInfo.getSt;
				money = missionPrizeInfo.getMoney;
				goldPoint = missionPrizeInfo.getGoldPoint;
				userExp = missionPrizeInfo.getUserExp;
			}
			else
			{
				// A lost mission shows 5% of the money, truncated: 1000 gives 50, and 19 gives 0,
				// which skips the money count-up.
				money = (long)(missionPrizeInfo.getMoney * 0.05f);
			}
		}
		else
		{
			// PvP results count up only user exp.
			st = 0;
			money = 0;
			goldPoint = 0;
			userExp = pvpPrizeInfo.userExp;
		}

		float countUpTime = 0.5f;
		float intervalTime = 0.3f;
		int counter = 0;

        // The count-up sound plays once, whichever values are non-zero.
        PlayCountUpSE();

		// counter holds the number of tweens already scheduled, so zero values leave no gap: with
		// st, money and goldPoint non-zero they start at 0, 0.3 and 0.6 seconds.
		if (st > 0)
		{
			iTween.ValueTo(base.gameObject, iTween.Hash("from", 0, "to", (float)st, "time", countUpTime, "onupdate", "UpdateSTLabel"));
			counter ++;
		}

		if (money > 0)
		{
			iTween.ValueTo(base.gameObject, iTween.Hash("from", 0, "to", (float)money, "time", countUpTime, "delay", intervalTime * counter, "onupdate", "UpdateMoneyLabel"));
			counter ++;
		}

		if (destroyBonusMoney > 0)
		{
			// The start value is read when this method runs, not when the delayed tween begins.
			// The tween then counts to money plus bonus.
			iTween.ValueTo(base.gameObject, iTween.Hash("from", (float)moneyValueForTween, "to", (float)(money + destroyBonusMoney), "time", countUpTime,"delay", intervalTime * counter,  "onupdate", "UpdateMoneyLabel"));
			TweenScale tween =  TweenScale.Begin(this.moneyLabel.gameObject ,0.2f, GameConst.VEC3_ONE);
			tween.from = new Vector3(1.5f, 1.5f, 1);
			tween.ignoreTimeScale = false;
			// With counter 1 the scale starts at 0.3 × 2 − 0.2 = 0.4 seconds, shrinking the money
			// label from 1.5 toward GameConst.VEC3_ONE over 0.2 seconds.
			tween.delay = (intervalTime * (counter + 1)) - 0.2f;

			this.moneyLabelDestroyBonus.gameObject.SetActive(true);

			counter ++;
		}

		if (goldPoint > 0)
		{
			iTween.ValueTo(base.gameObject, iTween.Hash("from", 0, "to", (float)goldPoint, "time", countUpTime,"delay", intervalTime * counter,  "onupdate", "UpdateGoldPointLabel"));
			counter ++;
		}

		if ( userExp > 0)
		{
			// The user exp count-up is always last, and its end calls StartPrizeToHeaderAnimation;
			// without exp that call is made at once.
			iTween.ValueTo(base.gameObject, iTween.Hash("from", 0, "to", (float)userExp, "time", countUpTime, "delay", intervalTime * counter, "onupdate", "UpdateUserExpLabel", "oncomplete", "StartPrizeToHeaderAnimation", "oncompletetarget", base.gameObject));
		}
		else
		{
			this.StartPrizeToHeaderAnimation();
		}
	}

    #region 以下活性化すると音が出る
	private void PlayCountUpSE()
	{
		SoundManager.Instance.PlaySE("60004");
	}

	public void StartPrizeToHeaderAnimation()
	{
		//ヘッダーを撤去したため、挙動をごっそり削除
	}
	#endregion


	/// <summary>
	/// Values are truncated to whole numbers, and the shown money is kept for the bonus count-up.
	/// </summary>
	public void UpdateMoneyLabel(float value)
	{
		this.moneyValueForTween = (long)value;
		this.moneyLabel.text = string.Empty + (long)value;
	}

	public void UpdateGoldPointLabel(float value)
	{
		this.goldPointLabel.text = string.Empty + (long)value;
	}

	public void UpdateSTLabel(float value)
	{
		this.stLabel.text = string.Empty + (long)value;
	}

	public void UpdateUserExpLabel(float value)
	{
		this.userExpLabel.text = "+" + (long)value;
	}



}
