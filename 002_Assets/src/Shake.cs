/*
 * Shakes each target through iTween with one shared parameter table built in Start, so StartShake
 * needs Start to have run. isFinished is false from StartShake until a tween's completion calls
 * SetIsFinish; ChangeShakeParam overrides values for later shakes and ChangeToDefaultParam
 * restores the serialized ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Shake : MonoBehaviour
{

	[SerializeField]
	private List<GameObject> shakeTargets;

	[SerializeField]
	private float shakeTime;

  public float shakeDelay;

	[SerializeField]
	private float shakeX;

	[SerializeField]
	private float shakeY;

	public bool isFinished{ get; set; }

	[SerializeField]
	private bool autoStart = true;

	public bool AutoStart {
		set {
			this.autoStart = value;
		}
	}


	private Hashtable table;

	public void Awake()
	{

	}

	// Use this for initialization
	public void Start()
	{
		this.isFinished = true;
		table = iTween.Hash (
					"x", shakeX,
					"y", shakeY,
					"time", shakeTime,
					"delay", shakeDelay,
					"oncompletetarget", gameObject,
					"oncomplete", "SetIsFinish"
				);

		if(this.autoStart) {
			StartShake ();
		}
	}

	public void StartShake()
	{
		this.isFinished = false;
		// The delay is reset here, so a delay passed to ChangeShakeParam is replaced by shakeDelay
		// on the next start.
		table["delay"] = shakeDelay;
		foreach (GameObject Target in shakeTargets) {
			iTween.ShakePosition (Target, table);
		}
	}
	//メソッドの数値を変更、相対値
	public void ChangeShakeParam(float x, float y, float time, float delay)
	{
		table ["x"] = x;
		table ["y"] = y;
		table ["time"] = time;
		table ["delay"] = delay;
	}

	public void ChangeToDefaultParam()
	{
		table ["x"] = shakeX;
		table ["y"] = shakeY;
		table ["time"] = shakeTime;
		table ["delay"] = shakeDelay;
	}

	// Update is called once per frame
	public void Update()
	{
	}

	public void SetIsFinish()
	{
		this.isFinished = true;
	}
}
