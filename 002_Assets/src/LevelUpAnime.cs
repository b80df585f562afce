/*
 * Animates an experience gauge from a start value to an end value, stepping through any level-ups
 * and counting the status labels up along the way. Gauge values are percents from 0 to 100.
 * SetStart leaves isFinish true, so the call order is SetStart, then SetEnd, then StartAnimation.
 * Update alternates between MoveGauge segments and MoveLevelUp pauses of levelUpTime seconds.
 */
using UnityEngine;

public class LevelUpAnime : MonoBehaviour
{
	/// <summary>
	/// This is the number of seconds for a full sweep of the gauge from 0 to 100.
	/// </summary>
	public float maxSpeed = 0.5f;
	public float levelUpTime = 0.5f;
	public UISprite gaugeSprite;
	public UILabel levelLabel;
	public UILabel[] statusLabel;
	public GameObject[] levelUpObj;
	public GameObject[] expMaxObj;
	public Scene1_4 Scene14;

	private int startGauge;
	private int endGauge;

	private int curLevel;
	private int startLevel;
	private int endLevel;

	private int[] curNum;
	private int[] startNum;
	private int[] endNum;

	private float curTime;
	private float endTime;

	private bool inLevelUp;
	private bool isFinish;
	private bool IsLevelMax;

	public void Start()
	{

	}

	public void Update()
	{
		if (isFinish)
		{
			return;
		}

		// With IsLevelMax set, ShowSkillDialog is called on every frame while the animation runs.
		if (IsLevelMax)
		{
			Scene14.ShowSkillDialog();
		}

		if (inLevelUp)
		{
			MoveLevelUp();
		}
		else
		{
			MoveGauge();
		}

		curTime += Time.deltaTime;
	}


	public void SetStart(int sg, int sl, int[] sn, bool isLevelMax)
	{
		startGauge = sg;
		curLevel = sl;
		startLevel = sl;
		curNum = sn;
		startNum = sn;
		inLevelUp = false;
		isFinish = true;
		IsLevelMax = isLevelMax;
		curTime = 0f;

		levelLabel.text = sl.ToString();
		for (int i = 0, n = statusLabel.Length; i < n; i++)
		{
			statusLabel[i].text = sn[i].ToString();
		}

		gaugeSprite.fillAmount = startGauge / 100f;
		foreach (GameObject obj in expMaxObj)
		{
			obj.SetActive(false);
		}
		DisableLevelUpObj();
	}

	public void SetEnd(int eg, int el, int[] en)
	{
		endGauge = eg;
		endLevel = el;
		endNum = en;

		if (endLevel == startLevel)
		{
			// Start 30 and end 80 give 50/100 × 0.5 = 0.25 s. With a level change, start 30 gives
			// 70/100 × 0.5 = 0.35 s to fill the gauge.
			endTime = (endGauge - startGauge) / 100f * maxSpeed;
		}
		else
		{
			endTime = (100 - startGauge) / 100f * maxSpeed;
		}
	}

	private void MoveGauge()
	{
		if (endTime <= curTime)
		{
			if (curLevel < endLevel)
			{
				EnableLevelUpObj();
				gaugeSprite.fillAmount = 1f;
				inLevelUp = true;
				curTime = 0f;
				endTime = levelUpTime;
				curLevel++;
				levelLabel.text = curLevel.ToString();
				// Reaching the end level writes the final status numbers at once; the dialog is
				// not shown here because isFinish is still false.
				if (curLevel >= endLevel)
				{
					SetDataFinish();
				}
			}
			else
			{
				isFinish = true;
				if (startLevel == endLevel)
				{
					Scene14.ShowSkillDialog();
				}
				if (startLevel < endLevel)
				{
					SetDataFinish();
				}
			}
			return;
		}

		// per rises from 0 to 1 over each segment. The first segment goes from startGauge to
		// endGauge (same level) or to full, middle levels go from 0 to full, and the last level
		// goes from 0 to endGauge.
		float per = curTime / endTime;
		if (curLevel <= startLevel)
		{
			if (curLevel >= endLevel)
			{
				gaugeSprite.fillAmount = (startGauge + (endGauge - startGauge) * per) / 100f;
			}
			else
			{
				gaugeSprite.fillAmount = (startGauge + (100 - startGauge) * per) / 100f;

			}
		}
		else if (curLevel >= endLevel)
		{
			gaugeSprite.fillAmount = (endGauge * per) / 100f;
		}
		else
		{
			gaugeSprite.fillAmount = per;
		}

		if (curLevel >= endLevel)
		{
			return;
		}

		int len = endLevel - startLevel;
		// Status numbers follow overall progress. For example, start 5, end 8, current 6 and per
		// 0.5 give 1.5/3 = 0.5, so each label shows the truncated midpoint between startNum and
		// endNum.
		float level = (float)(curLevel - startLevel + per) / len;
		for (int i = 0, n = statusLabel.Length; i < n; i++)
		{
			statusLabel[i].text = ((int)(level * (endNum[i] - startNum[i]) + startNum[i])).ToString();
		}
	}

	private void MoveLevelUp()
	{
		if (endTime > curTime)
		{
			return;
		}

		DisableLevelUpObj();
		gaugeSprite.fillAmount = 0f;

		// After the pause, another gauge segment runs unless the end level is reached with
		// endGauge 100. For example, endGauge 40 gives 0.4 × 0.5 = 0.2 s.
		if (endGauge < 100 || curLevel < endLevel)
		{
			inLevelUp = false;
			curTime = 0f;

			endTime = 0f;
			if (curLevel >= endLevel)
			{
				endTime = (float)(endGauge) / 100 * maxSpeed;
			}
			else
			{
				endTime = maxSpeed;
			}
		}
		else
		{
			isFinish = true;
			SetDataFinish();
			foreach (GameObject obj in expMaxObj)
			{
				obj.SetActive(true);
			}
		}
	}

	private void EnableLevelUpObj()
	{
		foreach (GameObject obj in levelUpObj)
		{
			if (obj == null)
			{
				continue;
			}

			obj.SetActive(true);
			UITweener[] tweens = obj.GetComponentsInChildren<UITweener>();
			if (tweens == null)
			{
				continue;
			}
			foreach (UITweener ut in tweens)
			{
				ut.ResetToBeginning();
				ut.PlayForward();
			}
		}
	}

	private void DisableLevelUpObj()
	{
		foreach (GameObject obj in levelUpObj)
		{
			if (obj == null)
			{
				continue;
			}

			obj.SetActive(false);
		}
	}

	private void SetDataFinish()
	{
		// The dialog is shown only when isFinish was set beforehand.
		if (isFinish)
		{
			Scene14.ShowSkillDialog();
		}
		for (int i = 0, n = statusLabel.Length; i < n; i++)
		{
			statusLabel[i].text = endNum[i].ToString();
		}
	}

	public void StartAnimation()
	{
		// This is the call that lets Update run, because SetStart leaves isFinish true.
		isFinish = false;
	}
}
