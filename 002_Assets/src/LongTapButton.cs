/*
 * Turns a press on the wrapped NGUI button into a long-tap callback. OnTap records the real time,
 * OnRelease cancels, and Update fires the callback once the press outlasts the duration given to
 * Setup. The normal click is set on the button separately.
 */
using System;
using UnityEngine;

public class LongTapButton : MonoBehaviour
{
	private float longTapDuration;
	private float lastTap;
	private bool tapFlg;
	private Action<GameObject> onLongTap;
	private bool isLongTap;

	[SerializeField] private UIButton button;

	public void OnTap()
	{
		tapFlg = true;
		lastTap = Time.realtimeSinceStartup;
	}

	public void OnRelease()
	{ 
		tapFlg = false;
	}

	public void Update()
	{
		// Real time ignores Time.timeScale; clearing tapFlg makes the callback fire once per
		// press, and IsLongTap stays true until a caller resets it.
		if (tapFlg && Time.realtimeSinceStartup - lastTap > longTapDuration) 
		{
			tapFlg = false;
			IsLongTap = true;
			onLongTap(gameObject);
		}
	}

	public void Setup(float tapTime,Action<GameObject> onLongTap)
	{
		longTapDuration = tapTime;
		this.onLongTap = onLongTap;
	}

	public void SetNormalButtonAction(EventDelegate d)
	{
		EventDelegate.Set(button.onClick, d);
	}

	public void SetNormalButtonEnable(bool b)
	{
		button.isEnabled = b;
	}

	public void ApparButton()
	{
		button.gameObject.SetActive(true);
	}

	public void HideButton()
	{
		button.gameObject.SetActive(false);
	}

	public bool IsLongTap
	{
		get { return isLongTap; }
		set { isLongTap = value; }
	}
}
