/*
 * Shows the gacha result screen for the first drawn kaiju. SetResultData only stores the arrays.
 * Reset, once all three are set, swaps the titles, records the result count and calls
 * UpdateCurrent, which sets the title text and draws the kaiju. Drawing fills the status panel
 * with the kaiju's single matching level row and replaces the displayed object with a new one
 * under SSParentObj. Unlike the effect scene, the object is parented and layered immediately, with
 * no asset-bundle texture step, and is left active.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Ixvorio.GProject.Client.Models;



public class Scene6_77 : Scene
{
	public UILabel				titleText;
	public GameObject			topTitle;
	public GameObject			resultTitle;
	public GachaResultKaijuStatus kaijuStatus;
	public GameObject			SSParentObj;		// 怪獣を出現させる位置
	public Navigation           naviScript;
	
	private int					currentIdx;				// 現在表示してるレア度
	private int					length;					// 現在表示してるレア度の配列の長さ

	UserKaiju[]					resultKaijuArray;		// 全結果の怪獣の配列
	KaijuMaster[]				kaijuMasterArray;		// 結果の怪獣がマスターの配列
	KaijuLevelMaster[]			kaijuLevelArray;		// 結果の怪獣がマスターの配列
	GameObject					SSObj;					// 怪獣のSSデータ

	//  ----------------------------------

	public override void Awake() {
	}

	public override void Start() {
		// Navigation starts as soon as the scene starts, independent of whether result data has
		// arrived.
		naviScript.StartNavi();
	}
	public override void Update() { }

	//  ----------------------------------

	// 結果SsObjとマスタ設定
	public void SetResultData( UserKaiju[] result, KaijuMaster[] masterArray, KaijuLevelMaster[] levelArray ) {
		resultKaijuArray = result;
		kaijuMasterArray = masterArray;
		kaijuLevelArray = levelArray;
	}


	public override void Reset() {
		// Reset called before SetResultData does nothing, leaving the top title shown.
		if ( resultKaijuArray == null || kaijuMasterArray == null || kaijuLevelArray == null ) {
			return;
		}
		topTitle.SetActive( false );
		resultTitle.SetActive( true );

		// 結果の怪獣レア度配列の長さを設定
		length = resultKaijuArray.Length;

		UpdateCurrent();
	}


	// 怪獣の情報を設定
	private void UpdateKaijuDraw() {
		// 引いた怪獣マスタ 今回は一体のみ
		var uKaiju = SelectKaijuMaster( resultKaijuArray[0].KaijuMasterId );
		if ( uKaiju == null ) {
			return;
		}
		// その怪獣のレベルマスタ
		var kLevel = SelectLevelMaster( resultKaijuArray[0].Level, uKaiju.AttributeId );
		// A missing master or level row returns before anything changes, so the previous status
		// and object stay on screen.
		if ( kLevel == null ) {
			return;
		}
		List<KaijuLevelMaster> klmArray = new List<KaijuLevelMaster>();
		klmArray.Add( kLevel );

		// The status panel receives a one-element list holding only that level row.
		kaijuStatus.SetUpkaijuStatus( uKaiju, klmArray );


		// The previous object is destroyed before a new one is created, so only one is shown.
		if ( SSObj != null ) {
			Destroy( SSObj );
		}
		SSObj = GetKaijuSS( uKaiju.KaijuMasterId );
	}


	KaijuMaster SelectKaijuMaster(long kaijuMasterId) {
		foreach ( var master in kaijuMasterArray ) {
			if ( kaijuMasterId == master.KaijuMasterId ) {
				return master;
			}
		}
		return null;
	}


	KaijuLevelMaster SelectLevelMaster( int level, int attributeId ) {
		foreach ( var master in kaijuLevelArray ) {
			if ( master.AttributeId == attributeId && master.Level == level ) {
				return master;
			}
		}
		return null;
	}




	//  ----------------------------------------

	// 現在の怪獣の情報(レア度)を設定しなおす
	public void UpdateCurrent() {
		// 確認
		if ( length > 0 ) {
			titleText.text = "怪獣情報";

			UpdateKaijuDraw();
		}
	}



	//  ----------------------------------------

	// 与えられた怪獣マスタの情報から怪獣のSSデータを返す
	public GameObject GetKaijuSS( long kaijuMasterId ) {

		string kaiju_rpath = GetKaijuPath( kaijuMasterId );
		ResourceRequest req = Resources.LoadAsync( kaiju_rpath );
		// A missing prefab or failed cast falls back to the default kaiju, which is returned
		// without parenting, scaling or layer changes.
		if ( req == null || req.asset == null ) {
			return GetKaijuSSDefault();
		}
		GameObject SSObj = GameObject.Instantiate(req.asset) as GameObject;
		if ( SSObj == null ) {
			return GetKaijuSSDefault();
		}

		// The object is attached to SSParentObj at unit scale, and KaijuPositionAdjuster is given
		// both the object and the parent.
		SSObj.transform.parent = this.SSParentObj.transform;
		SSObj.transform.localScale = GameConst.VEC3_ONE;
		KaijuPositionAdjuster adjust = SSObj.AddComponent( "KaijuPositionAdjuster" ) as KaijuPositionAdjuster;
		adjust.SSObject = SSObj;
		adjust.KaijuParent = SSParentObj;

		// The object and all its children are set to layer 10, matching the effect scene.
		GameObject[] parts = GameObjectExtensions.GetChildren( SSObj, true );
		foreach ( GameObject part in parts ) {
			part.layer = 10;
		}
		SSObj.layer = 10;

		return SSObj;
	}

	// 心配でデフォルトのSSデータを渡しておく
	private GameObject GetKaijuSSDefault() {
		Debug.Log( "default kaiju ss data" );
		string elemental = string.Empty;
		string dir = "SsObjects/Kaiju/";
		string directory = "_anime_p/";
		string kind_p = "_anime_Control";
		string sCharaMasterId = "11801";
		// Same default path as GetKaijuPath's fallback; the method returns null if that asset is
		// missing too.
		elemental = dir + sCharaMasterId + directory + sCharaMasterId + kind_p;
		ResourceRequest request = Resources.LoadAsync( elemental );
		if ( request == null || request.asset == null ) {
			return null;
		}
		GameObject instance = GameObject.Instantiate( request.asset ) as GameObject;
		return instance;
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

			variationString = string.Format( "{0:D2}", variationNumber );

			// Same path rule as Scene6_76: IDs whose division by 10000 is 30 go to
			// "SsObjects/Arms/front/". Everything else stays under "SsObjects/Kaiju/" with the
			// two-digit variation appended.
			bool isFront = (charMasterId / 10000 == 30);
			string direction = (isFront ? "front/" : "back/");
			dir = (isFront ? "SsObjects/Arms/" + direction : dir);

			elemental = dir +  charMasterId + variationString + directory + charMasterId + variationString + kind_p;
		} else {
			elemental = dir + basic_kaiju_id + directory + basic_kaiju_id + kind_p;
		}
		return elemental;
	}


}
