using UnityEngine;

/// <summary>
/// Scene with no behaviour of its own; Start and Update are empty overrides.
/// </summary>
public class Scene5 : Scene {

	// Use this for initialization
	public override void Start () {
	}
	
	// Update is called once per frame
	public override void Update () {
	}
}
