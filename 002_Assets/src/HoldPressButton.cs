/*
 * Repeats an action while an NGUI button is held. OnPress records the state and schedules the next
 * call intervalAction seconds ahead, and Update fires actionHoldPress each time real time passes
 * that point. Release calls actionRelease. Time.realtimeSinceStartup ignores Time.timeScale, so
 * repeats continue when the game is paused. With 0.2 s, a 1-second hold gives about five calls,
 * plus one at press if callActionFirstPress is set.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class HoldPressButton : MonoBehaviour
{
	public bool pressed { get; private set; }

	[SerializeField]
	private float intervalAction = 0.2f;

	[SerializeField]
	private bool callActionFirstPress;

	private float nextTime;

	private Action actionHoldPress;

	private Action actionRelease;

	private void Update()
	{
		if (this.pressed && this.nextTime < Time.realtimeSinceStartup)
		{
			this.nextTime = Time.realtimeSinceStartup + this.intervalAction;
			if (this.actionHoldPress != null)
			{
				this.actionHoldPress();
			}
		}
	}

	private void OnPress(bool pressed)
	{
		this.pressed = pressed;
		this.nextTime = Time.realtimeSinceStartup + this.intervalAction;
		if (pressed && this.callActionFirstPress && this.actionHoldPress != null)
		{
			this.actionHoldPress();
		}
		if (!pressed && this.actionRelease != null)
		{
			this.actionRelease();
		}
	}

	public void SetActionHoldPress(Action action)
	{
		this.actionHoldPress = action;
	}

	public void SetActionRelease(Action action)
	{
		this.actionRelease = action;
	}
}
