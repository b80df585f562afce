/*
 * Only holds an Inspector-set label and meter sprite; it has no logic.
 */
using UnityEngine;

public class NewsSceneGaugeInfo : MonoBehaviour{
	
	public UILabel loadedtext;

	public UISprite Meter;

}
