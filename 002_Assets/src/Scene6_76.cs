/*
 * Builds and prepares the animated object for the first drawn kaiju in the gacha effect scene.
 * SetSSObjData stores the result and master arrays, replaces any previous object with one from
 * GetKaijuSS, and turns on one decoration by the kaiju's rank. GetKaijuSS loads a Resources prefab
 * from a path built by GetKaijuPath, falling back to a default kaiju, and when the download list
 * arrives WaitCreate applies asset-bundle textures, parents and hides the object, and calls
 * OnFinish. EnableSSObject shows the object later, and GetCurrentKaijuName and GetCurrentElementId
 * read the first result.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;



public class Scene6_76 : Scene
{
	/// <summary>
	/// Parent that WaitCreate attaches the kaiju object to.
	/// </summary>
	public GameObject			SSParentObj;
	//	白ss装飾
	public GameObject			[]effectObj;

	UserKaiju[]					resultKaijuArray;		// 結果の怪獣の配列
	KaijuMaster[]				kaijuMasterArray;		// 結果の怪獣がマスターの配列
	KaijuLevelMaster[]			kaijuLevelArray;		// 結果の怪獣がマスターの配列
	CharacterMaster[]			charaMasterArray;		// 結果の怪獣がマスターの配列
	GameObject					SSObj;					// 怪獣のSSデータ
	/// <summary>
	/// Stored by SetSSObjData and invoked at the end of WaitCreate.
	/// </summary>
	System.Action				OnFinish;

	//  ----------------------------------

	public override void Awake() {
	}

	public override void Start() { }
	public override void Update() { }



	public override void Reset() {
	}


	public string GetCurrentKaijuName() {
		string name = string.Empty;
		// SetSSObjData must run first; resultKaijuArray is only assigned there.
		if ( resultKaijuArray.Length <= 0 ) {
			return name;
		}
		if ( charaMasterArray == null ) {
			return name;
		}
		// Matches on the first result's CharacterMasterId. When no row matches, the empty string
		// is returned.
		var selected = charaMasterArray.Where(x => x.CharacterMasterId == resultKaijuArray[0].CharacterMasterId);
		if ( selected == null || selected.Count() <= 0 ) {
			return name;
		}
		return selected.First().CharacterName;
	}

	public int GetCurrentElementId() {
		if ( resultKaijuArray.Length <= 0 ) {
			return 1;		// プリズムのID
		}
		if ( kaijuMasterArray == null || kaijuMasterArray.Length <= 0 ) {
			return 1;		// プリズムのID
		}
		// Looks up the first result's KaijuMasterId and returns its ElementId, or 1 when anything
		// is missing.
		var selected = kaijuMasterArray.Where(x => x.KaijuMasterId == resultKaijuArray[0].KaijuMasterId);
		if ( selected == null || selected.Count() <= 0 ) {
			return 1;
		}

		return selected.First().ElementId;
	}

	public void EnableSSObject() {
		if ( SSObj != null ) {
			SSObj.SetActive( true );
		}
	}


	//  ----------------------------------------

	// 結果SsObjとマスタ設定
	public void SetSSObjData( UserKaiju[] result, KaijuMaster[] masterArray,
                              KaijuLevelMaster[] levelArray, CharacterMaster[] charaArray, 
                              System.Action onFinish ) {
		OnFinish = onFinish;
		resultKaijuArray = result;
		kaijuMasterArray = masterArray;
		kaijuLevelArray = levelArray;
		charaMasterArray = charaArray;

		// 結果の先頭の怪獣マスタ
		var KaijuMaster = SelectKaijuMaster( resultKaijuArray[0].KaijuMasterId );
		if ( KaijuMaster == null ) {
			return;
		}
		if ( SSObj != null ) {
			// Any earlier object is destroyed so that repeated calls leave only one kaiju
			// instance.
			Destroy( SSObj );
		}
		SSObj = GetKaijuSS( KaijuMaster.KaijuMasterId );


		int idx = 0;
		// Rank maps to an effect index: rank 1 or lower gives 0, 2 gives 1, 3 gives 2, 4 gives 3,
		// and anything higher gives 4. For example, rank 3 lights effectObj[2].
		if ( resultKaijuArray[0].Rank <= 1 ) {
			idx = 0;
		} else if ( resultKaijuArray[0].Rank <= 2 ) {
			idx = 1;
		} else if ( resultKaijuArray[0].Rank <= 3 ) {
			idx = 2;
		} else if ( resultKaijuArray[0].Rank <= 4 ) {
			idx = 3;
		} else {
			idx = 4;
		}

		// Exactly one effect is active when effectObj has more than idx entries. With fewer
		// entries, every effect is turned off.
		for ( int k = 0; k < effectObj.Length; k++ ) {
			effectObj[k].SetActive( idx == k ? true : false );
		}
	}


	//  ----------------------------------------

	// 与えられた怪獣マスタの情報から怪獣のSSデータを返す
	public GameObject GetKaijuSS( long kaijuMasterId ) {

		string kaiju_rpath = GetKaijuPath( kaijuMasterId );
		ResourceRequest req = Resources.LoadAsync( kaiju_rpath );
		GameObject SSObj;
		// A missing asset falls back to the default kaiju object.
		if ( req == null || req.asset == null ) {
			SSObj = GetKaijuSSDefault();
		} else {
			SSObj = GameObject.Instantiate( req.asset ) as GameObject;
		}

		// The callback captures this local SSObj, so WaitCreate runs on the same instance that is
		// returned, once the download list arrives.
		SceneManager.ComManager.GetDownLoadList(
			(res)=>
			{
                StartCoroutine( WaitCreate( SSObj, res ) );
			}
		);


		if ( SSObj == null ) {
			return GetKaijuSSDefault();
		}
		// Places the object far below its parent's origin until WaitCreate reparents it.
		SSObj.transform.SetLocalPositionY( -9999.0f );		// kaiju_ss の位置をy位置を調整したため

		return SSObj;
	}

	// 与えられたId情報から怪獣のss読み込みパスを返す
	public string GetKaijuPath( long kaijuMasterId ) {
		string elemental = string.Empty;
		string dir = "SsObjects/Kaiju/";
		string directory = "_anime_p/";
		string kind_p = "_anime_Control";
		int basic_kaiju_id = 11801;

		KaijuMaster selectedKaiju = null;
		if ( kaijuMasterArray != null ) {
			var selected = kaijuMasterArray.Where(x => x.KaijuMasterId == kaijuMasterId);
			if ( selected.Count() > 0 ) {
				selectedKaiju = selected.First();
			}
		}

		if ( selectedKaiju != null ) {
			long charMasterId = selectedKaiju.CharacterMasterId;
			long variationNumber = selectedKaiju.VariationId;

			string variationString;

			// D2 pads the variation to two digits, so VariationId 5 becomes "05".
			variationString = string.Format( "{0:D2}", variationNumber );

			// A CharacterMasterId whose integer division by 10000 is 30 uses the Arms front
			// folder. For example, 300123 with variation 5 gives
			// "SsObjects/Arms/front/30012305_anime_p/30012305_anime_Control". Other IDs stay under
			// "SsObjects/Kaiju/".
			bool isFront = (charMasterId / 10000 == 30);
			string direction = (isFront ? "front/" : "back/");
			dir = (isFront ? "SsObjects/Arms/" + direction : dir);

			elemental = dir +  charMasterId + variationString + directory + charMasterId + variationString + kind_p;
		} else {
			// With no matching master, the path uses 11801 without a variation suffix.
			elemental = dir + basic_kaiju_id + directory + basic_kaiju_id + kind_p;
		}
		return elemental;
	}


	// SSデータ読み込みが終るまで待つ
	IEnumerator WaitCreate( GameObject SSObj, Dictionary<string, DownloadList2Master> downloadList ) {

		// 色画像を習得
		while ( SSObj.GetComponentInChildren<Script_SpriteStudio_PartsRoot > () == null ) {
			yield return null;
		}
		var srs = SSObj.GetComponentsInChildren<Script_SpriteStudio_PartsRoot>();

		var TableMaterial = srs[0].TableMaterial;

		// material[].name == mainTexture[].name となっている。
		string[] nameList = TableMaterial.Select (x => x.name.Remove (x.name.Length - 4)).ToArray ();
		nameList = new HashSet< string >(nameList).ToArray();

		AssetBundleDownloader dlScript = this.GetComponentInParent<AssetBundleDownloader> ();
		Dictionary<string, DownloadList2Master> dlDic = downloadList;

		foreach (var name in nameList) {

			if ( dlDic.ContainsKey( name ) ) {
				DownloadList2Master dl = dlDic[name];

				// The texture goes on every material whose trimmed name matches it. The coroutine
				// does not wait for these callbacks before reparenting and calling OnFinish.
				dlScript.GetTextureSS( dl, (res) => {
					foreach ( var item in TableMaterial ) {
						if ( res.name == item.name.Remove( item.name.Length - 4 ) ) {
							item.mainTexture = res;
						}
					}
				});
			}
		}

		SSObj.transform.parent = this.SSParentObj.transform;
		SSObj.transform.localScale = GameConst.VEC3_ONE;

		KaijuPositionAdjuster adjust = SSObj.AddComponent("KaijuPositionAdjuster") as KaijuPositionAdjuster;
		adjust.SSObject = SSObj;
		adjust.KaijuParent = SSParentObj;

		// Stays inactive until EnableSSObject turns it on.
		SSObj.SetActive( false );

		// The object and all its children are moved to layer 10.
		GameObject[] parts = GameObjectExtensions.GetChildren( SSObj, true );
		foreach ( GameObject part in parts ) {
			part.layer = 10;
		}
		SSObj.layer = 10;
		
		if ( OnFinish != null ) OnFinish();
	}


	// 心配でデフォルトのSSデータを渡しておく
	private GameObject GetKaijuSSDefault() {
		// Uses the same 11801 path as GetKaijuPath's fallback; it returns null if that asset is
		// also missing.
		Debug.Log( "default kaiju ss data" );
		string elemental = string.Empty;
		string dir = "SsObjects/Kaiju/";
		string directory = "_anime_p/";
		string kind_p = "_anime_Control";
		string sCharaMasterId = "11801";
		elemental = dir + sCharaMasterId + directory + sCharaMasterId + kind_p;
		ResourceRequest request = Resources.LoadAsync( elemental );
		if ( request == null || request.asset == null ) {
			return null;
		}
		GameObject instance = GameObject.Instantiate( request.asset ) as GameObject;
		return instance;
	}


	/// <summary>
	/// Linear search that returns the first matching row, or null.
	/// </summary>
	KaijuMaster SelectKaijuMaster(long kaijuMasterId) {
		foreach ( var master in kaijuMasterArray ) {
			if ( kaijuMasterId == master.KaijuMasterId ) {
				return master;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first row matching both attribute and level, or null; kaijuLevelArray must
	/// already be set.
	/// </summary>
	KaijuLevelMaster SelectLevelMaster( int level, int attributeId ) {
		foreach ( var master in kaijuLevelArray ) {
			if ( master.AttributeId == attributeId && master.Level == level ) {
				return master;
			}
		}
		return null;
	}
}
