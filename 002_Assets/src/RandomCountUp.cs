/*
 * Shows a rising number: Awake starts a two-second linear iTween from a random value in 0–2999 to
 * 600 above it. SetExtVal stores each step, and Update copies the latest value into the label
 * every frame.
 */
using UnityEngine;
using System.Collections;

public class RandomCountUp : MonoBehaviour {
	[SerializeField] private UILabel label;

	private Hashtable tweenTable;

	private int exp;


	public void Awake()
	{
		int from = Random.Range(0, 3000);
		tweenTable = iTween.Hash ("from", from, "to", from + 600, "time", 2, "easeType", iTween.EaseType.linear, "onupdate", "SetExtVal");
		iTween.ValueTo(base.gameObject, tweenTable) ;
	}

	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () 
	{
		if(label != null)
		{
			label.text = string.Empty + exp;
		}

	}

	public void SetExtVal(int value)
	{
		this.exp = value;
	}
}
