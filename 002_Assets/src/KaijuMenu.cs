/*
 * Slides menu objects in and out with two TweenPosition groups per moveObj, where group 1 opens
 * the menu and group 2 closes it. isOpened and inAnimation are static, so every instance shares
 * them. While inAnimation is set, OpenMenu and CloseMenu are ignored; the lock ends after 3
 * seconds counted in Update, or when DisableInAnimation is called.
 */
using UnityEngine;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Models;

public class KaijuMenu : MonoBehaviour
{
	public GameObject[] moveObj;
	public GameObject[] hiddenObj;
	public GameObject pauseObj;
	public UserData_p1 userDataScript;
	public GameObject[] menuObj;
	public UILabel kaijuName;

	private TweenPosition[][] tweenPos;
	private static bool isOpened = false;
	private static bool inAnimation = false;

	private float animTime;

	// Use this for initialization
	public void Awake()
	{
		tweenPos = new TweenPosition[moveObj.Length][];
		for (int i = 0; i < moveObj.Length; i++)
		{
			tweenPos[i] = new TweenPosition[2];
			TweenPosition[] tweens = moveObj[i].GetComponents<TweenPosition>();
			foreach (TweenPosition tw in tweens)
			{
				// tweenGroup 1 goes to slot 0 (open) and tweenGroup 2 goes to slot 1 (close); any
				// other value falls outside the two-slot array.
				tweenPos[i][tw.tweenGroup - 1] = tw;
			}
		}
	}

	// Use this for initialization
	public void Start()
	{

	}

	// Update is called once per frame
	public void Update()
	{
		CheckAnimationEnd();
	}

	public void OpenMenu()
	{
		if (inAnimation)
		{
			return;
		}

		if (isOpened)
		{
			// While the menu is open, OpenMenu acts as a toggle, and the sound below still plays.
			CloseMenu();
		}
		else
		{
            CharacterMaster karejuInfo = userDataScript.CurrentCM;
            if (karejuInfo == null)
            {
                menuObj[0].SetActive(true);
                menuObj[1].SetActive(false);
            }
            else
            {
                kaijuName.text = karejuInfo.CharacterName;
                menuObj[0].SetActive(false);
                menuObj[1].SetActive(true);
            }

			pauseObj.SetActive(true);
			animTime = 0f;
			inAnimation = true;
			foreach (GameObject obj in hiddenObj)
			{
				// The +5000 shift moves the hidden objects away, and ActiveHiddenObj subtracts
				// 5000 while x > 3000. For example, x 100 becomes 5100 and then returns to 100.
				obj.transform.AddLocalPositionX(+5000);
			}
			for (int i = 0; i < moveObj.Length; i++)
			{
				tweenPos[i][0].ResetToBeginning();
				tweenPos[i][0].enabled = true;
			}
			isOpened = true;
		}
		SoundManager.Instance.PlaySE("10002", null);
	}

	public void CloseMenu()
	{
		if (inAnimation)
		{
			return;
		}

		animTime = 0f;
		inAnimation = true;
		for (int i = 0; i < moveObj.Length; i++)
		{
			tweenPos[i][1].ResetToBeginning();
			tweenPos[i][1].enabled = true;
		}
		isOpened = false;
	}

	public void CheckAnimationEnd()
	{
		if (!inAnimation)
		{
			return;
		}

		animTime += Time.deltaTime;
		// The lock ends after 3 seconds no matter how long the tweens run.
		if (animTime > 3f)
		{
			inAnimation = false;
		}
	}

	public void ActiveHiddenObj()
	{
		if (!isOpened)
		{
			pauseObj.SetActive(false);
			foreach (GameObject obj in hiddenObj)
			{
				while (obj.transform.localPosition.x > 3000f)
				{
					obj.transform.AddLocalPositionX(-5000);
				}
			}
		}
	}

	public void DisableInAnimation()
	{
		inAnimation = false;
	}
}
