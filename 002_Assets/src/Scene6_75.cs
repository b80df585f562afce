/*
 * Runs the tutorial's single gacha draw and hands the result to the effect and result scripts.
 * Start finds the communication controller, refreshes the user to put their name on the navi
 * label, asks for the kaiju master dictionary, loads the level and character masters, then starts
 * the navigation, whose finish opens dialog 0. ExeTutorialGacha starts a coroutine that waits
 * until all three master sets are filled before rolling. On success the roll refreshes the user,
 * sets the tutorial state to PURCHASE, passes the drawn kaiju on and registers the first as
 * favourite. Errors show a dialog and move to scene "6".
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Models.Gacha;


public class Scene6_75 : Scene
{
	public Scene6_76			effectScript;
	public Scene6_77			resultScript;
	public Navigation			naviScript;
	public UILabel              nameNavi;                   //  チュートリアルナビのラベル
	public Dialog2				dlg;						// tutorialチェック用
	public TutorialUserData		userDataScript;				// TutorialUserデータスクリプト
	KaijuLevelMaster[]          kaijuLevelMasterData;
	CharacterMaster[]           characterMasterData;
	CommunicationDataController comDataCtrl;
	Dictionary<long, KaijuMaster> kaijuMasterList;


	//  ----------------------------------------

	public override void Awake() 
	{
	}

	public override void Start() 
	{ 
		// Polls once per frame until a CommunicationDataController component is found on the named
		// object.
		StartCoroutine(GetComDataCtrl());

		SceneManager.sceneController.EnableLoading(832, 0, true );

		SceneManager.ComManager.GameApi.UpdateUser(
			(u)=>
			{
				// Prepends to the label's existing text, so the scene's text stays as a suffix; a
				// second callback would prepend the name again.
				nameNavi.text = u.Name + nameNavi.text;
				SceneManager.sceneController.DisableLoading( 832 );
			},
			null
		);

		SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary(
				(kaiju) => {
					// kaijuMasterList stays null until this callback runs, and WaitExeGachaRoll
					// blocks on that.
					kaijuMasterList = kaiju;
				}
		); 
		StartCoroutine(LoadMasterDataAndUserData( null ));

		// The finish callback is registered before StartNavi so it is in place when the navigation
		// ends.
		naviScript.SetOnFinish( () => DialogManager.ShowDialogAtIndex( 0 ) );

		naviScript.StartNavi();
	}
	public override void Update() { }


	// マスターデータ&ユーザデータロード
	IEnumerator LoadMasterDataAndUserData(Action onFinish = null)
	{
		SceneManager.sceneManager.Comon.LoadMaster<KaijuLevelMaster>( "kaiju_level_master" );
		SceneManager.sceneManager.Comon.LoadMaster<CharacterMaster>( "character_master" );

		SceneManager.sceneController.EnableLoading( false, 0, true );

		// Polls once per frame. On a cache error the flag is reset so the dialog appears once per
		// error, but the loop keeps waiting until the dialog's button changes scene.
		while( ! Cache.IsPrepared( new string[]{ "kaiju_level_master", "character_master" } ) ) {
			if ( Cache.HasError ) {
				Cache.ResetError();

				DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。",
					() => {
						SceneManager.sceneController.DisableLoading( true );
						SceneManager.sceneController.SetNextScene( "6" );
					},
					null, true, "はい"
				);
				
			}
			yield return null;
		}
		kaijuLevelMasterData = Cache.GetMaster<KaijuLevelMaster>("kaiju_level_master");
		characterMasterData = Cache.GetMaster<CharacterMaster>("character_master");
		// Start passes null, so here the coroutine only fills the two master arrays.
		if ( onFinish != null ) onFinish();
	}



	// マスターデータが揃うまで待ってからガチャを実行
	System.Collections.IEnumerator WaitExeGachaRoll( int gachaMasterId, int count, long nonce ) {

		SceneManager.sceneController.EnableLoading( 5519, 2, true );
		// All three master sets must be non-null because SetResult indexes kaijuMasterList and
		// filters kaijuLevelMasterData.
		while( kaijuLevelMasterData == null || characterMasterData == null || kaijuMasterList == null ) {
			yield return null;
		}

		ExecGachaRoll( gachaMasterId, count, nonce );
	}


	IEnumerator GetComDataCtrl() {
		while ( comDataCtrl == null ) {
			GameObject obj = GameObject.Find ("CommunicationDataController");
			if ( obj != null ) {
				comDataCtrl = obj.GetComponent <CommunicationDataController> ();
				if ( comDataCtrl != null ) {
					yield break;
				}
			}
			yield return null;
		}
	}




	//  ----------------------------------

	public void ExeTutorialGacha()
	{
		DialogManager.CloseAllDialog( true, false );

		GachaMaster _GMaster = new GachaMaster();
		int gMasterId = _GMaster.GachaMasterId;
		int count = 1;
		// UnityEngine.Random.Range with ints excludes the upper bound, so the nonce is in 0 to
		// 99999998.
		int nonce = UnityEngine.Random.Range( 0, 99999999 );

		StartCoroutine( WaitExeGachaRoll( gMasterId, count, nonce ) );
	}

	private void ExecGachaRoll( int gachaMasterId, int count, long nonce ) {
		SceneManager.ComManager.GameApi.GachaRoll(
				1, count, nonce, 
				( kaiju ) => {


					SceneManager.ComManager.GameApi.UpdateUser(
						(user)=>
						{
							// The calls are nested so that the result is set only after the user
							// refresh and the tutorial state update have both returned.
							SceneManager.UpdateTutorialState( Extensions.TUTORIAL_STATE.PURCHASE, 
							(u) => 
							{
								// ガチャ演出、結果に引いた怪獣を設定
								SetResult( kaiju );

								userDataScript.IsPickGacha = true;

								// お気に入り怪獣登録
								SceneManager.ComManager.GameApi.AddFavoriteUserKaijuId(
									kaiju[0].KaijuId,
									( info ) => { },
									( error ) => { }
								);
							});
						},
						null
					);
				},
				( error ) => {
					// Loading is turned off before the dialog and again when its button is
					// pressed, before the scene switch.
					SceneManager.sceneController.AllDisableLoading();
					DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。",
							() => {
								SceneManager.sceneController.AllDisableLoading();
								SceneManager.sceneController.SetNextScene( "6" );
							},
							null, true, "はい"
							);
				} );
	}


	//  ----------------------------------------

	private void SetResult( UserKaiju[] uks ) {

		var results = uks;
		List<int[]> klm_ids = new List<int[]>();
		foreach (var result in results) {
			// The indexer throws if a drawn kaiju's KaijuMasterId is not in the dictionary. Each
			// entry is an {AttributeId, Level} pair.
			klm_ids.Add (new int[]{ kaijuMasterList[result.KaijuMasterId].AttributeId, result.Level });
		}
		// Keeps every level master row matching any pair; for example a kaiju with attribute 3 at
		// level 1 keeps the rows with AttributeId 3 and Level 1.
		var klm = kaijuLevelMasterData.Where (x => klm_ids.Any (y => y[0] == x.AttributeId && y[1] == x.Level)).ToList();
		
		effectScript.SetSSObjData( results, kaijuMasterList.Values.ToArray( ), klm.ToArray(),
			characterMasterData, () => { SceneManager.sceneController.DisableLoading( 5519 ); SceneManager.sceneController.SetScene( "6-76", false ); } );
		resultScript.SetResultData( results, kaijuMasterList.Values.ToArray(), klm.ToArray() );
	}
}
