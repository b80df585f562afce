/*
 * Builds the tutorial's starting party from the user's kaiju and exposes data that Scene6_78 waits
 * on. Start loads the point master and requests the kaiju level master list. Update polls each
 * frame: it reads the user kaiju list once IsPickGacha is set, calls SetParty when both lists
 * exist, clears inCreateParty when the first icon appears, and copies point master id 1 to
 * comDataCtrl. SetParty takes up to three kaiju, shows their summed stats, saves their ids to
 * PlayerPrefs, creates icons and publishes a six-slot party.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;
using System;

public class TutorialUserData : MonoBehaviour {

	public GameObject[] parentObj_p;

	public UILabel[] partyParam;

	UserKaijuList userKaijuList;

	PointMaster[] pointMaster;

	CommunicationDataController comDataCtrl;
	
	bool isSetParty;

	bool inCreateParty;

	GameObject[] iconObj;

	bool isErrored;

	long[,] memberSetId;

	bool isPickGacha;

	public void Start(){
		comDataCtrl = CommunicationDataController.ComDataCtrl;
		StartCoroutine (LoadMasterData ());
		SceneManager.ComManager.GetKaijuLevelMasterList ();
	}

	/// <summary>
	/// Waits for "point_master" in the cache. On the first cache error it shows a dialog that
	/// returns to scene "6"; a later error ends the coroutine. onFinish runs only after success.
	/// </summary>
	IEnumerator LoadMasterData(Action onFinish=null){
		SceneManager.sceneManager.Comon.LoadMaster<PointMaster>("point_master");
		while(!Cache.IsPrepared("point_master")){
			if(Cache.HasError){
				// isErrored also makes Update return early, so nothing else proceeds after a load
				// error.
				if(isErrored){
					yield break;
				}else{
					isErrored = true;
					Cache.ResetError();
					SceneManager.sceneController.AllDisableLoading();
					DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。",
					                                        () => {
						SceneManager.sceneController.AllDisableLoading();
						SceneManager.sceneController.SetNextScene("6");
						
					});
				}
				
			}
			yield return null;
		}
		pointMaster = Cache.GetMaster<PointMaster> ("point_master");

		if(onFinish != null)
			onFinish();
	}

	// Update is called once per frame
	public void Update () {
		if(isErrored)
			return;

		if ( iconObj != null &&
			 iconObj[0] != null &&
			 inCreateParty){
			inCreateParty = false;
		}
		if ( userKaijuList == null && isPickGacha ) {
			userKaijuList = SceneManager.ComManager.UserKaijuList;
		}
		if (!isSetParty && userKaijuList != null && SceneManager.ComManager.KaijuLevelMasterList != null) {
			SetParty();
		}
		// First throws if no entry has id 1.
		if (pointMaster != null && comDataCtrl.PointMaster == null) {
			IEnumerable<PointMaster> pm = pointMaster.Where(x => x.PointMasterId == 1);
			comDataCtrl.PointMaster = pm.First ();
		}
	}

	void SetParty(){
		var userKaijus = userKaijuList.UserKaiju;
		// At most three kaiju are used; for example, 5 owned gives 3, and 2 owned gives 2.
		int dispCnt = (userKaijus.Length >= 3) ? 3 : userKaijus.Length;
		memberSetId = new long[dispCnt,2];
		iconObj = new GameObject[dispCnt];
		List<UserKaiju> troops = new List<UserKaiju>();
		for(int mem = dispCnt - 1; mem >= 0; mem--)
			troops.Add(userKaijus[mem]);
		
		var kaijuMasterList = userKaijuList.KaijuMasterList;
		var cids = kaijuMasterList.Select(x => x.CharacterMasterId).ToArray();
		var vids = kaijuMasterList.Select(x => x.VariationId).ToArray();
		
		inCreateParty = true;
		
		int memCnt = 0;
		List<UserKaiju> party = new List<UserKaiju>();
		int[] statusSum = new int[4];
		// This walks the indexes in reverse, so memCnt 0 takes the last used kaiju. With dispCnt
		// 3, memCnt 0, 1 and 2 map to indexes 2, 1 and 0.
		for(int mem = dispCnt - 1; mem >= 0; mem--) {
			party.Add(userKaijus[mem]);
			memberSetId[memCnt, 0] = userKaijus[mem].KaijuId;
			memberSetId[memCnt, 1] = 0;
			PlayerPrefs.SetString("PartyPlayer" + memCnt, userKaijus[mem].KaijuId.ToString());
			PlayerPrefs.SetString("PartyIsPlayer" + memCnt, "0");
			// Both lookups use First, which throws when no master matches the kaiju or its level
			// and attribute.
			var km = kaijuMasterList.Where (x => x.KaijuMasterId == userKaijus [mem].KaijuMasterId).First ();
			var kll = SceneManager.ComManager.KaijuLevelMasterList.Where(x => (x.Level == userKaijus[mem].Level) && (x.AttributeId == km.AttributeId)).First();
			var status = SceneManager.SearchData.GetKaijuStatus(km, kll);
			for(int i = 0; i < statusSum.Length; i++)
				statusSum[i] += status[i];
			memCnt++;
		}
		partyParam[0].text = statusSum[0].ToString();
		partyParam[1].text = statusSum[1].ToString();
		partyParam[2].text = statusSum[2].ToString();
		// The fourth figure is an integer average; for example, a sum of 31 over 3 members shows
		// 10.
		partyParam[3].text = (statusSum[3] / dispCnt).ToString();
		// The party is padded with nulls to six slots; three members add three nulls.
		for (int u = 0; u < 6 - dispCnt; u++) {
			party.Add(null);
		}
		memCnt = 0;
		for(int mem = dispCnt - 1; mem >= 0; mem--) {
			// slot copies the index for the callback, so icons are stored by kaiju index while
			// parents go by memCnt. iconObj[0] holds the icon of userKaijus[0], which Update
			// watches.
			int slot = mem;
			// Old children under the parent are destroyed so icons do not stack on repeated
			// builds.
			var tmp = parentObj_p[memCnt].GetChildren(true);
			foreach(var t in tmp){
				if(t != null){
					Destroy(t);
				}
			}
			SceneManager.sceneManager.IconFactory.CreateKaijuIcon(
				userKaijus[mem],
				parentObj_p[memCnt],
				20,
				IconFactory.KAIJU_ICON_SIZE.MIDDLE,
				icon=>{
					iconObj[slot] = icon.gameObject;
					icon.SetPos(new Vector2(0, 0));
					icon.SetScale(new Vector2(1, 1));
					//using colider
					var bc = iconObj[slot].GetComponent<BoxCollider>();
					// The collider and button are disabled, so the icons only display and cannot
					// be clicked.
					if(bc != null)
						bc.enabled = false;
					//using button
					var b = iconObj[slot].GetComponent<UIButton>();
					if(b != null)
						b.enabled = false;
				});
			memCnt++;
		}
		// isSetParty stops Update from calling SetParty again.
		comDataCtrl.PartyMember = party.ToArray();
		isSetParty = true;
	}

	public UserKaijuList UserKaijuList { get { return userKaijuList; } }
	public PointMaster[] PointMaster{
		get {
			return pointMaster;
		}
	}
	public bool InCreateParty{
		get { return inCreateParty; }
	}
	public bool IsPickGacha { set { isPickGacha = value; } }
}
