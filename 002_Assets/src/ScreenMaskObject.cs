using UnityEngine;

/// <summary>
/// Keeps one instance across scene loads. Any later copy destroys its own GameObject in Awake.
/// </summary>
public class ScreenMaskObject : MonoBehaviour {
	
	public void Awake(){
		if (instanse) {
			Destroy (gameObject);
		} else {
			instanse = this;
			DontDestroyOnLoad (gameObject);
		}
	}
	static ScreenMaskObject instanse = null;


	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
