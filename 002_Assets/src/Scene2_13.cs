/*
 * Runs the screen where the player picks up to six kaiju for the defence party and sends that
 * party to the server. Release calls CreateParty, which rebuilds the six slots from the
 * controller's defence deck, from the last local edit, or from an automatic pick. Reset starts
 * coroutines that wait for the slots and the user data. The slot arrays memberSetId, memberData
 * and iconObj are indexed 0 to 5 and changed by SetMonster and ResetParty. After each change,
 * UpdateScrollEnable tells DefMonsterScroll[0] which kaiju may still be chosen, and UpdateParty
 * converts the slots and calls SetDeck.
 */
using UnityEngine;
using System.Collections.Generic;

using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;


using System;
using System.Linq;


/****************************************
*
* 防衛画面  防衛怪獣を選択する
*
*
*****************************************/

public class Scene2_13 : Scene
{
	/// <summary>
	/// memberData is sized by this constant, while the other slot arrays and loops use the literal
	/// 6, so both values must stay equal or slot indexing goes out of range.
	/// </summary>
	const int memberMax = 6;					// パーティー編成数

	public GameObject memberPf;					// プレハブ　防衛怪獣を設定する枠
	public GameObject lockPf;					// プレハブ　枠ロック演出

	public PvpController pvpController;			// パーティー編成に使う情報
	public GameObject[] partyParentObj;			// メンバーのオブジェクトを出す場所
	public KaijuSelect kaijuSelectScript;		// 怪獣選択画面
	public GameObject[] setKaijuButton;			// セットボタン[0]　セットを外すボタン[1]

	public Scene2_10 detailScript;				// 怪獣情報データを取得するのに使用

	public PartyStatus partyStatus;				// パーティーステータスを表示するクラス

	public StatusDraw statusDraw;				// 怪獣ステータスを表示するクラス

	public GameObject iconParent;				// 怪獣アイコンを表示する親


	public PertyAnimationController pertyAnimationController;		// 演出スクリプト

	/// <summary>
	/// Turned on in Reset and off again in Release.
	/// </summary>
	public GameObject[] dialogObj;				// ダイアログの親取得用

	/// <summary>
	/// Stays null until the first CreateParty, and WaitCreateParty polls for that.
	/// </summary>
	GameObject[] partyObj;						// メンバーのオブジェクト
	GameObject[] selected;						// メンバーの選択中表現
	UserKaiju[] memberData;						// メンバーデータ

	UIButton[] memberButton;					// メンバー達のUIButton


	GameObject[] iconObj;						// 怪獣アイコン
	List<GameObject> emptyIcons;				// 怪獣アイコンが無い防衛怪獣の枠

	/// <summary>
	/// Parsed from the pressed slot button's name, and set to -1 by ResetParty. SetMonster falls
	/// back to it when called with idx -2.
	/// </summary>
	int selectMemberIdx;			// 今選んでいるメンバーIndex
	/// <summary>
	/// Values of 0 or less mean no kaiju. OnClickUnsetMonsterDialog sets it to -1 so that
	/// SetMonster clears the slot.
	/// </summary>
	long selectKaijuId;				// 今選んでいる怪獣ID

	/// <summary>
	/// Holds -1 for an empty slot. UpdateParty turns -1 into 0 before sending.
	/// </summary>
	long[] memberSetId;				// 防衛にセットした怪獣ID

	GameObject dialogIconObj;		// ダイアログに表示するアイコン(さわってはらない、アイコンがなくなることがある)

	/// <summary>
	/// Set to true only after SetDeck succeeds and reset in Reset. While true, CreateParty rebuilds
	/// from memberData instead of the controller's deck.
	/// </summary>
	bool isUpdateParty;				// パーティーの更新があったか(trueは防衛画面で行われた)
	/// <summary>
	/// False while CreateParty runs and true once all slots exist. Update reads it to drive the
	/// loading indicator.
	/// </summary>
	bool isCreateParty;				// パーティー枠が生成されたか

	public override void Start() {}

	/// <summary>
	/// Checks IsLoading first so that Enable and Disable are only called when the shown state must
	/// change: loading appears while the slots are unbuilt and is hidden once they exist.
	/// </summary>
	public override void Update() 
	{
		if (!SceneManager.sceneController.IsLoading ((int)GameConst.LOADING.WAIT_CREATE_PARTY))
		{
			if (!isCreateParty)
			{
				SceneManager.sceneController.EnableLoading ((int)GameConst.LOADING.WAIT_CREATE_PARTY, 0, true);
			}
		}
		else 
		{
			if (isCreateParty)
			{
				SceneManager.sceneController.DisableLoading ((int)GameConst.LOADING.WAIT_CREATE_PARTY);
			}
		}
	}

