/*
 * Fills a gauge texture in step with a pin's Z rotation every frame, except while the battle is
 * stopped.
 */
using UnityEngine;

public class GWaveGauge : MonoBehaviour
{
	[SerializeField]
	private Transform pinTransform;

	[SerializeField]
	private float localEAngleZ;

	private UITexture gauge;

	public void Awake()
	{
		gauge = base.gameObject.GetComponent<UITexture>();
	}

	public void Start()
	{
	}

	public void Update()
	{
		if (!BattleController.CheckBattleStop())
		{
			gauge.fillAmount = CalcFillAmount();
		}
	}

	/// <summary>
	/// Computes (z + 1) / 120 * 0.333, so z 59 gives 0.1665 and z 119 gives 0.333.
	/// </summary>
	private float CalcFillAmount()
	{
		localEAngleZ = pinTransform.localEulerAngles.z;
		float angle = localEAngleZ + 1f;
		return angle / 120f * 0.333f;
	}
}
