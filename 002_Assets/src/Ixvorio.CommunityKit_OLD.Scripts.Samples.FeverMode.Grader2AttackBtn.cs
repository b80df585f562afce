/*
 * Drives a two-phase timing input. The first press catches a moving Pin, grading its timing, and
 * starts the release-wave animation; later presses finish waves until the master's release count
 * is reached, after which the ring fades out and the button locks. Setup and then StandBy must
 * follow Initialize, so the pin has its type and times. Auto mode is static and shared by all
 * instances: it halves timeRate and swaps the recorded grades for random ones.
 */
using Ixvorio.GProject.Client.Models;
using UnityEngine;

public class Grader2AttackBtn : MonoBehaviour
{
	public enum GOOD_NESS
	{
		MISS,
		NICE,
		GREAT,
		PERFECT,
		DEFAULT
	}

	public const float NORMAL_TIME_RATE = 1f;

	public const float FAST_TIME_RATE = 0.5f;

	/// <summary>
	/// Shared speed factor, 1 for manual and 0.5 for auto; only ChangeTimeRate and
	/// ResetAutoModeParam set it.
	/// </summary>
	public static float timeRate = 1f;

	[SerializeField]
	private Transform pinTransform;

	[SerializeField]
	private ReleaseWaveContainer waveContainer;

	[SerializeField]
	private GameObject targetRing;

	[SerializeField]
	private Color deactiveColor;

	[SerializeField]
	private GameObject pinShine;

	[SerializeField]
	private UIButton autoButton;

	[SerializeField]
	private UILabel modeLabel;

	[SerializeField]
	private GameObject autoButtonActiveEffect;

	[SerializeField]
	private GameObject tutrialGuide;

	[SerializeField]
	private GameObject[] autoBtnObjs;

	[SerializeField]
	private MonsterController monsterController;

	/// <summary>
	/// Counts releases whose wave animation finished; it is compared against the master's
	/// ReleaseNum.
	/// </summary>
	private int releaseFinishCounter;

	private Pin pin;

	private UIButton attButton;

	private KaijuGwaveMaster currentGWaveMaster;

	private int currentType;

	private float currentFrontTime;

	private float currentLoopTime;

	/// <summary>
	/// True when the next press is a catch, false when it is a release; OnPress flips it.
	/// </summary>
	private bool isCatchAction = true;

	private SphereCollider sphereCollider;

	private UISprite sprite;

	public static bool IsAutoMode { get; set; }

	public void Awake()
	{
	}

	/// <summary>
	/// Caches components and starts with input off and the ring hidden. It must run before the
	/// other methods, which use the cached pin, collider and button.
	/// </summary>
	public void Initialize(int releaseMax)
	{
		sprite = base.gameObject.GetComponent<UISprite>();
		sphereCollider = base.gameObject.GetComponent<SphereCollider>();
		sphereCollider.enabled = false;
		pin = pinTransform.GetComponent<Pin>();
		attButton = base.gameObject.GetComponent<UIButton>();
		SetAttButtonActive(false);
		targetRing.SetActive(false);
		waveContainer.Initialize(this, releaseMax);
		isCatchAction = true;
	}

	public void Start()
	{
	}

	public void Update()
	{
	}

	/// <summary>
	/// Master times are in hundredths, so frontTime 150 becomes 1.5; the tutorial forces type 0 and
	/// both times to 1. Grades are cleared for the new round.
	/// </summary>
	public void Setup(int type, float frontTime, float loopTime)
	{
		bool isTutorial = BattleTutorialController.CheckTutrialEnable();
		currentType = ((!isTutorial) ? type : 0);
		currentFrontTime = (isTutorial ? 1f : ((float)frontTime * 0.01f));
		currentLoopTime = (isTutorial ? 1f : ((float)loopTime * 0.01f));
		ResetGoodness();
		isCatchAction = true;
	}

	public void Setup(KaijuGwaveMaster master)
	{
		// Puts the auto button in state 0 (enabled, no effect), unless the tutorial forces it off.
		ChangeAutoBtnState(0);
		currentGWaveMaster = master;
		Setup(master.TypeId, master.TimeFront, master.TimeLoop);
	}

	public void ResetGoodness()
	{
		pin.GoodNess = GOOD_NESS.DEFAULT;
		waveContainer.ResetGoodness();
	}