	// シーン遷移前
	public override void Reset()
	{
		// Both coroutines poll once per frame until their data appears.
		StartCoroutine (WaitCreateParty ());
		StartCoroutine (SetKaijuNum ());

		isUpdateParty = false;

		foreach (GameObject tmp in this.dialogObj)
		{
			tmp.SetActive (true);
		}
	}

	// 怪獣の最大数セット
	private System.Collections.IEnumerator SetKaijuNum()
	{
		// Waits for both the user and the kaiju list, because the lines below read from both.
		while (SceneManager.ComManager.User == null || pvpController.UserKaijuList == null)
		{
			yield return null;
		}

		// 防衛怪獣の最大数取得
		this.kaijuSelectScript.HaveNum = this.pvpController.UserKaijuList.UserKaiju.Length;
		UserStatus status = SceneManager.ComManager.User.UserStatus;
		// The box limit is the base limit plus the added limit, for example 100 + 20 = 120.
		this.kaijuSelectScript.BoxLimit = status.BoxLimit + status.BoxLimitAdd;
	}

	// 防衛パーティー枠作成待ち
	private System.Collections.IEnumerator WaitCreateParty()
	{
		// Uses a loading key separate from Update's, and clears it as soon as CreateParty has
		// assigned partyObj.
		SceneManager.sceneController.EnableLoading ((int)GameConst.LOADING.WAIT_CREATE_PARTY_SCENE_RESET, 0, true);

		// パーティー作成待ち
		while (this.partyObj == null)
		{
			yield return null;
		}

		SceneManager.sceneController.DisableLoading ((int)GameConst.LOADING.WAIT_CREATE_PARTY_SCENE_RESET);
	}

	// シーン遷移後
	public override void Release()
	{
		foreach (GameObject tmp in this.dialogObj)
		{
			tmp.SetActive (false);
		}

		CreateParty ();
		// The flag is set only after the slots have been rebuilt.
		this.pvpController.IsLastSceneDef = true;
	}

	//防衛画面に移行(同時に編成済みは直す)
	public void OnClickMoveMenu()
	{
		// 防衛編成が空じゃないか
		if (this.pvpController.DefenceDeck == null || this.pvpController.DefenceDeck.All (x => x == null || !(x.KaijuId > 0)))
		{
			// The deck counts as empty when it is null or when every entry is null or has KaijuId
			// 0 or less; that case goes to scene "2", and any other case goes to "2-10".
			SceneManager.sceneController.SetNextScene ("2");
		}
		else 
		{
			SceneManager.sceneController.SetScene ("2-10", false);
		}
	}

	// 怪獣のボタンを押した
	public void OnClickKaiju()
	{
		// The button's GameObject name carries the kaiju ID, and int.Parse throws if the name is
		// not numeric. An ID of 0 or less goes to the empty-icon branch.
		selectKaijuId = int.Parse (UIButton.current.name);

		if (selectKaijuId > 0)
		{
			CreateMonsterData ();

			// A result below 0 means the kaiju is not in the party, so the set button is shown;
			// otherwise the unset button is shown.
			if (GetSetMonsterIdx (selectKaijuId) < 0) 
			{
				setKaijuButton [0].SetActive (true);
				setKaijuButton [1].SetActive (false);
			} 
			else 
			{
				setKaijuButton [0].SetActive (false);
				setKaijuButton [1].SetActive (true);
			}

			DialogManager.ShowDialogAtName("MonsterDialog", true, true);
		}
		// 空のアイコンを押した時の動作
		else
		{
			OnClickSetMonsterDialog ();
		}
	}

	// パーティーのボタンを押した
	public void OnClickParty()
	{
		selectMemberIdx = int.Parse (UIButton.current.name);

		// 押したメンバー見て、今選べるなら怪獣一覧出す
		int lv = selectMemberIdx - 3;

		// Slots 0 to 2 always open the list. Slot n from 3 upward opens it only if slot n-3 is
		// filled, so slot 4 needs slot 1 to be filled first.
		if (lv < 0 || memberSetId [lv] > 0)
		{
			UpdateScrollEnable (selectMemberIdx);
			// The member buttons stay disabled until SetMonster or ActivateMemberButton turns them
			// on again.
			SetMemberButtonEnable (false);

			this.kaijuSelectScript.Open ();
		}
	}

	// 怪獣選択の終了ボタン
	public void OnClickClose()
	{
		this.kaijuSelectScript.Close ();
	}

	// メンバーのボタンを押せるようにする
	public void ActivateMemberButton()
	{
		SetMemberButtonEnable (true);
	}

