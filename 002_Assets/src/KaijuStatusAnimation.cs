/*
 * Animates one party kaiju's experience gain. SetUpParam turns the before and after records into
 * levels and per-level gauge fractions, and StartAnimationWithDeray runs the first gauge segment
 * after a delay. Each segment is an iTween that sends steps to SetExpGaugeValue and ends in
 * OnFinishExpTween. That method either raises the level and plays the level-up or level-max
 * effect, or sets the shared isFinisedTween flag. OnFinishLevelUpTween resumes with the next
 * segment.
 */
using UnityEngine;
using Ixvorio.GProject.Client.Models;
using System.Collections.Generic;

public class KaijuStatusAnimation : MonoBehaviour {
	[SerializeField] private UISprite expBar;
	[SerializeField] private UISprite expBarMax;
	[SerializeField] private GameObject levelUpObj;
	[SerializeField] private GameObject levelMaxObj;
	[SerializeField] private UILabel kaijuName;
	[SerializeField] private UILabel expNum;
	[SerializeField] private Vector3 iconPosition;

	private KaijuIcon2 icon;
	private float finishExpValue;
	private float startExpValue;
	private float tweenDeray;
	/// <summary>
	/// Set at the end of SetUpParam; the controller starts no animation until every one reports
	/// standby.
	/// </summary>
	public bool IsStandby {get; set;}
	private bool isFinisedTween;
	private int levelcounter;
	private int startLevel;
	private int finishLevel;
	private int maxLevel;
	private float expGaugeValue;
	private Dictionary<long, long> expMaxsForDisp;
	private UITweener[] levelTweens;



	public void Start() {
		// StartLevelUpTween replays these cached tweens, so Start must have run before any
		// level-up.
		levelTweens = levelUpObj.GetComponents<UITweener>();
	}

	public void Update() {
	
	}


	public bool isAnimationFinish()
	{
		return isFinisedTween;
	}


	/// <summary>
	/// While levelcounter is still at or below finishLevel another segment runs; otherwise the
	/// animation ends.
	/// </summary>
	public void OnFinishLevelUpTween()
	{
		if(levelcounter <= finishLevel)
		{
			this.StartExpGaugeTween();
		}
		else
		{
			isFinisedTween = true;
		}
	}

	public void OnFinishExpTween()
	{
		if(isFinisedTween)
		{
			return;
		}

		// Only a full gauge means a level was gained; a partial value marks the final segment.
		if(expGaugeValue >= 1.0f)
		{
			if(levelMaxObj.activeSelf)
			{
				isFinisedTween = true;
				return;
			}

			levelcounter ++;
			icon.SetLevel(levelcounter);

			// Reaching the kaiju's maximum level shows the max badge instead of the level-up
			// effect.
			if(finishLevel == maxLevel && levelcounter == finishLevel)
			{
				this.ActivateLevelMaxObjectWithAnimation();
			}
			else
			{
				StartLevelUpTween();
			}
		}
		else
		{
			isFinisedTween = true;
		}

	}


	private void ActivateLevelMaxObjectWithAnimation()
	{
		this.expBar.gameObject.SetActive(false);
		this.expBarMax.gameObject.SetActive(true);
		this.levelUpObj.SetActive(false);
		this.levelMaxObj.SetActive(true);

		var levelMaxTweens = levelMaxObj.GetComponents<UITweener>();
		foreach(var tween in levelMaxTweens)
		{
			tween.ResetToBeginning();
			tween.enabled = true;
			tween.PlayForward();
		}
	}

	/// <summary>
	/// Used when the kaiju starts at max: the badge is made opaque and positioned directly, and its
	/// tweens are disabled so they cannot move it.
	/// </summary>
	private void ActivateLevelMaxObject()
	{
		this.expBar.gameObject.SetActive(false);
		this.expBarMax.gameObject.SetActive(true);
		this.levelUpObj.SetActive(false);
		this.levelMaxObj.SetActive(true);

        //初めからMAXでアニメーションが無いパターンの指示がきたので
        this.levelMaxObj.GetComponent<UISprite>().alpha = 1;
        this.levelMaxObj.transform.localPosition = new Vector3(15f, -28f ,0f);

        var levelMaxTweens = levelMaxObj.GetComponents<UITweener>();
        foreach (var tween in levelMaxTweens)
        {
            tween.enabled = false;
        }
    }

	private void StartLevelUpTween()
	{
		levelUpObj.SetActive(true);
		foreach(UITweener tw in levelTweens) {
			tw.ResetToBeginning();
			tw.enabled = true;
			tw.PlayForward();
		}
	}


