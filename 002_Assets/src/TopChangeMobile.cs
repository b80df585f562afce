using UnityEngine;

/// <summary>
/// Unity calls these by name; neither runs any setup.
/// </summary>
public class TopChangeMobile : scene6_1 {

	// Use this for initialization
	public void Awake () {
		
	}
	
	public void Start () {

	}
}
