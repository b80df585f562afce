/*
 * Reports game milestones through ArtWrapper.sendLtv. Each report carries a fixed numeric point
 * id, a matching event token and the user id as a string. DAU stores the user that MAU and Payment
 * later read, so it must run first; TutorialClear and PlayerLevel take the user as an argument
 * instead. Payment maps a product id to a point id and then that point id to a token, so both
 * switches must list the same ids.
 */
using UnityEngine;
using System.Collections.Generic;
using NoahUnity;
using Ixvorio.GProject.Client.Models;

public class ArtSdkLtvCode : MonoBehaviour {

	const string EVENT_TOKEN_DAU		= "https://app.adjust.com/YOUR_DAU_TOKEN";
	const string EVENT_TOKEN_PAY_1		= "https://app.adjust.com/YOUR_PAY_1_TOKEN";
	const string EVENT_TOKEN_PAY_2		= "https://app.adjust.com/YOUR_PAY_2_TOKEN";
	const string EVENT_TOKEN_PAY_3		= "https://app.adjust.com/YOUR_PAY_3_TOKEN";
	const string EVENT_TOKEN_PAY_4		= "https://app.adjust.com/YOUR_PAY_4_TOKEN";
	const string EVENT_TOKEN_PAY_5		= "https://app.adjust.com/YOUR_PAY_5_TOKEN";
	const string EVENT_TOKEN_MAU		= "https://app.adjust.com/YOUR_MAU_TOKEN";
	const string EVENT_TOKEN_TUTO		= "https://app.adjust.com/YOUR_TUTORIAL_TOKEN";
	const string EVENT_TOKEN_LEVEL_10	= "https://app.adjust.com/YOUR_LEVEL_10_TOKEN";
	const string EVENT_TOKEN_LEVEL_20	= "https://app.adjust.com/YOUR_LEVEL_20_TOKEN";
	const string EVENT_TOKEN_LEVEL_5	= "https://app.adjust.com/YOUR_LEVEL_5_TOKEN";
	private Ixvorio.GProject.Client.Models.User user;

	public void Awake(){
		
	}

	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
	}

	public void ArtStartPage(){
			Debug.Log("artsdk check");
			// Sends the app's custom-scheme URL as the start page.
			ArtWrapper.sendConversionWithStartPage ("jp.ixvorio.gproject://jp.ixvorio.gproject");
	}
	
	public void DAU(User u){
		user = u;
		ArtWrapper.sendLtv(1275, EVENT_TOKEN_DAU, "" + user.UserId);
		Debug.Log("DAU");
	}

	public void MAU(){
		SetArtMAU ();
	}
	
	private void SetArtMAU(){

		ArtWrapper.sendLtv(1274, EVENT_TOKEN_MAU, "" + user.UserId);
	}

	/// <summary>
	/// An unknown product id yields 0 and is only logged, so nothing is sent; the price goes as the
	/// "_price" parameter, so 120 becomes "120".
	/// </summary>
	public void Payment(int price, string productId){

		int key = PaymentArtIdByPrice(productId);
		if(key == 0){
			Debug.Log("Art cvPointId is not found.");
			return;
		}
		Dictionary<string, string> param = new Dictionary<string, string>();
		param["_price"] = "" + price;
		
		ArtWrapper.sendLtv(key, PaymentArtEventToken(key), "" + user.UserId, param);
	}

	/// <summary>
	/// Looks up by product id string, not price: "...gopal3" gives 1278, and anything unlisted
	/// gives 0.
	/// </summary>
	private int PaymentArtIdByPrice(string productId) {
		switch(productId) {
		case "jp.co.ixvorio.godzilla.gopal1":
			return 1276;
		case "jp.co.ixvorio.godzilla.gopal2":
			return 1277;
		case "jp.co.ixvorio.godzilla.gopal3":
			return 1278;
		case "jp.co.ixvorio.godzilla.gopal4":
			return 1279;
		case "jp.co.ixvorio.godzilla.gopal5":
			return 1280;
		default:
			return 0;

		}
	}
	
	/// <summary>
	/// Only ids 1276 to 1280 have tokens; any other id returns an empty string.
	/// </summary>
	private string PaymentArtEventToken(int id) {
		switch(id) {
		case 1276:
			return EVENT_TOKEN_PAY_1;
		case 1277:
			return EVENT_TOKEN_PAY_2;
		case 1278:
			return EVENT_TOKEN_PAY_3;
		case 1279:
			return EVENT_TOKEN_PAY_4;
		case 1280:
			return EVENT_TOKEN_PAY_5;
		default:
			return string.Empty;
			
		}
	}

	public void TutorialClear(User user){
		ArtWrapper.sendLtv (1265, EVENT_TOKEN_TUTO, "" + user.UserId);
	}

	/// <summary>
	/// Lower milestones are sent by hand for each case, so level 20 sends the 20, 10 and 5 events
	/// and level 10 sends 10 and 5; levels other than 5, 10 or 20 send nothing.
	/// </summary>
	public void PlayerLevel(int level, User user){
		switch (level) {
		case 20:
			ArtWrapper.sendLtv(1268, EVENT_TOKEN_LEVEL_20, "" + user.UserId);
			ArtWrapper.sendLtv (1267, EVENT_TOKEN_LEVEL_10, "" + user.UserId);
			ArtWrapper.sendLtv (1266, EVENT_TOKEN_LEVEL_5, "" + user.UserId);
			break;
		case 10:
			ArtWrapper.sendLtv (1267, EVENT_TOKEN_LEVEL_10, "" + user.UserId);
			ArtWrapper.sendLtv (1266, EVENT_TOKEN_LEVEL_5, "" + user.UserId);
			break;
		case 5:
			ArtWrapper.sendLtv (1266, EVENT_TOKEN_LEVEL_5, "" + user.UserId);
			break;
		}


	}

}