	private void StartExpGaugeTween()
	{
		if(isFinisedTween && finishLevel >= maxLevel)
		{
			isFinisedTween = true;
			return;
		}

		// A middle level fills 0 to 1. The first segment starts at the before fraction and the
		// last stops at the after fraction. Example: level 3 at 0.4 to level 5 at 0.2 runs 0.4→1,
		// 0→1, then 0→0.2.
		float finishValue = 1f;
		float startValue = 0f;

		if(levelcounter == startLevel)
		{
			startValue = this.startExpValue;
		}

		if(levelcounter >= finishLevel)
		{
			finishValue = this.finishExpValue;
		}

		// Equal ends, as with no gain inside one level, skip the tween and go straight to the
		// completion logic.
		if(startValue == finishValue)
		{
			this.SetExpGaugeValue(finishValue);
			this.OnFinishExpTween();
		}
		else
		{
			iTween.ValueTo(base.gameObject, iTween.Hash("from", startValue, "to" , finishValue, "time", 0.6f, "onUpdate", "SetExpGaugeValue", "oncomplete", "OnFinishExpTween", "oncompletetarget", gameObject));
		}


	}

	private void SetExpGaugeValue(float value)
	{
		// Also stored because OnFinishExpTween tests it to tell a completed level.
		this.expBar.fillAmount = this.expGaugeValue = value;
	}


	public void SetUpParam(GameObject icon, Dictionary<long, KaijuLevelMaster> levelMasters, KaijuMaster kMaster , UserKaiju beforeMission, UserKaiju afterMission, long exp, float deray)
	{

		this.icon = icon.GetComponent<KaijuIcon2>();
		this.icon.SetPos(this.iconPosition);
		this.icon.SetScale(1f, 1f);

		this.startLevel = this.finishLevel = this.levelcounter = beforeMission.Level;

		 this.kaijuName.text = kMaster.Name;

        #region Calc start Level and EXP
        // Example: total 150, previous level's Exp 100 and this level's ExpAdd 200 give 50/200 =
        // 0.25. A level missing from levelMasters throws.
        long currentExp = CalcDisplayExp(beforeMission.Exp, beforeMission.Level, levelMasters);
		long necessityExp = levelMasters[beforeMission.Level].ExpAdd;
		this.startExpValue = (float)currentExp / necessityExp;

		this.expBar.fillAmount = this.startExpValue;

        #endregion

		// With no after record the finish values equal the start values, so the gauge stays still
		// and finishLevel keeps the before level.
		if(afterMission != null) {

            #region フレンド・ドロップ以外

            currentExp = CalcDisplayExp(afterMission.Exp, afterMission.Level, levelMasters);
			necessityExp = levelMasters[afterMission.Level].ExpAdd;

		} else {
			this.kaijuName.text += "（フレンド）";
		}

		this.finishExpValue = (float)currentExp / necessityExp;
		this.maxLevel = kMaster.MaxLevel;


		this.expNum.text = "+" + exp;

		if(afterMission != null && beforeMission.Level != afterMission.Level)
		{
			this.finishLevel = afterMission.Level;
		}
        #endregion

		this.tweenDeray = deray;

		// A kaiju already at max is finished from the start and shows the badge without animation.
		if(this.startLevel == maxLevel)
		{
			this.isFinisedTween = true;
			this.ActivateLevelMaxObject();
		}
		else
		{
			this.isFinisedTween = false;
		}

		this.IsStandby = true;
	}



	private Dictionary<long, long> CalcExpMaxs(int startLevel, int finishLevel, Dictionary<long, KaijuLevelMaster> levelMasters)
	{
		Dictionary<long, long> table = new Dictionary<long, long>();

		for (int i = startLevel; i < finishLevel; i++)
		{
			if(!levelMasters.ContainsKey(i))
			{
				continue;
			}

			int expAdd = levelMasters[i].ExpAdd;
			table.Add(i, expAdd);
		}

		return table;
	}

	/// <summary>
	/// The previous level's cumulative Exp is subtracted. Level 1, or any level whose previous
	/// entry is missing, keeps the total.
	/// </summary>
	private long CalcDisplayExp(long expSum, int level, Dictionary<long, KaijuLevelMaster> levelMasters)
	{
		long exp = expSum;

		if (levelMasters.ContainsKey(level-1))
		{
			//エキスパートレベルを差し引いた値を表示する
			exp -= levelMasters[level - 1].Exp;
		}

		return exp;
	}


	private void StartAnimation()
	{
		this.StartExpGaugeTween();
	}

	public void StartAnimationWithDeray()
	{
		this.Invoke("StartAnimation", tweenDeray);
	}


}