	// 防衛パーティー生成
	public void CreateParty()
	{
		isCreateParty = false;

		// 消す
		foreach (GameObject parentObj in partyParentObj)
		{
			// Every child of every slot parent is destroyed before the slots are rebuilt.
			GameObject[] delObj = parentObj.GetChildren (true);
			if (delObj != null)
			{
				foreach (GameObject deleteTarget in delObj)
				{
					if (deleteTarget != null) GameObject.Destroy (deleteTarget);
				}
			}
		}
		Resources.UnloadUnusedAssets ();

		List<UserKaiju> defDeck = pvpController.DefenceDeck;

		// 防衛編成が無いか、防衛画面でパーティー更新していたらこっち
		if (isUpdateParty || defDeck == null)
		{
			// After an edit on this screen, the previous slot contents take priority, and they are
			// read before memberData is reallocated below.
			if (memberData != null)defDeck = memberData.ToList ();

			if (defDeck == null)defDeck = new List<UserKaiju> ();

			// Auto-fill runs only when all entries are null; All is also true for an empty list.
			// It adds the favourite first, then kaiju in SortKaiju order, skipping the favourite
			// and any character master ID already used, until there are six.
			if (defDeck.All (x => x == null))
			{
				defDeck.Clear();

				int memCnt = 0;
				List<int> sortIdx = SortKaiju ();
				long favoriteId = pvpController.FavoriteUserKaijuId;
				// The favourite's ID must exist in this array, because First() throws when nothing
				// matches.
				UserKaiju[] array = pvpController.UserKaijuList.UserKaiju;
				// もっともお気に入りの子を入れる
				if (favoriteId > 0)defDeck.Add (array.Where (x => x.KaijuId == favoriteId).First());

				// ソートされる
				int listCnt = sortIdx.Count();
				for (; memCnt < listCnt; memCnt++)
				{
					if (6 <= defDeck.Count ())break;

					// 一致するなら入れない
					if (favoriteId == array [sortIdx [memCnt]].KaijuId)continue;

					// 同キャラチェック
					if (defDeck.Any(x => x.CharacterMasterId == array[sortIdx[memCnt]].CharacterMasterId))continue;

					defDeck.Add (array [sortIdx [memCnt]]);
				}

				// 今入れた数が足りなかったらnullを入れる
				while (memCnt < 6) 
				{
					// memCnt counts the entries scanned, not the entries added. With three owned
					// kaiju, one skipped as a same-character duplicate, two are added and three
					// nulls follow, giving five entries; the i < count check below handles the
					// shorter list.
					defDeck.Add (null);
					memCnt++;
				}
			}
		}

		// All slot arrays are reallocated on every rebuild, so any ID not carried in defDeck is
		// lost.
		partyObj = new GameObject[6];
		memberData = new UserKaiju[memberMax];
		memberSetId = new long[6];
		selected = new GameObject[6];
		memberButton = new UIButton[6];
		iconObj = new GameObject[6];
		emptyIcons = new List<GameObject> ();

		int count = 0;
		if (defDeck != null)
		{
			count = defDeck.Count ();
		}

		for (int i = 0; i < memberMax; i++) 
		{
			// 枠のロック演出
			if (i >= 6)
			{
				GameObject lockObj = (GameObject)Instantiate (lockPf, new Vector3 (0, 0, 0), Quaternion.identity);
				lockObj.transform.parent = partyParentObj[i].transform;
				lockObj.transform.SetLocalPosition (0, 0, 0);
				lockObj.transform.SetLocalScale(1f, 1f, 1f);

				UILabel lockVal = lockObj.GetComponentInChildren<UILabel> ();
				if (lockVal != null)
				{
					// The unlock level is printed as two digits, so level 5 shows as "Lv.05".
					lockVal.text = string.Format ("Lv.{0:D2}", GetUnlockLevel (i));
				}

				continue;
			}

			// アイコンが無い怪獣枠作成

			// 怪獣IDを枠に貼る
			memberSetId[i] = -1;

			partyObj [i] = (GameObject)Instantiate (memberPf, new Vector3 (0, 0, 0), Quaternion.identity);
			partyObj [i].transform.parent = partyParentObj [i].transform;
			partyObj [i].transform.SetLocalPosition (0, 0, 0);

			// アイコンが出ていない怪獣枠を動かすためにリストに入れておく
			emptyIcons.Add (this.partyObj [i]);

			partyObj [i].transform.localScale = new Vector3 (1f, 1f, 1f);
			// The prefab must have a child named "Selected", otherwise .gameObject throws.
			selected[i] = partyObj [i].transform.Find("Selected").gameObject;
			// The slot's own button and collider are turned off below. The UIButton on the parent
			// is the one that SetMemberButtonEnable toggles.
			memberButton[i] = partyParentObj [i].GetComponent<UIButton> ();

			// 説明通りなので説明なし
			partyObj [i].GetComponent<UIButton> ().enabled = false;
			partyObj [i].GetComponent<BoxCollider> ().enabled = false;

			// A deck entry missing at this position, or null, leaves the slot empty (-1).
			if (defDeck != null && i < count && defDeck[i] != null)
			{
				memberSetId[i] = defDeck [i].KaijuId;
			}
			else 
			{
				memberSetId[i] = -1;
			}

			// おなじスクリプトとして、空のアイコンは活性/非活性でやってるしゃちょおお
			GameObject emptyIcon = partyObj [i].transform.Find ("EmptyIcon").gameObject;

			// 防衛用に設定された怪獣
			if (memberSetId [i] >= 0)
			{
				// 怪獣データセット
				memberData[i] = GetPlayerData(memberSetId[i]);

				// データが一致しなかったら、念のため怪獣枠を落とす
				if (memberData [i] != null)
				{
					// Hides this kaiju in the selection list so it cannot be picked a second time.
					pvpController.DefMonsterScroll [0].SetEnable (memberSetId [i], false);
				}
				else 
				{
					// An ID that is no longer among the owned kaiju is treated as an empty slot.
					memberSetId [i] = -1;
				}

				// データがあったら子に作成
				if (memberData[i] != null)
				{
					// 子オブジェクトにアイコン作成
					SetIconChild(i);
					// 説明通りなので説明なし
					emptyIcon.SetActive (false);
					// ステータス表示
					SetKaijuStatus (i, memberData [i]);
				} 
				// データが無かったら処理を落とす
				else 
				{
					DeleteIconObj (i);
					// 説明通りなので説明なし
					emptyIcon.SetActive (true);
					// ステータス表示
					SetKaijuStatus(i, null);
				}
			}
			// 空のパーティー枠の場合
			else 
			{
				DeleteIconObj (i);
				// 説明通りなので説明なし
				emptyIcon.SetActive (true);
			}

			// Slot 0 keeps its background sprite. Every other slot hides it and moves the first
			// label of its empty icon to y = 0.
			if (i != 0)
			{
				// パーティー枠の背景の棒を非表示にしとく
				GameObject baseImg = partyObj [i].transform.Find ("BgWindow").gameObject;
				if (baseImg != null)
				{
					UISprite photoSprite = baseImg.GetComponent<UISprite>();
					if (photoSprite != null)
					{
						photoSprite.enabled = false;
					}
				}

				//Lv文字の位置を調整
				TransformExtensions.SetLocalPositionY (emptyIcon.GetComponentsInChildren<UILabel> (true) [0].transform, 0f);
			}
		}

		// スクロール更新
		UpdateScrollEnable (selectMemberIdx);

		// Set only after UpdateScrollEnable, so Update keeps loading visible through the whole
		// rebuild.
		isCreateParty = true;
	}

