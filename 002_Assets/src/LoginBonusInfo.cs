/*
 * Holds the inspector-wired widgets of a login bonus panel. Items and Stamps build a new array on
 * each read, sorted by each object's name parsed as an integer, so "10" follows "9".
 */
using UnityEngine;
using System.Linq;

public class LoginBonusInfo : MonoBehaviour {
	public UILabel       Period;
	public GameObject    ItemList;
	public GameObject    StampList;
	public UILabel       OverDaysText;
	public GameObject    Complete;
	public UISprite[]    items;
	public StampInfo[] stamps;

	public UISprite[] Items{
		get {
			return items.OrderBy (
				x => int.Parse(x.name)
			).ToArray();
		}
	}
	public StampInfo[] Stamps{
		get {
			return stamps.OrderBy (
				x => int.Parse(x.name)
			).ToArray();
		}
	}

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
