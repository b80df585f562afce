using UnityEngine;

/// <summary>
/// Holds the label a news dialog writes its body text into.
/// </summary>
public class NewsDialogInfo : MonoBehaviour {
	public UILabel MainText;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
