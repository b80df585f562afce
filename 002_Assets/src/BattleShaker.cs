/*
 * Provides one shared entry point for camera shakes on attack, critical hit, skill and knockout,
 * each backed by its own Shake component. The first instance becomes the static instance, and any
 * later copy destroys its own GameObject.
 */
using System;
using UnityEngine;

public class BattleShaker : MonoBehaviour
{

	[SerializeField]
	private Shake onAttack;

	[SerializeField]
	private Shake onSkill;

	[SerializeField]
	private Shake onCritical;

	[SerializeField]
	private Shake onKnockOut;

	public static BattleShaker instance;

	public void Awake()
	{
		if (BattleShaker.instance)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		BattleShaker.instance = this;
	}

	public void Start()
	{
	}

	public void Update()
	{
	}

	/// <summary>
	/// A critical hit plays only the critical shake, not the normal attack shake as well.
	/// </summary>
	public void StartOnAttack(bool isCritilal)
	{
		if (isCritilal)
		{
			this.onCritical.StartShake();
			return;
		}
		this.onAttack.StartShake();
	}

	public void StartOnSkill()
	{
		this.onSkill.StartShake();
	}

	public void StartOnKnockOut(float delay = 0f)
	{
		// The delay is written into the shake on every call, so the default of 0 clears a delay
		// left by an earlier call.
		this.onKnockOut.shakeDelay = delay;
		this.onKnockOut.StartShake();
	}
}
