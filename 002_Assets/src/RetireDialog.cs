using UnityEngine;

/// <summary>
/// Dialog with empty Start and Update overrides.
/// </summary>
public class RetireDialog : Dialog2 {

	public override void Start ()
	{
	}
	
	// Update is called once per frame
	public void Update () {
	}
}