	// 枠アンロックのレベル
	private int GetUnlockLevel(int idx)
	{
		// Returns the level of the first entry whose MissionMonsterLimit equals idx + 1, so idx 6
		// looks for a limit of 7; it returns 0 if the list is null or nothing matches.
		PlayerLevelMaster[] plms = pvpController.PlayerLevelMasterList;

		if (plms == null) return 0;

		IEnumerable<PlayerLevelMaster> results = plms.Where (x => x.MissionMonsterLimit == idx + 1);

		if (results.Count () <= 0) return 0;

		return results.First ().Level;
	}

	// アイコンにセットされた怪獣をダイアログ表示用に情報を取る
	private void CreateMonsterData()
	{
		// Looks up the selected kaiju, then inside the master-dictionary callback finds its
		// character master and its level master (matched by attribute and level). If all are
		// found, it fills detailScript and statusDraw and replaces the dialog icon; a missing
		// piece ends the callback without changes.
		UserKaiju uk;					// 選ばれた怪獣
		KaijuMaster km = null;			// 怪獣データ

		// 怪獣データ取得
		// 選ばれた怪獣取得
		uk = GetPlayerData(selectKaijuId);

		// 選ばれた怪獣が取得できなかったら戻る
		if (uk == null)
		{
			return;
		}

		// 怪獣データ取得
		SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary ((Dictionary<long, KaijuMaster> kaiju) =>
		{
			// キャラクターデータ取得
			IEnumerable<CharacterMaster> characters = this.pvpController.CharacterMasterList.Where(x => x.CharacterMasterId == uk.CharacterMasterId);

			if(!kaiju.ContainsKey(uk.KaijuMasterId) || characters == null || !(characters.Any()))
			{
				return;
			}

			km = kaiju [uk.KaijuMasterId];

			// 怪獣レベルマスター取得
			IEnumerable<KaijuLevelMaster> klm = this.pvpController.KaijuLevelMasterList.Where(x => x.AttributeId == km.AttributeId && x.Level == uk.Level);

			if(klm == null || !(klm.Any()))
			{
				return;
			}

			// 代入処理
			KaijuLevelMaster levelMaster = klm.First();
			CharacterMaster cm= characters.First();

			// 詳細データ設定
			if(uk != null && km != null && levelMaster != null && cm != null)
			{
				this.detailScript.CurrentUK  = uk ;
				this.detailScript.CurrentKM  = km ;
				this.detailScript.CurrentKLM = levelMaster;
				this.detailScript.CurrentCM  = cm ;

				// ステータス取得
				int[] s = SceneManager.SearchData.GetKaijuStatus (km, levelMaster);

				// 怪獣ステータス表示
				statusDraw.SetStatus (uk.Rank, new string[]{ cm.CharacterName, "HP：" + s [0], "攻撃力：" + s [1], "防御力：" + s [2], "素早さ：" + km.Speed }, km.ElementId, uk.AwakeCount > 0);

				if (dialogIconObj != null)
				{
					// The old dialog icon is destroyed first so that only one icon remains under
					// iconParent.
					Destroy (dialogIconObj);
					dialogIconObj = null;
				}
				//怪獣アイコン表示
				SceneManager.sceneManager.IconFactory.CreateKaijuIcon (uk, iconParent, 10, IconFactory.KAIJU_ICON_SIZE.MIDDLE, (KaijuIcon2 icon) =>
				{
					// マジックナンバー
					dialogIconObj = icon.gameObject;
					icon.SetPos(new Vector2(0f, 0f));

					icon.SetScale(new Vector2(1f, 1f));
				}, null);
			}
			else
			{
				Debug.Log("kaiju data get error");
			}
		});
	}

