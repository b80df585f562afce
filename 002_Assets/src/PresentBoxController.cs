using UnityEngine;

/// <summary>
/// Has no behaviour of its own; every Unity callback is empty.
/// </summary>
public class PresentBoxController : MonoBehaviour {

	public void Awake () {	
	}

	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