	/// <summary>
	/// Resets the release count and starts the pin moving with the values from Setup.
	/// </summary>
	public void StandBy()
	{
		SoundManager.Instance.PlaySE("50003");
		releaseFinishCounter = 0;
		SetAttButtonActive(true);
		pin.StartWithKaijuParam(currentType, currentFrontTime, currentLoopTime);
	}

	public void DeActivate()
	{
		// The ring fades out over one second and then hides itself through HideTarget.
		TweenAlpha tweenAlpha = TweenAlpha.Begin(targetRing, 1f, 0f);
		EventDelegate.Set(tweenAlpha.onFinished, HideTarget);
		// Tweens here follow Time.timeScale rather than real time.
		tweenAlpha.ignoreTimeScale = false;
		SetAttButtonActive(false);
	}

	public void SetAttButtonActive(bool b)
	{
		sphereCollider.enabled = b;
		attButton.isEnabled = b;
		Color color = ((!b) ? deactiveColor : Color.white);
		TweenColor tweenColor = TweenColor.Begin(base.gameObject, 0.2f, color);
		tweenColor.ignoreTimeScale = false;
		if (BattleTutorialController.CheckTutrialEnable())
		{
			tutrialGuide.SetActive(b);
		}
	}

	public void DoOnToutchCatch()
	{
		SoundManager.Instance.PlaySE("30009");
		targetRing.SetActive(true);
		// The ring starts transparent so that the 0.3-second tween fades it in.
		targetRing.GetComponentsInChildren<UISprite>(true)[0].alpha = 0f;
		TweenAlpha tweenAlpha = TweenAlpha.Begin(targetRing, 0.3f, 1f);
		// TweenAlpha.Begin reuses the ring's tweener, so the HideTarget left by DeActivate is
		// removed here; otherwise the ring would hide at the end of this fade-in.
		if (tweenAlpha.onFinished.Count > 0)
		{
			EventDelegate.Remove(tweenAlpha.onFinished, HideTarget);
		}
		tweenAlpha.ignoreTimeScale = false;
		ActivatePinShine();
		pin.SetGoodness();
		pin.ReturnToDefaultAnimation();
		// Without a master, a single wave is started with 0 as the second argument.
		if (currentGWaveMaster != null)
		{
			waveContainer.StartAnimation(currentGWaveMaster.ReleaseNum, 1f);
		}
		else
		{
			waveContainer.StartAnimation(1, 0f);
		}
		// The switch to release input runs on a later frame, not inside this press.
		Invoke("ChangeToReleaseAction", 0f);
	}

	private void ActivatePinShine()
	{
		pinShine.transform.localEulerAngles = pin.transform.localEulerAngles;
		pinShine.SetActive(true);
		// Inactive children are included, so every part of the shine restarts from its first
		// frame.
		UITweener[] tweeners = pinShine.GetComponentsInChildren<UITweener>(true);
		foreach (UITweener tweener in tweeners)
		{
			tweener.ResetToBeginning();
			tweener.enabled = true;
			tweener.PlayForward();
		}
	}

	public void DeActivatePinShine()
	{
		pinShine.SetActive(false);
	}

	/// <summary>
	/// Each press-down alternates between catch and release; releasing the press does nothing.
	/// </summary>
	private void OnPress(bool isDown)
	{
		if (isDown)
		{
			if (isCatchAction)
			{
				DoOnToutchCatch();
				isCatchAction = false;
			}
			else
			{
				DoOnToutchRelease();
				isCatchAction = true;
			}
		}
	}

	private void ActivateAtkButton()
	{
		SetAttButtonActive(true);
	}

	/// <summary>
	/// Locks the button for 0.3 seconds between presses.
	/// </summary>
	private void SetWaitAtackButton()
	{
		SetAttButtonActive(false);
		Invoke("ActivateAtkButton", 0.3f);
	}

	private void ChangeToReleaseAction()
	{
		SetWaitAtackButton();
		// From here on, a click on the button calls DoOnToutchRelease; ChangeToFirstAction
		// switches it back.
		EventDelegate.Set(attButton.onClick, DoOnToutchRelease);
	}

	public void DoOnToutchRelease()
	{
		// A release counts only when the wave container reports that its animation finished.
		if (waveContainer.FinishAnimation())
		{
			CheckFinishUserAction();
		}
	}