	// 怪獣がパーティーに設定されているかを取得 -1は未登録
	private int GetSetMonsterIdx(long kaijuId)
	{
		// Scans the six slots and returns the first slot holding the ID, or -1 if none does.
		for (int i = 0; i < 6; i++) 
		{
			if (memberSetId [i] == kaijuId)
			{
				return i;
			}
		}

		return -1;
	}

	// IDから怪獣を探してデータを返す
	public UserKaiju GetPlayerData(long id)
	{
		// ユーザーの怪獣をを探して、データ取得
		UserKaiju[] userKaijuArray = this.pvpController.UserKaijuList.UserKaiju;

		// A linear search by KaijuId that returns null when the ID is not owned.
		int count = userKaijuArray.Length;

		for (int i = 0; i < count; i++) 
		{
			if (userKaijuArray [i].KaijuId == id)
			{
				return userKaijuArray[i];
			}
		}

		return null;
	}

	// パーティーメンバーを設定
	public void OnClickSetMonsterDialog()
	{
		ResetEmptyTween ();

		// -2 for both arguments means: use selectMemberIdx and keep the current selectKaijuId.
		SetMonster (-2, -2);
	}

	// パーティーメンバーを未設定に
	public void OnClickUnsetMonsterDialog()
	{
		// The slot is looked up before the ID is cleared. If the kaiju is in no slot, idx is -1
		// and SetMonster changes no slot.
		int idx = GetSetMonsterIdx (selectKaijuId);
		selectKaijuId = -1;

		SetMonster (idx, -2);
	}

	// 空の怪獣アイコンのトゥイーン再生
	private void ResetEmptyTween()
	{
		// Restarts every tween under every empty-slot frame from its beginning.
		foreach (GameObject emptyIcon in emptyIcons)
		{
			UITweener[] tweens= emptyIcon.GetComponentsInChildren<UITweener> (true);
			foreach (UITweener tween in tweens)
			{
				tween.ResetToBeginning ();
				tween.enabled = true;
				tween.PlayForward ();
			}
		}
	}

	// 自動選択ポップアップを開く
	public void OpenAutoSelectDialog()
	{
		DialogManager.ShowDialogAtName ("AutoSelectDefDialog", true, true);
	}

	//自動防衛パーティー作成処理
	public void SetAutoPartySelect()
	{
		// The first callback resets the whole party. The second places each (slot, ID) pair
		// through SetMonster, which applies the same-character check.
		this.pvpController.SetAutoPartySelect (
			//終わったあとの処理
			() => 
			{
				ResetParty ();
			},
			//アイコンをかぶらないようセット
			(int idx, long id) =>
			{
				SetMonster (idx, id);
			});
	}

