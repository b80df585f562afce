/*
 * Picks one of the serialized objects at random when the scene starts, activates it, and fills the
 * name and source labels with text chosen by that object's name.
 */
using UnityEngine;

public class LoadingKaijuController : MonoBehaviour {

	[SerializeField]
	private UILabel kaijuNameLabel;

	[SerializeField]
	private UILabel kaijuSourceLabel;

	[SerializeField]
	private GameObject[] kaijuArray;

	// Use this for initialization
	public void Start () {
		// With int arguments Random.Range excludes the maximum, so idx runs from 0 to Length - 1.
		int idx = UnityEngine.Random.Range( 0, kaijuArray.Length );
		kaijuArray[ idx ].SetActive( true );

		string kaijuName = kaijuArray[ idx ].name;

		switch( kaijuName )
		{
		case "Godz_first":
			kaijuNameLabel.text = "ゴジラ";
			kaijuSourceLabel.text = "【出典】『ゴジラ』 (1954年)";
			break;

		case "SpaceGodz":
			kaijuNameLabel.text = "スペースゴジラ";
			kaijuSourceLabel.text = "【出典】『ゴジラvsスペースゴジラ』 (1994年)";
			break;

		case "MOGERA":
			kaijuNameLabel.text = "ＭＯＧＥＲＡ";
			kaijuSourceLabel.text = "【出典】『ゴジラvsスペースゴジラ』 (1994年)";
			break;

		case "KingGidra":
			kaijuNameLabel.text = "キングギドラ";
			kaijuSourceLabel.text = "【出典】『ゴジラvsキングギドラ』 (1991年)";
			break;

		// Any name not listed above falls through to this last case's text.
		default:
		case "Godz_vs_gidora":
			kaijuNameLabel.text = "ゴジラ";
			kaijuSourceLabel.text = "【出典】『ゴジラvsキングギドラ』 (1991年)";
			break;
		}
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
