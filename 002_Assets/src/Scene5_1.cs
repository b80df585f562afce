using UnityEngine;

public class Scene5_1 : Scene {

	public FriendList fl;

	private bool isSet;
	// Use this for initialization
	public override void Start () {
		// isSet stops Start from reloading when Reset has already run before Start.
		if (!isSet) {
			Reset ();
		}
	}
	
	// Update is called once per frame
	public override void Update () {
	 
	}
    /// <summary>
    /// Reset runs on entry and marks the scene as loaded.
    /// </summary>
    public override void Reset()
    {
        isSet = true;
		fl.ResetNumberData ();
       fl.LoadFriendList();
    }
}
