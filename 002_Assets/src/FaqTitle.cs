using UnityEngine;

/// <summary>
/// This holds only the section title label.
/// </summary>
public class FaqTitle : MonoBehaviour {

	public UILabel textScript;
	// Use this for initialization
	public void Awake () {
	
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Set(string title){
		textScript.text = title;
	}
}
