using UnityEngine;

/// <summary>
/// Empty, with no behaviour of its own.
/// </summary>
public class ScrollText : MonoBehaviour {

	// Use this for initialization
	void Start () {
	

	}
	
	// Update is called once per frame
	void Update () {
	

	}
}