	// パーティーに怪獣セット
	public void SetMonster(int idx = -2, long kaijuId = -2)
	{
		// -2 is the sentinel for "not given" for both parameters.
		if (idx <= -2)
		{
			idx = selectMemberIdx;
		}

		// セットする怪獣がないのに-2が入っていたら上書くけど、あんま役に立たない
		if (kaijuId > -2)
		{
			selectKaijuId = kaijuId;
		}

		// 怪獣IDがあるのにidxがないバグが発生したので対策 エラー連発するとこを探す時に潰れたかと
		if (selectKaijuId >= 0 && idx < 0) 
		{
			// 空いてるパーティーを探して番号セット 負を潰せればok
			for (int i = 0; i < 6; i++) 
			{
				// Fallback when a kaiju is chosen without a slot: it takes the first empty slot.
				// If all six are full, idx stays negative and no slot is changed.
				if (memberSetId [i] < 0) 
				{
					idx = i;
					break;
				}
			}
		}

		// パーティー枠のとこか、control判定
		if(idx >= 0 && idx < 6)
		{
			// 同キャラチェック
			if (selectKaijuId > 0 && this.CheckSameCharacter (selectKaijuId, idx)) 
			{
				// A same-character conflict leaves the slot unchanged and shows the error after
				// 0.1 seconds; Invoke finds the method by its name string.
				Invoke ("ShowSameKaijuError", 0.1f);
				return;
			}

			// The old icon is removed before either a new kaiju is set or the slot is cleared.
			DeleteIconObj (idx);

			if (selectKaijuId > 0)
			{
				memberData[idx] = GetPlayerData(selectKaijuId);

				// An unknown ID returns here, before memberSetId or the selection list are
				// updated.
				if (memberData [idx] == null) 
				{
					return;
				}

				SetIconChild(idx);

				// 空のアイコンを非活性に
				partyObj [idx].transform.Find ("EmptyIcon").gameObject.SetActive (false);

				ResetEmptyTween ();

				// 怪獣枠の無効化
				SetScrollEnable(idx);

				// 外部の設定した怪獣無効化

				pvpController.DefMonsterScroll [0].SetEnable (selectKaijuId, false);

				// SetScrollEnable above ran while memberSetId[idx] still held the previous
				// occupant, so that kaiju is re-enabled in the list before its ID is overwritten
				// here.
				memberSetId[idx] = selectKaijuId;

				//表現
				SetKaijuStatus(idx, memberData[idx]);

				kaijuSelectScript.Close ();

				// Re-enables the member buttons that OnClickParty disabled.
				SetMemberButtonEnable (true);

				// ここでアニメーション再生 編成メンバーのボタンを押せなくする必要あり
				StartCoroutine(pertyAnimationController.StartKaijuSetEffect(1f, partyObj[idx].transform, GameConst.VEC3_ZERO));
			}
			// nullを入れると未設定になる 怪獣枠の有効化
			else 
			{
				// Re-enables the slot's current kaiju in the list before its ID is cleared below.
				SetScrollEnable(idx);

				// 空のアイコンを活性に
				partyObj [idx].transform.Find ("EmptyIcon").gameObject.SetActive (true);

				ResetEmptyTween ();

				memberSetId[idx] = -1;

				memberData[idx] = null;

				SetKaijuStatus(idx, null);
			}
		}

		// Uses the selected slot, not idx, because the list state depends on which slot is being
		// edited.
		UpdateScrollEnable (selectMemberIdx);
	}

	// 同種の怪獣は編成に設定できません
	private void ShowSameKaijuError()
	{
		DialogManager.ShowCommonDialogOneButton(
			"編成エラー",
			"同種の怪獣は編成できません",
			()=> 
			{
			},
			null,
			true,
			"OK");
	}

	// パーティーとステータスをリセット
	public void ResetParty()
	{
		// partyObj must already exist, so CreateParty has to run first. Each slot's old kaiju is
		// re-enabled in the list before its ID is cleared.
		for (int i = 0; i < 6; i++) 
		{
			// 空のアイコンを活性に
			partyObj [i].transform.Find ("EmptyIcon").gameObject.SetActive (true);
			ResetEmptyTween ();
			DeleteIconObj (i);

			// 外部の設定した怪獣有効化
			SetScrollEnable(i);

			memberSetId[i] = -1;
			memberData[i] = null;

			SetKaijuStatus(i, null);
		}

		selectMemberIdx = -1;

		UpdateScrollEnable (selectMemberIdx);
	}