	/// <summary>
	/// Without a master, nothing is counted. With ReleaseNum 3, the first two counted releases
	/// re-arm the button after 0.3 seconds; the third sets the auto button to state 0, or 2 in the
	/// tutorial, and fades out the ring.
	/// </summary>
	public void CheckFinishUserAction()
	{
		if (currentGWaveMaster != null)
		{
			releaseFinishCounter++;
			if (releaseFinishCounter >= currentGWaveMaster.ReleaseNum)
			{
				int status = (BattleTutorialController.CheckTutrialEnable() ? 2 : 0);
				ChangeAutoBtnState(status);
				DeActivate();
			}
			else
			{
				SetWaitAtackButton();
			}
		}
	}

	private void HideTarget()
	{
		targetRing.SetActive(false);
	}

	public void ChangeToFirstAction()
	{
		waveContainer.HideWaves();
		EventDelegate.Set(attButton.onClick, DoOnToutchCatch);
	}

	/// <summary>
	/// Catch grade first, then one entry per release wave, so the result is one longer than the
	/// wave container's array.
	/// </summary>
	public GOOD_NESS[] GetGoodnessArray()
	{
		GOOD_NESS[] releaseGoodness = waveContainer.GetGoodnessArrray();
		int length = releaseGoodness.Length + 1;
		GOOD_NESS[] result = new GOOD_NESS[length];
		result[0] = pin.GoodNess;
		for (int i = 1; i < length; i++)
		{
			result[i] = releaseGoodness[i - 1];
		}
		return result;
	}

	public GOOD_NESS GetCatchGoodness()
	{
		if (!IsAutoMode)
		{
			return pin.GoodNess;
		}
		// Auto mode ignores the pin. The roll is 0–5, so GREAT comes 1 time in 6 and NICE
		// otherwise.
		int roll = Random.Range(0, 6);
		if (roll != 0)
		{
			return GOOD_NESS.NICE;
		}
		return GOOD_NESS.GREAT;
	}

	public GOOD_NESS[] GetReleaseGoodness()
	{
		if (!IsAutoMode)
		{
			return waveContainer.GetGoodnessArrray();
		}
		// In auto mode one roll decides the grade for every wave, and the array keeps the
		// container's length.
		int roll = Random.Range(0, 6);
		GOOD_NESS goodness = GOOD_NESS.NICE;
		if (roll == 0)
		{
			goodness = GOOD_NESS.GREAT;
		}
		GOOD_NESS[] result = new GOOD_NESS[waveContainer.GetGoodnessArrray().Length];
		for (int i = 0; i < result.Length; i++)
		{
			result[i] = goodness;
		}
		return result;
	}

	public int ReleaseFinishCounter
	{
		get
		{
			return releaseFinishCounter;
		}
		set
		{
			releaseFinishCounter = value;
		}
	}

	/// <summary>
	/// Switches mode and label at once. The time rate change, and in auto mode the
	/// SetActiveSighEnableForAll(false) call and action clear, wait in UserActionController until
	/// it runs the action.
	/// </summary>
	public void ChangeAutoManual()
	{
		IsAutoMode = !IsAutoMode;
		ChangeAutoBtnState(IsAutoMode ? 1 : 0);
		modeLabel.text = (IsAutoMode ? "Auto" : "Manual");
		UserActionController.instance.SetAction(delegate
		{
			ChangeTimeRate(IsAutoMode);
			if (IsAutoMode)
			{
				monsterController.SetActiveSighEnableForAll(false);
				UserActionController.instance.ClearAction();
			}
		});
	}

	public void ChangeTimeRate(bool isFast)
	{
		timeRate = (isFast ? 0.5f : 1f);
	}

	public static void ResetAutoModeParam()
	{
		IsAutoMode = false;
		timeRate = 1f;
	}

	/// <summary>
	/// 0 means enabled without effect, 1 enabled with the active effect, 2 disabled; the tutorial
	/// forces 2. autoBtnObjs must hold at least three entries, and only the one at the status index
	/// stays visible.
	/// </summary>
	private void ChangeAutoBtnState(int status)
	{
		if (BattleTutorialController.CheckTutrialEnable())
		{
			status = 2;
		}
		switch (status)
		{
		case 0:
			autoButtonActiveEffect.SetActive(false);
			autoButton.isEnabled = true;
			break;
		case 1:
			autoButtonActiveEffect.SetActive(true);
			autoButton.isEnabled = true;
			break;
		case 2:
			autoButtonActiveEffect.SetActive(false);
			autoButton.isEnabled = false;
			break;
		}
		foreach (GameObject autoBtnObj in autoBtnObjs)
		{
			autoBtnObj.SetActive(false);
		}
		autoBtnObjs[status].SetActive(true);
	}
}
