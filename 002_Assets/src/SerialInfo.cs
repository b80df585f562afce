using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Messages;
using UnityEngine;
using Ixvorio.GProject.Client.Models;
using Assets.script;

/// <summary>
/// Holds UI references for the serial and keyword views; it has no behaviour of its own.
/// </summary>
public class SerialInfo : MonoBehaviour {
	public UILabel MainText;
	public GameObject Serial;
	public GameObject Keyword;
	public GameObject SerialButton;
	public GameObject KeywordButton;
	public UILabel limitTimeText;

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
