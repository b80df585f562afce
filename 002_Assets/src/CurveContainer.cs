/*
 * Holds inspector-assigned animation curves in two indexed sets plus one extra curve, and hands
 * the set entries out by index, giving null when the array is missing or the index is at or past
 * its length.
 */
using UnityEngine;

public class CurveContainer : MonoBehaviour
{
	[SerializeField]
	private AnimationCurve[] frontCurveArray;

	[SerializeField]
	private AnimationCurve[] loopCurveArray;

	[SerializeField]
	private AnimationCurve curveReturnTodef;

	public void Start()
	{
	}

	public void Update()
	{
	}

	public AnimationCurve GetFrontCurveAtIndex(int idx)
	{
		if (frontCurveArray != null && frontCurveArray.Length > idx)
		{
			return frontCurveArray[idx];
		}
		return null;
	}

	public AnimationCurve GetLoopCurveAtIndex(int idx)
	{
		if (loopCurveArray != null && loopCurveArray.Length > idx)
		{
			return loopCurveArray[idx];
		}
		return null;
	}

	public AnimationCurve[] FrontCurveArray
	{
		get
		{
			return frontCurveArray;
		}
	}

	/// <summary>
	/// Counts the front set only; the loop set can hold a different number of curves.
	/// </summary>
	public int GetContainerSize()
	{
		return frontCurveArray.Length;
	}

	public AnimationCurve CurveReturnTodef
	{
		get
		{
			return curveReturnTodef;
		}
	}
}