	//パーティー情報を送信
	private void UpdateParty()
	{
		// Empty slots go to the server as 0, so [12, -1, 7, -1, -1, -1] is sent as [12, 0, 7, 0,
		// 0, 0].
		List<long> party = memberSetId.ToList ();
		foreach (int i in Enumerable.Range (0, party.Count()))
		{
			if (party [i] == -1) 
			{
				party [i] = 0;
			}
		}

		// 送信中表示
		SceneManager.sceneController.EnableLoading ((int)GameConst.LOADING.UPDATE_PARTY_WAIT, 0, true);

		SceneManager.ComManager.GameApi.SetDeck(1, party, 
			success => {

				SceneManager.sceneController.DisableLoading ((int)GameConst.LOADING.UPDATE_PARTY_WAIT);
				// On success, the next CreateParty rebuilds from memberData. The deck is reloaded,
				// all list entries are re-enabled, and the screen moves to "2-10".
				isUpdateParty = true;

				pvpController.LoadDefenceDeck ();

				pvpController.DefMonsterScroll [0].SetEnable (true, null, true);

				SceneManager.sceneController.SetScene("2-10", false);
			}, 
			error=> {

				// On failure, loading is hidden and the empty-party message is shown; the slots
				// stay as they were.
				SceneManager.sceneController.DisableLoading ((int)GameConst.LOADING.UPDATE_PARTY_WAIT);

				DialogManager.ShowCommonDialogOneButton(
					"編成エラー",
					"パーティが編成されていません。\n怪獣を設定してください。",
					()=> 
					{
					},
					null,
					true,
					"OK");
			}
		);
	}

	// パーティーセットボタン
	public void OnClickSetParty()
	{
		// A party whose IDs are all 0 or less counts as having no kaiju set and is not sent.
		if (memberSetId == null || memberSetId.All (x => x <= 0)) 
		{
			DialogManager.ShowCommonDialogOneButton(
				"編成エラー",
				"パーティが編成されていません。\n怪獣を設定してください。",
				()=> 
				{
				},
				null,
				true,
				"OK");
		} 
		else 
		{
			UpdateParty ();
		}
	}

	// 怪獣アイコンを消す
	private void DeleteIconObj(int idx)
	{
		// Besides destroying the icon, the stored reference is cleared so that a later call does
		// nothing.
		if (0 <= idx && idx < 6 && this.iconObj[idx] != null) 
		{
			Destroy (this.iconObj[idx]);

			this.iconObj[idx] = null;
		}
	}

	// 子オブジェクトにアイコン作成
	public void SetIconChild(int idx)
	{
		// iconObj[idx] is assigned only inside the factory callback. The icon and all its children
		// are moved to one layer, and its collider and button are disabled so the icon itself
		// takes no presses.
		if (0 <= idx && idx < 6) 
		{
			// 怪獣アイコンを子に作る
			SceneManager.sceneManager.IconFactory.CreateKaijuIcon (memberData [idx], this.partyObj [idx], 20, IconFactory.KAIJU_ICON_SIZE.MIDDLE, (KaijuIcon2 icon) =>
			{
				// マジックナンバー

				iconObj[idx] = icon.gameObject;
				icon.SetPos(new Vector2(0f, 0f));
				icon.SetScale(new Vector2(1f, 1f));

				// 全員レイヤー変更
				iconObj[idx].layer = 12;
				// 子供入れたら全部
				GameObject[] childrens = iconObj [idx].GetChildren (true);
				foreach (GameObject tmp in childrens)
				{
					tmp.layer = 12;
				}

				// 押せなくする
				BoxCollider col = iconObj[idx].GetComponent<BoxCollider>();
				if (col != null)
				{
					col.enabled = false;
				}

				// ボタンも無効化
				UIButton button = iconObj[idx].GetComponent<UIButton> ();
				if (button != null)
				{
					button.enabled = false;
				}
			}, null);
		}
	}

	// 捕食の怪獣ボタンのスクロールの有効化の切り替え
	private void UpdateScrollEnable(int selIdx)
	{
		// パーティー情報入れる
		long[] party = new long[6];

		// Packs the filled slot IDs into party; partyCnt counts them.
		int partyCnt = 0;
		for (int i = 0; i < 6; i++) 
		{
			// セット無い場所は無視
			if (memberSetId [i] <= 0)
			{
				continue;
			}

			// 配列の大きさを超えてたら抜ける
			if (partyCnt >= party.Length)
			{
				ResetParty ();
				return;
			}

			party [partyCnt] = memberSetId [i];
			partyCnt++;
		}

		// 既に設定された怪獣以外を設定するようにする
		bool isEnemyEnable = true;
		// When the slot three places after the selected one is filled, isEnemyEnable becomes
		// false.
		int newIdx = selIdx + 3;
		if (newIdx < 6 && memberSetId [newIdx] > 0)
		{
			isEnemyEnable = false;
		}


		// 既に設定された怪獣を無しにする
		if (selIdx > 0)
		{
			// メンバー編成中の怪獣を外す
			if (memberSetId [selIdx] > 0) 
			{
				// An occupied slot being edited frees one place, and an empty slot 0 adds one
				// place. With slots 1 to 5 filled, slot 0 empty and selIdx 1, the count goes 5 - 1
				// + 1 = 5, so the list stays enabled.
				partyCnt--;
			}

			// 強制固定の防御パーティーメンバーを足す　マジックナンバー
			if (memberSetId [0] <= 0)
			{
				partyCnt++;
			}
		}
		else if(selIdx == 0)
		{
			partyCnt--;
		}

		// With all six filled and no slot selected (-1), partyCnt stays 6 and the list is
		// disabled.
		if (6 > partyCnt)
		{
			pvpController.DefMonsterScroll[0].SetEnable (true, party, isEnemyEnable);
		}
		else 
		{
			pvpController.DefMonsterScroll[0].SetEnable (false, null, isEnemyEnable);
		}
	}

	// 怪獣の枠を有効化
	private void SetScrollEnable(int idx)
	{
		// Does nothing for an empty slot or an index outside 0 to 5.
		if (0 <= idx && idx < 6) 
		{
			// 外部から設定された怪獣の枠を有効化
			if (memberSetId [idx] > 0) 
			{
				pvpController.DefMonsterScroll[0].SetEnable (memberSetId[idx], true);
			}
		}
	}

	// UIButtonの有効無効
	private void SetMemberButtonEnable(bool b)
	{
		// Relies on memberButton having been filled by CreateParty.
		foreach (UIButton mbCol in memberButton)
		{
			mbCol.isEnabled = b;
		}
	}

	// 同キャラ怪獣を弾く
	private bool CheckSameCharacter(long monsterId, int setIdx = -1)
	{
		// Slot setIdx is skipped so that a kaiju can replace one of the same character in its own
		// slot. For example, if slot 2 holds character 30, placing another character-30 kaiju in
		// slot 4 returns true, but placing it in slot 2 returns false.
		for (int i = 0; i < memberMax; i++) 
		{
			if (memberData [i] != null && i != setIdx && memberData [i].KaijuId > 0)
			{
				UserKaiju uk = GetPlayerData (monsterId);

				if (uk.CharacterMasterId == memberData [i].CharacterMasterId)
				{
					return true;
				}
			}
		}

		return false;
	}

	// 設定された怪獣のデータを設定する
	private void SetKaijuStatus (int idx, UserKaiju uk = null)
	{
		// Both masters must exist for the kaiju, because First() throws otherwise. The status
		// array is read as HP, attack, defence and speed.
		if (uk != null) 
		{
			KaijuMaster km = (pvpController.UserKaijuList.KaijuMasterList.Where (x => x.KaijuMasterId == uk.KaijuMasterId)).First ();
			KaijuLevelMaster klm = (pvpController.KaijuLevelMasterList.Where (x => x.Level == uk.Level && x.AttributeId == km.AttributeId)).First ();

			// ステータスを設定する
			int[] s = SceneManager.SearchData.GetKaijuStatus (km, klm);

			partyStatus.SetHp(idx, s[0]);
			partyStatus.SetAttack(idx, s[1]);
			partyStatus.SetDefence(idx, s[2]);
			partyStatus.SetSpeed(idx, s[3]);
		} 
		else 
		{
			// ステータスを空に
			partyStatus.SetHp(idx, 0);
			partyStatus.SetAttack(idx, 0);
			partyStatus.SetDefence(idx, 0);
			partyStatus.SetSpeed(idx, 0);
		}
	}

	// 怪獣のintサイクル作成
	private List<int> SortKaiju()
	{
		// Builds the list of owned kaiju indices by insertion. Each new index goes in front of the
		// first entry that IsInsertSort ranks lower, so equal entries keep their original order.
		// With ranks [3,5,5] and levels [10,20,30], the result is [2,1,0].
		UserKaiju[] angleArray = pvpController.UserKaijuList.UserKaiju;

		List<int> eqList = new List<int>();

		int count = angleArray.Length;

		for (int listCnt = 0; listCnt < count; listCnt++)
		{
			bool isInsert = false;

			int sortCount = eqList.Count();

			for (int sortCnt = 0; sortCnt < sortCount; sortCnt++)
			{
				if (IsInsertSort (angleArray [eqList [sortCnt]], angleArray [listCnt]))
				{
					eqList.Insert (sortCnt, listCnt);
					isInsert = true;
					break;
				}
			}

			if (!isInsert)
			{
				eqList.Add (listCnt);
			}
		}

		return eqList;
	}

	// 挿入を行うか
	private bool IsInsertSort(UserKaiju src, UserKaiju desc)
	{
		// ランク > レベル

		int srcRank = src.Rank;
		// Returns true when the existing entry has a lower rank than the new one, or the same rank
		// and a lower level, which produces descending order.
		int descRank = desc.Rank;
		if (srcRank < descRank)
		{
			return true;
		} 
		else if (srcRank == descRank)
		{
			int srcLvl  = src.Level;
			int descLvl = desc.Level;

			if (srcLvl < descLvl) return true;
		}
		return false;
	}
}
