/*
 * Loads and holds the player's owned monsters, the master tables, power cores and awake items for
 * a scene, and builds one pooled icon object per owned monster that other screens reparent,
 * filter, sort and wire to click handlers. Start launches coroutines and callbacks that fill the
 * fields from the communication manager and the master cache, and Update calls LoadMonsterData
 * every frame until all four required datasets exist; it then builds the pool, and CreateKaijuIcon
 * swaps in the real icons one per frame. Server actions such as training, evolving, selling,
 * awakening and power-core changes call UpdateUserMonster on success, which refetches the list,
 * destroys the pool and rebuilds it. The current-monster fields and the inUpdate flag are shared
 * across these paths, and PlayerPrefs counts drive the new-item badges.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Enums;
using Ixvorio.GProject.Client.Messages;
using Newtonsoft.Json.Linq;

/// <summary>
/// MonsterBehaviour whose own transform is the default parent of every pooled monster root, both
/// when the pool is built and when SetParent resets parents.
/// </summary>
public class UserData_p1 : MonoBehaviour {
	////200 ～ 299 怪獣のSet関連
	public GameObject monsterPf;//6
	/// <summary>
	/// Cloned under each monster root; its DrawKaijuStatus bar starts hidden and is shown only when
	/// SetKaijuStatus is given a non-zero type.
	/// </summary>
	public GameObject statusPf;//8
	/// <summary>
	/// Badge cloned onto the newest monsters by CreateKaijuIcon; each clone copies this prefab's
	/// own localPosition and localScale.
	/// </summary>
	public GameObject newIconPf;
	
	//500 ～ 599 演出
	public TrainResult trainRes;	//1
	/// <summary>
	/// Given the base monster's rank, as it was before evolution, when an evolve request succeeds.
	/// </summary>
	public EvolRankDraw evoRes;		//1
	/// <summary>
	/// Started by StartAwakeAnimation with the item count and the rank once loading indicators are
	/// gone.
	/// </summary>
	public AwakeAnimation awakeAnim;//1
	/// <summary>
	/// Started by StartCoreAnimation with the integer result of a power core training.
	/// </summary>
	public CoreAnimation coreAnim;	//1
	/// <summary>
	/// Delays in seconds, indexed by the PlaySE type 0 to 3, passed to Invoke before the sound
	/// plays.
	/// </summary>
	public float[] delaySE;

	//900 ～ 999 New or 簡易的なもの・・
	public Header header;						//1
	/// <summary>
	/// Entry 0 is cloned as a placeholder under every monster root until its real icon arrives;
	/// SetKaijuLoadingActive toggles the whole array.
	/// </summary>
	public GameObject[] loadings;
	/// <summary>
	/// Index 0 is monsters, 1 is power cores, 2 is awake items, matching newNumObj.
	/// </summary>
	public UILabel[] newNumLabel;
	public GameObject[] newNumObj;
	/// <summary>
	/// Text and color change together each time UpdateKaijuStatus advances the status type.
	/// </summary>
	public UILabel[] kaijuStatusBtnLabel;
	
	//1000 ～ 1500 他sceneのData置き場
	public DrawSSKaiju drawSSKaiju;
	/// <summary>
	/// Start asks it to refresh its power core list without forcing a reload.
	/// </summary>
	public PowerCoreSceneController coreSceneCtrl;
	public Scene1_9 collectionSceneScript;

////////////////////////////////////////////////////////
///
///ローカル変数
///
////////////////////////////////////////////////////////
	//コミュニケーション管理者
	CommunicationManager comManager;
	//世紀リスト
	UserKaiju[] userMonsterDb;
	/// <summary>
	/// Length of userMonsterDb at the last fetch and of every per-monster array below; the destroy
	/// loop in GetUserKaijuList runs before this is updated, so it still matches the old arrays.
	/// </summary>
	int userMonsterLen;
	/// <summary>
	/// Master rows delivered with the user list; sorting and current-monster lookups use these,
	/// while collection lookups use kaijuMasterList from the cache.
	/// </summary>
	KaijuMaster[] monsterDb;
	/// <summary>
	/// Level rows looked up by AttributeId together with Level.
	/// </summary>
	KaijuLevelMaster[] monsterLevelDb;
	KaijuMaster[] kaijuMasterList;
	CharacterMaster[] characterMasterList;
	SkillListMaster[] skillListMasterList;
	SkillStatusMaster[] skillStatusMasterList;
	KaijuGwaveMaster[] kaijuGwaveMasterList;
	/// <summary>
	/// Stays null until loaded; LoadMonsterData will not build the pool while it is null.
	/// </summary>
	List<EventTrainingMaster> kaijuEventCheck = null;
	PowerCoreMaster[] powerCoreMasterList;
	/// <summary>
	/// Parallel per-monster arrays from here down to kaijuStatusScript, all indexed by position in
	/// userMonsterDb.
	/// </summary>
	GameObject[] monsterObj;
	UIDragScrollView[] monScrlScript;
	UIButton[] monBtnScript;
	GameObject[] monIconObj;
	GameObject[] skillUpIconObj;
	GameObject[] levelMaxIconObj;
	/// <summary>
	/// Cycles 0 to 3: level only, attack, defence, health bars.
	/// </summary>
	int kaijuStatusType = 0;
	DrawKaijuStatus[] kaijuStatusScript;
	/// <summary>
	/// Indices into userMonsterDb chosen and ordered by SortKaijuIcon and consumed by SetParent.
	/// </summary>
	List<int> drawIdx;
	//現在選んでいる、モンスター
	UserKaiju 		currentUk;
	KaijuMaster 		currentKm;
	KaijuLevelMaster 	currentKlm;
	CharacterMaster		currentCm;

	/// <summary>
	/// Id asked for while the user list was missing; CreateMonsterData replays it through
	/// SetCurrentMonster, and -1 means nothing is pending.
	/// </summary>
	long lastUserKaijuId = -1;
	/// <summary>
	/// Set once by ShowErrorDialog; the loader coroutines stop polling when they see it and the
	/// error dialog opens only once.
	/// </summary>
	bool isErrored = false;
	/// <summary>
	/// Raised before server actions and while a selection waits for data; SetCurrentMonster clears
	/// it once it resolves a monster, and UpdateUserMonster clears it when nothing is selected.
	/// </summary>
	bool inUpdate = false;	//データ書き込み時に使用
	
	/// <summary>
	/// True only while the pool-building loop in CreateMonsterData runs.
	/// </summary>
	bool inIconCreate = false;
	/// <summary>
	/// Zero or less means not yet read; Update keeps trying until the user status is available.
	/// </summary>
	int boxLimit = 0;
	/// <summary>
	/// Null until GetLockUserKaijuIds answers.
	/// </summary>
	List<long> lockUserKaijuId = null;
	/// <summary>
	/// -1 until GetFavoriteUserKaijuId answers.
	/// </summary>
	long favoriteUserKaijuId = -1;

	//現在選んでいるコレクション怪獣
	KaijuMaster		currentCollectionKm;
	KaijuLevelMaster 	currentCollectionKlm;
	CharacterMaster		currentCollectionCm;

////////////////////////////////////////////////////////
///
///public変数
///
////////////////////////////////////////////////////////
	//パワーコアリスト
	DownloadList2Master[] downloadListMaster;
	/// <summary>
	/// Filled by a callback in Start; InitNewNumIcon waits for it before counting new cores.
	/// </summary>
	UserPowerCoreList userCoreList;

	/// <summary>
	/// Filled by a callback in Start; InitNewNumIcon waits for it before counting new awake items.
	/// </summary>
	UserItemList[] userAwakeItemList;

	/// <summary>
	/// Handles of the running build and icon coroutines so LoadMonsterData can stop them before
	/// starting again; each coroutine nulls its own handle when done.
	/// </summary>
	IEnumerator kaijuCreate = null;
	IEnumerator iconCreate = null;

	/// <summary>
	/// Six slots indexed by deck position, or null when no deck is set or every slot is empty.
	/// </summary>
	UserKaiju[] defenceDeck = null;

	[HideInInspector]
	public Dictionary<long, SkillStatusMaster> SkillStatusDic {
		get;
		set;
	}

	[HideInInspector]
	public Dictionary<string, SkillLevelMaster> SkillLevelDic {
		get;
		set;
	}

	/// <summary>
	/// -1 until InitNewNumIcon computes it; CreateKaijuIcon waits for a non-negative value, and
	/// DeleteNewIconObj resets it to 0.
	/// </summary>
	int newKaijuNum = -1;
	/// <summary>
	/// Badge objects created by CreateKaijuIcon so DeleteNewIconObj can destroy them.
	/// </summary>
	List<GameObject> newObjList = new List<GameObject>();

	[HideInInspector]
	public UserKaijuList UserKaijuList {
		get;
		set;
	}

	//駆動順　オフセットが微妙だったら発行から直す
	public void Awake () 
	{
	}

	public void Start () 
	{
		// StartCoroutine runs GetComManager up to its first yield at once, so comManager already
		// holds SceneManager.ComManager when it is used further down, provided that was non-null.
		StartCoroutine(GetComManager());
		// These coroutines run side by side; each waits for comManager and fills one field that
		// LoadMonsterData or InitNewNumIcon polls.
		StartCoroutine(GetUserKaijuList());
		StartCoroutine(GetKaijuLevelMasterList());
		StartCoroutine(GetKaijuLEventCheck());
		StartCoroutine(LoadMasterData());

		SceneManager.ComManager.GetUserPowerCoreList((UserPowerCoreList list) =>{
			userCoreList = list;
		}, false);
		SceneManager.ComManager.GameApi.GetUserAwakeItemList((UserItemList[] list)=>{
			userAwakeItemList = list;
		}, (ErrorResult error)=>{
			ShowErrorDialog();
		});

		comManager.GetFavoriteUserKaijuId((long kaijuId) =>{
			favoriteUserKaijuId = kaijuId;
		}, false);

		SceneManager.ComManager.GameApi.GetLockUserKaijuIds((List<long> list) =>{
			lockUserKaijuId = list;
		}, (ErrorResult error)=>{
			ShowErrorDialog();
		});
		// Started after the core and awake item requests are issued, because it waits on the
		// fields their callbacks fill.
		StartCoroutine(InitNewNumIcon());

		LoadDefenceDeck();
		coreSceneCtrl.UpdatePowerCoreList(false);
		collectionSceneScript.CreateLoadingObj(20);
	}

	//コミュニケーションマネージャーコンポーネント取得
	IEnumerator GetComManager() {
		// Copies the shared manager every frame until it exists.
		while (comManager == null) {
			comManager = SceneManager.ComManager;
			yield return null;
		}
	}

	//ユーザー怪獣リスト取得
	IEnumerator GetUserKaijuList(System.Action onFinish = null) {
		//コミュニケーションマネージャー待ち
		while (comManager == null) {
			yield return null;
		}

		comManager.GetUserKaijuList(null, true);
		while (comManager.UserKaijuList == null) {
			CommunicationManager.StatusParam status = comManager.GetStatus("userKaijuList");
			if (isErrored)  {
				yield break;
			}
			if (status == null || status.status < 0) {
				ShowErrorDialog();
				yield break;
			}
			yield return null;
		}

		//Updateの時は旧データを壊す
		if (monsterObj!=null) {
			for (int monCnt=0; monCnt < userMonsterLen; monCnt++) {
				Destroy(monsterObj[monCnt]);
				Destroy(monScrlScript[monCnt]);
				Destroy(monBtnScript[monCnt]);
				Destroy(monIconObj[monCnt]);
				Destroy(skillUpIconObj[monCnt]);
				Destroy(levelMaxIconObj[monCnt]);
				Destroy(kaijuStatusScript[monCnt]);
			}
			monsterObj = null;
		}

		userMonsterDb = comManager.UserKaijuList.UserKaiju;
		UserKaijuList = comManager.UserKaijuList;
		monsterDb = comManager.UserKaijuList.KaijuMasterList;

		if (userMonsterDb == null || monsterDb == null) {
			ShowErrorDialog();
		}
		userMonsterLen = userMonsterDb.Length;

		if (onFinish != null) {
			onFinish();
		}
	}

	//怪獣レベルマスターリスト取得
	IEnumerator GetKaijuLevelMasterList() {
		// The loading indicator under this id is hidden at the end; the error exits leave that to
		// AllDisableLoading in ShowErrorDialog.
		SceneManager.sceneController.EnableLoading(829, 2, true);
		//コミュニケーションマネージャー待ち
		while (comManager == null) {
			yield return null;
		}

		comManager.GetKaijuLevelMasterList(null);
		// Unlike the user list, each pass checks the status first and treats a null status as an
		// error, not as still waiting.
		while (monsterLevelDb == null) {
			if (isErrored)  {
				yield break;
			}
			CommunicationManager.StatusParam status = comManager.GetStatus("kaijuLevelMasterList");
			if (status != null && status.status >= 0) {
				monsterLevelDb = comManager.KaijuLevelMasterList;
			} else {
				ShowErrorDialog();
				yield break;
			}
			yield return null;
		}
		SceneManager.sceneController.DisableLoading(829);
	}

	//怪獣イベントチェック取得
	IEnumerator GetKaijuLEventCheck() {
		//コミュニケーションマネージャー待ち
		while (comManager == null) {
			yield return null;
		}

		comManager.GetKaijuEventCheck(null, false);
		// Same polling pattern as the level master, keyed by "kaijuEventCheck"; it fills the last
		// of the four datasets LoadMonsterData needs.
		while (kaijuEventCheck == null) {
			if (isErrored)  {
				yield break;
			}
			CommunicationManager.StatusParam status = comManager.GetStatus("kaijuEventCheck");
			if (status != null && status.status >= 0) {
				kaijuEventCheck = comManager.KaijuEventCheck;
			} else {
				ShowErrorDialog();
				yield break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Asks whether a deck is set (any value above 0 counts), then fetches the PvP defence deck and
	/// places each returned entry in the slot equal to its position. With entries at positions 0
	/// and 3, slots 0 and 3 are filled and the rest stay null; positions outside 0 to 5 are
	/// dropped. Both error callbacks do nothing, so defenceDeck keeps its previous value.
	/// </summary>
	public void LoadDefenceDeck() {
		User user = SceneManager.ComManager.User;
		GameApi api = SceneManager.ComManager.GameApi;
		api.CheckSetDeck((long info) =>{
			bool isExists = info > 0;
			if (isExists) {
				api.GetDeck(user.UserId, (int)DeckType.PvpDefense, (PvpConfirmList res)=>{
					defenceDeck = new UserKaiju[6];
					for (int i=0; i<defenceDeck.Length; i++) {
						foreach (PvpConfirmResult data in res.KaijuDatas) {
							if (data.position == i) {
								defenceDeck[i] = data.userKaiju;
							}
						}
					}
					if (defenceDeck == null || defenceDeck.All(x => (object)x == null)) {
						defenceDeck = null;
					}
				}, (ErrorResult error) =>{
				});
			}
		}, (ErrorResult error) =>{
		});
	}

	
	//マスターデータロード
	IEnumerator LoadMasterData(System.Action onFinish = null) {
		Cache.ResetLoading();
		SceneManager.sceneController.EnableLoading(1948, 0, true);
		SceneManager.sceneManager.Comon.LoadMaster<KaijuMaster>("kaiju_master");
		SceneManager.sceneManager.Comon.LoadMaster<CharacterMaster>("character_master");
		SceneManager.sceneManager.Comon.LoadMaster<SkillListMaster>("skill_list_master");
		SceneManager.sceneManager.Comon.LoadMaster<SkillStatusMaster>("skill_status_master");
		SceneManager.sceneManager.Comon.LoadMaster<KaijuGwaveMaster>("kaiju_gwave_master");
		SceneManager.sceneManager.Comon.LoadMaster<DownloadList2Master>("download_list_2_master");
		SceneManager.sceneManager.Comon.LoadMaster<PowerCoreMaster>("power_core_master");
		SceneManager.sceneManager.Comon.LoadMaster<PowerCoreCostMaster>("power_core_cost_master");
		SceneManager.sceneManager.Comon.LoadMaster<PowerCoreBonusPatternMaster>("power_core_bonus_pattern_master");
		SceneManager.sceneManager.Comon.LoadMaster<ItemMaster>("item_master");
		SceneManager.sceneManager.Comon.LoadMaster<AwakePatternMaster>("awake_pattern_master");

		SceneManager.sceneManager.CacheMaster.GetSkillStatusMasterDictionary((res)=>{
			SkillStatusDic = res;
		});
		SceneManager.sceneManager.CacheMaster.GetSkillLevelMasterDictionary((res)=>{
			SkillLevelDic = res;
		});

		while (!Cache.IsPrepared(
				"kaiju_master",
				"character_master",
				"skill_list_master",
				"kaiju_gwave_master",
				"skill_status_master",
				"download_list_2_master",
				"power_core_master"
			)) {
			if (Cache.HasError)
			{
				Cache.ResetError();
				SceneManager.sceneController.AllDisableLoading();
				DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。", () =>{
						SceneManager.sceneController.DisableLoading(true);
						SceneManager.sceneController.SetNextScene("6");
				}, null, true, "はい");
			}
			yield return null;
		}
		//怪獣データマスター
		kaijuMasterList = Cache.GetMaster<KaijuMaster>("kaiju_master");
		//キャラクターマスター
		characterMasterList =  Cache.GetMaster<CharacterMaster>("character_master");
		//スキルリストマスター
		skillListMasterList = Cache.GetMaster<SkillListMaster>("skill_list_master");
		//スキルステータスマスター
		skillStatusMasterList = Cache.GetMaster<SkillStatusMaster>("skill_status_master");
		//ダウンロードリストマスター(怪獣ムービー用)
		downloadListMaster = Cache.GetMaster<DownloadList2Master>("download_list_2_master");
		//怪獣GWAVEリストマスター
		kaijuGwaveMasterList = Cache.GetMaster<KaijuGwaveMaster>("kaiju_gwave_master");

		// Only when a callback is passed does it also close the timing entry under TimeId before
		// calling it.
		if (onFinish != null)
		{
			ProcessingTimeTest.End(TimeId);
			onFinish();
		}
		SceneManager.sceneController.DisableLoading(1948);

		while (!Cache.IsPrepared(
				"power_core_master"
			)) {
			if (Cache.HasError)
			{
				Cache.ResetError();
				SceneManager.sceneController.AllDisableLoading();
				DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。", () =>{
						SceneManager.sceneController.DisableLoading(true);
						SceneManager.sceneController.SetNextScene("6");
				}, null, true, "はい");
			}
			yield return null;
		}
		//パワーコアリストマスター
		powerCoreMasterList = Cache.GetMaster<PowerCoreMaster>("power_core_master");
	}

	void SetKaijuLoadingActive(bool b) {
		foreach (GameObject obj in loadings) {
			obj.SetActive(b);
		}
	}

	/// <summary>
	/// LoadMonsterData is cheap once the pool exists, because it returns at its first check.
	/// </summary>
	public void Update() {
		LoadMonsterData();
		
		//動的ロード
		if (comManager == null) {
			return;
		}

		// Read only while not positive: with BoxLimit 100 and BoxLimitAdd 20 it becomes 120 and is
		// not read again; a sum of 0 or less would be read again every frame.
		if (boxLimit <= 0)//box_limitと比較するのは一度だけ
		{
			User user = comManager.User;
			if (user == null || user.UserStatus == null)
			{
				return;
			}
			boxLimit = user.UserStatus.BoxLimit + user.UserStatus.BoxLimitAdd;
		}
	}

	/// <summary>
	/// Forces a reread after the limit changes; comManager must already be set.
	/// </summary>
	public void UpdateBoxLimit()
	{
		User user = comManager.User;
		if (user == null || user.UserStatus == null)
		{
			return;
		}
		boxLimit = user.UserStatus.BoxLimit + user.UserStatus.BoxLimitAdd;
	}

	//モンスターデータ作成
	//Updateから駆動されるのを防ぐために、フラグ使用（通信待ちのラグ対策）
	public bool LoadMonsterData() {
		//1度読み込めたらもう帰る
		if (userMonsterDb != null && monsterDb != null && monsterLevelDb != null && kaijuEventCheck != null && monsterObj != null) {
			return true;
		}
		//通信が完了していない
		if (userMonsterDb == null || monsterDb == null || monsterLevelDb == null || kaijuEventCheck == null) {
			return false;
		}
		//連続で作らないように
		if (kaijuCreate != null) {
			StopCoroutine(kaijuCreate);
			kaijuCreate = null;
		}
		if (iconCreate != null) {
			StopCoroutine(iconCreate);
			iconCreate = null;
		}
		kaijuCreate = CreateMonsterData();
		StartCoroutine(kaijuCreate);
		return true;
	}

	/// <summary>
	/// Replays any pending selection, then builds one hidden root per owned monster holding a
	/// status bar and a placeholder icon. It starts CreateKaijuIcon to replace the placeholders.
	/// </summary>
	IEnumerator CreateMonsterData() {
		if (lastUserKaijuId >= 0) {
			SetCurrentMonster(lastUserKaijuId);
		}

		if (userMonsterDb != null) {
			inIconCreate = true;
			//GameMain側で使用するモンスターデータ作成
			monsterObj		= new GameObject[userMonsterLen];
			monScrlScript	= new UIDragScrollView[userMonsterLen];
			monBtnScript	= new UIButton[userMonsterLen];
			monIconObj		= new GameObject[userMonsterLen];
			skillUpIconObj	= new GameObject[userMonsterLen];
			levelMaxIconObj = new GameObject[userMonsterLen];
			kaijuStatusScript = new DrawKaijuStatus[userMonsterLen];

			for (int dataCnt=0; dataCnt < userMonsterLen; dataCnt++) {
				monsterObj[dataCnt] = (GameObject)Instantiate(monsterPf, Vector3.zero, Quaternion.identity);
				monsterObj[dataCnt].transform.parent = gameObject.transform;
				monsterObj[dataCnt].transform.localPosition = new Vector3(0, 0, 0);
				monsterObj[dataCnt].transform.localScale = new Vector3(1, 1, 1);
				// The root is named after KaijuId; SetKaijuStatus parses this name back to find
				// the monster.
				monsterObj[dataCnt].name = userMonsterDb[dataCnt].KaijuId.ToString();

				GameObject statusObj = (GameObject)Instantiate(statusPf, Vector3.zero, Quaternion.identity);
				statusObj.transform.parent = monsterObj[dataCnt].transform;
				statusObj.transform.localPosition = new Vector3(0, 0, 0);
				statusObj.transform.localScale = new Vector3(1, 1, 1);
				kaijuStatusScript[dataCnt] = statusObj.GetComponent<DrawKaijuStatus>() as DrawKaijuStatus;
				kaijuStatusScript[dataCnt].gameObject.SetActive(false);
				
				monIconObj[dataCnt] = (GameObject)Instantiate(loadings[0], Vector3.zero, Quaternion.identity);
				monIconObj[dataCnt].SetActive(true);
				monIconObj[dataCnt].transform.parent = monsterObj[dataCnt].transform;
				monIconObj[dataCnt].transform.localPosition = new Vector3(0, 0, 0);
				monIconObj[dataCnt].transform.localScale = new Vector3(1, 1, 1);
				monScrlScript[dataCnt] = monsterObj[dataCnt].GetComponent<UIDragScrollView>();
				// Roots stay hidden until SetParent or SetActive shows them.
				monsterObj[dataCnt].SetActive(false);

				monScrlScript[dataCnt] = monsterObj[dataCnt].GetComponent<UIDragScrollView>() as UIDragScrollView;
				monBtnScript[dataCnt] = monsterObj[dataCnt].GetComponent<UIButton>() as UIButton;
				skillUpIconObj[dataCnt] = monsterObj[dataCnt].FindDeep("SkillUp", true);
				levelMaxIconObj[dataCnt] = monsterObj[dataCnt].FindDeep("LevelMax", true);
			}
			inIconCreate = false;

			if (iconCreate != null) {
				StopCoroutine(iconCreate);
				iconCreate = null;
			}
			iconCreate = CreateKaijuIcon();
			StartCoroutine(iconCreate);
		}
		kaijuCreate = null;
		yield break;
	}

	/// <summary>
	/// Waits until InitNewNumIcon has set newKaijuNum, plus one frame, then requests one icon per
	/// frame from IconFactory. Each icon arrives in a callback that swaps it in for that slot's
	/// placeholder.
	/// </summary>
	IEnumerator CreateKaijuIcon() {
		while (newKaijuNum < 0) {
			yield return null;
		}

		//通信後のObj作成でObjが切り替わっているので1フレーム待つ
		yield return null;

		if (userMonsterDb == null) {
			iconCreate = null;
			yield break;
		}

		newObjList.Clear();
		// Monsters at the end of the list count as new: with 12 monsters and newKaijuNum 3,
		// indices 9, 10 and 11 get a badge.
		int firstNewIdx = userMonsterLen - newKaijuNum;
		for (int dataCnt=0; dataCnt < userMonsterLen; dataCnt++) {
			// A for-loop variable is one variable shared by every iteration, so the callback needs
			// its own copy of the index.
			int slot = dataCnt;
			SceneManager.sceneManager.IconFactory.CreateKaijuIcon(userMonsterDb[dataCnt], monsterObj[dataCnt], 10, IconFactory.KAIJU_ICON_SIZE.MIDDLE, (icon)=>{
				icon.SetActive(false);
				icon.SetPos(new Vector2(0, 0));
				icon.SetScale(new Vector2(1, 1));
				
				// The icon's own collider and button are turned off so clicks reach the root's
				// UIButton.
				BoxCollider box = icon.GetComponent<BoxCollider>();
				if (box != null) box.enabled = false;
				UIButton btn = icon.GetComponent<UIButton>();
				if (btn != null) btn.enabled = false;
				// The root button's tweenTarget is pointed at the icon's "Objects/Main" child; the
				// button is enabled only for the assignment, and its previous enabled state is
				// then restored.
				Transform main = icon.transform.FindChild("Objects/Main");
				if (main != null) {
					bool beforeActive = monBtnScript[slot].isEnabled;
					monBtnScript[slot].isEnabled = true;
					monBtnScript[slot].tweenTarget = main.gameObject;
					monBtnScript[slot].isEnabled = beforeActive;
				}
				
				// The placeholder is destroyed first; if no icon came back, the slot is left null.
				Destroy(monIconObj[slot]);
				monIconObj[slot] = null;
				if (icon != null)
				{
					icon.SetActiveAfterSetPos(true);
					monIconObj[slot] = icon.gameObject;
				}
			}, null);
			//NEWアイコン
			if (dataCnt >= firstNewIdx) {
				GameObject newObj = (GameObject)Instantiate(newIconPf, Vector3.zero, Quaternion.identity);
				newObj.transform.parent = monsterObj[dataCnt].transform;
				newObj.transform.localPosition = newIconPf.transform.localPosition;
				newObj.transform.localScale = newIconPf.transform.localScale;
				newObjList.Add(newObj);
			}

			yield return null;
		}
		iconCreate = null;
	}

	//モンスター表示ステータス更新
	public void UpdateKaijuStatus() {
		// Advances 0, 1, 2, 3 and back to 0, updating every label to match before the bars are
		// redrawn.
		kaijuStatusType = (kaijuStatusType+1)%4;
		foreach (UILabel lb in kaijuStatusBtnLabel) {
			switch(kaijuStatusType) {
			case 0:
			default:
				lb.text = "Lv.";
				lb.color = new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f);
				break;
			case 1:
				lb.text = "攻撃力";
				lb.color = new Color(255.0f/255.0f, 0.0f/255.0f, 0.0f/255.0f);
				break;
			case 2:
				lb.text = "防御力";
				lb.color = new Color(70.0f/255.0f, 130.0f/255.0f, 255.0f/255.0f);
				break;
			case 3:
				lb.text = "体力";
				lb.color = new Color(0.0f/255.0f, 200.0f/255.0f, 0.0f/255.0f);
				break;
			}
		}
		SetKaijuStatus(kaijuStatusType);
	}
	
	//モンスター表示ステータス更新
	public void SetKaijuStatus(int statusType = 0) {
		foreach (int dataCnt in Enumerable.Range(0, userMonsterLen)) {
			if (statusType == 0) {
				kaijuStatusScript[dataCnt].gameObject.SetActive(false);
			} else {
				kaijuStatusScript[dataCnt].gameObject.SetActive(true);
				//ユーザー怪獣リスト
				UserKaiju uk = userMonsterDb.Where(x => x.KaijuId == long.Parse(monsterObj[dataCnt].name)).First();
				//怪獣リスト
				KaijuMaster km = UserKaijuList.KaijuMasterList.Where(x => x.KaijuMasterId == uk.KaijuMasterId).First();
				//怪獣レベルリスト
				KaijuLevelMaster klm = monsterLevelDb.Where(x => x.AttributeId == km.AttributeId && x.Level == uk.Level).First();

				int[] kaijuStatus = SceneManager.SearchData.GetKaijuStatus(km, klm);
				if (statusType == 1) {
					kaijuStatusScript[dataCnt].Set(kaijuStatus[1], (int)DrawKaijuStatus.DRAWBAR_COLOR.RED);
				} else if (statusType == 2) {
					kaijuStatusScript[dataCnt].Set(kaijuStatus[2], (int)DrawKaijuStatus.DRAWBAR_COLOR.BLUE);
				} else if (statusType == 3) {
					kaijuStatusScript[dataCnt].Set(kaijuStatus[0], (int)DrawKaijuStatus.DRAWBAR_COLOR.GREEN);
				}
			}
		}
	}

	//ユーザモンスター情報のアップデート
	public void UpdateUserMonster() {
		// With the list nulled, LoadMonsterData returns false and id lookups return nothing until
		// the refetch arrives.
		userMonsterDb = null;
		//通信待ちのラグ対策
		inUpdate = true;

		// After the refetch the pool is rebuilt, and the selected monster is selected again by id
		// so its fields point at fresh objects; that call clears inUpdate. Sell clears the
		// selection before its request, so after a sale the else branch runs.
		StartCoroutine(GetUserKaijuList(() => {
			//モンスターデータ作成が呼ばれてなかったら怪獣を選択しない
			LoadMonsterData();
			
			//アップデート時注目怪獣選択
			if (currentUk != null) {
				SetCurrentMonster(currentUk.KaijuId);
			} else {
				inUpdate = false;
			}
		}));
	}

	/// <summary>
	/// Shows the dialog only the first time; its button closes all loading indicators and sets the
	/// next scene to "6".
	/// </summary>
	void ShowErrorDialog() {
		if (!isErrored) {
			SceneManager.sceneController.AllDisableLoading();
			DialogManager.ShowCommonDialogOneButton("通信エラー", "トップに戻ります。", () => {
				SceneManager.sceneController.AllDisableLoading();
				SceneManager.sceneController.SetNextScene("6");
			}, null, true, "OK");
			isErrored = true;
		}
	}

	public void DisableNewNumIcon() {
		foreach (int i in Enumerable.Range(0, newNumObj.Length)) {
			newNumObj[i].SetActive(false);
		}
	}

	/// <summary>
	/// Compares saved counts in PlayerPrefs with the current ones. A missing key (-1) only stores
	/// the current count. With 40 saved and 43 owned, the badge shows 3 and newKaijuNum becomes 3;
	/// the saved value stays at 40 until UpdateNewNumKaiju. A lower count overwrites the saved
	/// value at once. It waits for monsters, then cores, then awake items, in that order.
	/// </summary>
	public IEnumerator InitNewNumIcon() {
		DisableNewNumIcon();

		int oldNumKaiju = PlayerPrefs.GetInt("NewNumKaiju", -1);
		int oldNumCore = PlayerPrefs.GetInt("NewNumCore", -1);
		int oldNumAwake = PlayerPrefs.GetInt("NewNumAwake", -1);

		while (userMonsterDb == null) {
			yield return null;
		}
		// Set to 0 before the comparison so CreateKaijuIcon can go on even when nothing is new.
		newKaijuNum = 0;
		if (oldNumKaiju >= 0) {
			int newNumKaiju = userMonsterDb.Length;
			if (newNumKaiju > oldNumKaiju) {
				newKaijuNum = newNumKaiju - oldNumKaiju;
				newNumLabel[0].text = newKaijuNum.ToString();
				newNumObj[0].SetActive(true);
			} else if (newNumKaiju >= 0) {
				PlayerPrefs.SetInt("NewNumKaiju", newNumKaiju );
			}
		} else {
			PlayerPrefs.SetInt("NewNumKaiju", userMonsterDb.Length );
		}

		while (userCoreList == null) {
			yield return null;
		}
		if (oldNumCore >= 0) {
			int newNumCore = userCoreList.UserPowerCoreData.Length;
			if (newNumCore > oldNumCore) {
				newNumLabel[1].text = (newNumCore - oldNumCore).ToString();
				newNumObj[1].SetActive(true);
			} else if (newNumCore >= 0) {
				PlayerPrefs.SetInt("NewNumCore", newNumCore );
			}
		} else {
			PlayerPrefs.SetInt("NewNumCore", userCoreList.UserPowerCoreData.Length );
		}
		while (userAwakeItemList == null) {
			yield return null;
		}
		if (oldNumAwake >= 0) {
			int newNumAwake = userAwakeItemList.Length;
			if (newNumAwake > oldNumAwake) {
				newNumLabel[2].text = (newNumAwake - oldNumAwake).ToString();
				newNumObj[2].SetActive(true);
			} else if (newNumAwake >= 0) {
				PlayerPrefs.SetInt("NewNumAwake", newNumAwake );
			}
		} else {
			PlayerPrefs.SetInt("NewNumAwake", userAwakeItemList.Length );
		}
	}

	/// <summary>
	/// Marks the monsters as seen: hides the badge and saves the current count so the next
	/// InitNewNumIcon finds nothing new.
	/// </summary>
	public void UpdateNewNumKaiju() {
		if (userMonsterDb == null) {
			return;
		}
		int newNumKaiju = userMonsterDb.Length;
		newNumObj[0].SetActive(false);
		PlayerPrefs.SetInt("NewNumKaiju", newNumKaiju );
	}

	/// <summary>
	/// Removes the per-icon badges; resetting newKaijuNum means a later icon rebuild marks none as
	/// new.
	/// </summary>
	public void DeleteNewIconObj() {
		foreach (GameObject newObj in newObjList) {
			if (newObj != null) {
				Destroy(newObj);
			}
		}
		newObjList.Clear();
		newKaijuNum = 0;
	}

	public void UpdateNewNumCore() {
		if (userCoreList == null) {
			return;
		}
		int newNumCore = userCoreList.UserPowerCoreData.Length;
		newNumObj[1].SetActive(false);
		PlayerPrefs.SetInt("NewNumCore", newNumCore );
	}

	public void UpdateNewNumAwake() {
		if (userAwakeItemList == null) {
			return;
		}
		int newNumAwake = userAwakeItemList.Length;
		newNumObj[2].SetActive(false);
		PlayerPrefs.SetInt("NewNumAwake", newNumAwake );
	}

	//怪獣情報
	void SortKaijuIcon(int limitRank = 0, int sortType = 0, bool isMax = true, KaijuMaterialExpExtraRateMaster[] kaijuMatExpMasterList = null) {
		if (userMonsterDb == null) {
			return;
		}

		if (limitRank == 0) {
			limitRank = 10;
		}

		drawIdx = new List<int>();

		int userKaijuLen = userMonsterDb.Length;
		for (int drawCnt = 0; drawCnt<userKaijuLen; drawCnt++) {
			if (userMonsterDb[drawCnt].Rank > limitRank) {
				continue;
			}
			if (kaijuMatExpMasterList != null) {
				IEnumerable<KaijuMaterialExpExtraRateMaster> find = kaijuMatExpMasterList.Where(x => x.KaijuMasterId == userMonsterDb[drawCnt].KaijuMasterId);
				if (find != null && find.Any()) {
					continue;
				}
			}

			//モンスターのレベルが最大の奴を除く(電撃対応)
			if (!isMax) {
				IEnumerable<KaijuMaster> find = monsterDb.Where(x => x.KaijuMasterId == userMonsterDb[drawCnt].KaijuMasterId);
				if (find.Count() > 0 && userMonsterDb[drawCnt].Level >= find.First().MaxLevel) {
					continue;
				}
			}

			bool isInsert = false;
			//挿入ソート
			if (sortType != 3) {
				for (int insertCnt = 0, insertLen = drawIdx.Count; insertCnt<insertLen; insertCnt++) {
					if (IsInsertSort(userMonsterDb[drawIdx[insertCnt]], userMonsterDb[drawCnt], sortType)) {
						//並び順の後ろに挿入
						drawIdx.Insert(insertCnt, drawCnt);
						isInsert = true;
						break;
					}
				}
			}

			//挿入できない場合は最後尾に追加
			if (!isInsert) {
				drawIdx.Add(drawCnt);
			}
		}
	}
	
	/// <summary>
	/// Returns true when desc, the monster being inserted, should go ahead of src, one already
	/// placed; both masters are found with First, which throws if either is missing. ATTRIBUTE
	/// gives ascending ElementId, then descending Rank, then descending Level. LEVEL gives
	/// ascending Level, then ascending ElementId, then descending Rank; LEVEL_ASC gives descending
	/// Level with the same tie-breaks. CATCH gives descending KaijuId: placed ids 7 and 3 plus a
	/// new 5 become 7, 5, 3.
	/// </summary>
	bool IsInsertSort(UserKaiju src, UserKaiju desc, int sortType) {
		//ユーザーが持っているモンスター
		KaijuMaster srcKM = monsterDb.Where(x => x.KaijuMasterId == src.KaijuMasterId).First();
		//比較するモンスター
		KaijuMaster descKM = monsterDb.Where(x => x.KaijuMasterId == desc.KaijuMasterId).First();

		switch (sortType) {
		case (int)ConstValue.SORT_KEY.ATTRIBUTE:
			//属性を比較
			if (srcKM.ElementId > descKM.ElementId) return true;
			else if (srcKM.ElementId == descKM.ElementId) {
				//レアリティを比較
				if (src.Rank < desc.Rank) return true;
				else if (src.Rank == desc.Rank) {
					//レベルを比較
					if (src.Level < desc.Level) return true;
				}
			}
			break;
		case (int)ConstValue.SORT_KEY.LEVEL:
			//レベルを比較
			if (src.Level > desc.Level) return true;
			else if (src.Level == desc.Level) {
				//属性を比較
				if (srcKM.ElementId > descKM.ElementId) return true;
				//レアリティを比較
				else if (srcKM.ElementId == descKM.ElementId && src.Rank < desc.Rank) return true;
			}
			break;
		case (int)ConstValue.SORT_KEY.LEVEL_ASC:
			//レベルを比較
			if (src.Level < desc.Level) return true;
			else if (src.Level == desc.Level) {
				//属性を比較
				if (srcKM.ElementId > descKM.ElementId) return true;
				//レアリティを比較
				else if (srcKM.ElementId == descKM.ElementId && src.Rank < desc.Rank) return true;
			}
			break;
		case (int)ConstValue.SORT_KEY.CATCH:
			//キャッチした順番を比較
			if (src.KaijuId < desc.KaijuId) return true;
			break;
		default:
			break;
		}

		return false;
	}

	//怪獣SSアニメ
	public void SetKaijuSS(Transform parent, KaijuMaster kaijuMaster, bool isAwaken = false) {
		// The shared drawer object is activated before it is asked to draw.
		drawSSKaiju.gameObject.SetActive(true);
		drawSSKaiju.SetKaijuSS(parent, kaijuMaster, isAwaken);
	}

	//怪獣SSアニメ破棄
	public void DisableKaijuSS() {
		drawSSKaiju.gameObject.SetActive(false);
	}

	public void SelectAura(bool isAwaken) {
		drawSSKaiju.SelectAura(isAwaken);
	}

	/// <summary>
	/// Negative filters are clamped to 0, which SortKaijuIcon turns into rank limit 10. Every root
	/// is hidden, then only the sorted ones are moved under parentTrans and shown, in sort order.
	/// Each gets the scroll view and a click list holding only eveDel. isParentReset is honored
	/// only when the first root already sits under parentTrans, and it moves every root back under
	/// this object first. The scroll view is then reset to its origin.
	/// </summary>
	public void SetParent(Transform parentTrans, EventDelegate eveDel = null, UIScrollView scroll = null, int limitRank = 0, int sortType = 0, bool isMax = true, KaijuMaterialExpExtraRateMaster[] kaijuMatExpMasterList = null, bool isParentReset = false) {

		if (limitRank < 0) {
			limitRank = 0;
		}

		if (sortType < 0) {
			sortType = 0;
		}
		
		SortKaijuIcon(limitRank, sortType, isMax, kaijuMatExpMasterList);
		int drawLen = drawIdx.Count;

		if (userMonsterLen > 0) {
			if (monsterObj[0].transform.parent != parentTrans) {
				isParentReset = false;
			}
		}
		//怪獣アイコンの非表示
		for (int dataCnt = 0; dataCnt < userMonsterLen; dataCnt++) {
			if (isParentReset) {
				monsterObj[dataCnt].transform.parent = this.transform;
			}
			monsterObj[dataCnt].SetActive(false);
		}

		//怪獣アイコンの親子付け、個数分表示させておく
		for (int drawCnt = 0; drawCnt<drawLen; drawCnt++) {
			monsterObj[drawIdx[drawCnt]].transform.parent = parentTrans;
			monsterObj[drawIdx[drawCnt]].SetActive(true);
			monScrlScript[drawIdx[drawCnt]].scrollView = scroll;
			monBtnScript[drawIdx[drawCnt]].onClick.Clear(); //クリアしないと参照元のEvDelが呼ばれる
			if (eveDel!=null) {
				monBtnScript[drawIdx[drawCnt]].onClick.Add(eveDel);
			}
		}
		if (scroll != null) {
			if (scroll.panel != null) {
				scroll.transform.localPosition = new Vector3(0, 0, 0);
				scroll.panel.clipOffset = new Vector2(0, 0);
				scroll.DisableSpring();
			}
		}
	}

	//すべてのモンスターオブジェクトの表示を決める
	public void SetActive(bool flag) {
		// Needs the pool to exist; it touches every root, not just the sorted ones.
		for (int dataCnt=0;dataCnt<userMonsterLen;dataCnt++) {
			monsterObj[dataCnt].SetActive(flag);
		}
	}

	/// <summary>
	/// True when any owned monster whose KaijuId is listed has at least one of its six core slots
	/// set; empty input or no match gives false. Repeated ids in the input are harmless because the
	/// filter runs over the owned list.
	/// </summary>
	public bool CheckSetPowerCore(long[] kaijuId) {
		var dict = UserMonsterDB.Where(x => kaijuId.Contains(x.KaijuId)).ToDictionary(x => x.KaijuId, x => x);
		foreach (var item in dict) {
			var cores = new long?[] { item.Value.Core1, item.Value.Core2, item.Value.Core3, item.Value.Core4, item.Value.Core5, item.Value.Core6 };
			foreach (var core in cores) {
				if (core != null) {
					return true;
				}
			}
		}
		return false;
	}

	//演出関連
	void PlaySE(int type) {
		string seName = string.Empty;
		switch(type){
		case 0:
			seName = "80001";
			break;
		case 1:
			seName = "80002";
			break;
		case 2:
			seName = "80003";
			break;
		case 3:
			seName = "80004";
			break;
		default:
			return;
		}
		SoundManager.Instance.NextSEName = seName;
		SoundManager.Instance.Invoke("PlaySE", delaySE[type]);
	}

	/// <summary>
	/// Returns false without a request if SceneManager.ComManager is null, otherwise true once the
	/// request is sent; the local comManager hides the field. On success the result is handed to
	/// trainRes, scene "1-4" is set, the list is refetched, the sound for ExpUpType plays, the
	/// header refreshes and onFinish runs. No error callback is passed.
	/// </summary>
	public bool Custom(long baseId, long[] matId, System.Action onFinish = null) {
		//通信待ちのラグ対策
		inUpdate = true;
		
		//素材となるモンスターを探す
		UserKaiju[] matUms = GetUserMonster(matId);
		if (matUms == null) {
			Debug.Log("not found material");
			return false;
		}

		CommunicationManager comManager = SceneManager.ComManager;
		if (comManager == null) {
			return false;
		}
		comManager.TrainingMonster(baseId, matId, (TrainingResult info) =>{
			trainRes.TrainingResult = info;
			trainRes.Set(info.ExpUpType);
			
			int ptType = info.ExpUpType;
			Debug.Log ("training result : " + ptType);
			SceneManager.sceneController.SetScene("1-4", false);
			UpdateUserMonster();
			PlaySE(ptType);
			header.SetParamWithUpdateUser(true);
			if (onFinish != null)
			{
				onFinish();
			}
		});

		return true;

	}

	/// <summary>
	/// baseUm is taken before the request, so evoRes receives the rank from before evolution.
	/// Success sets scene "1-5", refetches, plays sound type 3, refreshes the header and runs
	/// onFinish.
	/// </summary>
	public bool Evolve(long baseId, long[] matId, System.Action onFinish = null) {
		//通信待ちのラグ対策
		inUpdate = true;

		//強化したいモンスター
		UserKaiju baseUm = GetUserMonster(baseId);

		//素材となるモンスターを探す
		UserKaiju[] matUms = GetUserMonster(matId);
		if (matUms == null) {
			Debug.Log("not found material");
			return false;
		}

		CommunicationManager comManager = SceneManager.ComManager;
		if (comManager == null) {
			return false;
		}
		comManager.EvolutionMonster(baseId, matId, (ResultMassage info) =>{
			evoRes.Set(baseUm.Rank);
			
			SceneManager.sceneController.SetScene("1-5", false);
			UpdateUserMonster();
			PlaySE (3);
			header.SetParamWithUpdateUser(true);
			if (onFinish != null)
			{
				onFinish();
			}
		});

		return true;
	}

	/// <summary>
	/// Clears the selection before the request, so the refetch after a sale does not try to
	/// reselect a sold monster. On success onFinish runs only when the confirmation dialog's button
	/// is pressed. On failure, an exact match of the server message about the PvP defence deck
	/// picks a specific dialog; any other error shows a generic one.
	/// </summary>
	public bool Sell(long[] sellId, System.Action onFinish = null) {
		//通信待ちのラグ対策
		inUpdate = true;

		//素材となるモンスターを探す
		UserKaiju[] matUms = GetUserMonster(sellId);
		if (matUms == null) {
			Debug.Log("not found material");
			return false;
		}
		SetCurrentMonster(-1);
		SceneManager.ComManager.SellMonster(sellId, (ResultMassage info) =>{
			UpdateUserMonster();
			header.SetParamWithUpdateUser(true);
			SceneManager.sceneController.AllDisableLoading();
			System.Action okDelegate = () => {
				if (onFinish != null)
				{
					onFinish();
				}
			};
			DialogManager.ShowCommonDialogOneButton("売却", "売却しました。", null, okDelegate, true, "はい");
		}, (ErrorResult error) =>{
			SceneManager.sceneController.AllDisableLoading();
			if (string.Compare("sell in pvp defence deck user_kaiju_id", error.ErrorMessage) == 0) {
				DialogManager.ShowCommonDialogOneButton("選択エラー", "防御パーティ編成中の怪獣は\n売却できません。", null, null, true, "はい");
			} else {
				DialogManager.ShowCommonDialogOneButton("選択エラー", "選択できない怪獣です。", null, null, true, "はい");
			}
		});
		return true;
	}

	/// <summary>
	/// Shows loading indicator 2802 until the response; on success it refetches, refreshes the
	/// header, passes the result to onFinish and starts the awake animation. items is only counted
	/// here. currentUk must be set: the refetch has not arrived yet, so it still holds the object
	/// from before awakening.
	/// </summary>
	public bool AwakeMonster(long monsterId, IEnumerable<long> items, System.Action<ResultMassage> onFinish = null)
	{
		CommunicationManager comManager = SceneManager.ComManager;
		if (comManager == null)
		{
			return false;
		}

		SceneManager.sceneController.EnableLoading(2802, 0, false);
		comManager.AwakeMonster(monsterId, (info) =>
		{
			UpdateUserMonster();
			header.SetParamWithUpdateUser(false);
			if (onFinish != null)
			{
				onFinish(info);
			}
			StartCoroutine(StartAwakeAnimation(items.Count(), currentUk.Rank));
			SceneManager.sceneController.DisableLoading(2802);
		});

		return true;
	}

	/// <summary>
	/// The first yield lets the caller's DisableLoading run before IsLoading is checked; it then
	/// keeps waiting while any other loading indicator stays on.
	/// </summary>
	public IEnumerator StartAwakeAnimation(int itemNum, int rankNum)
	{
		yield return null;
		while (SceneManager.sceneController.IsLoading()) {
			yield return null;
		}

		awakeAnim.Set(itemNum, rankNum);
	}

	public void DisableAwakeAnimation()
	{
		awakeAnim.DisableAnimation();
	}

	/// <summary>
	/// Reads the "Result" field of the JSON reply as text and parses it as an integer for the core
	/// animation; a non-integer value throws FormatException. Only the header is refreshed; the
	/// monster list is not refetched.
	/// </summary>
	public bool TrainingCore(long powerCoreId, System.Action<JContainer> onFinish = null)
	{
		CommunicationManager comManager = SceneManager.ComManager;
		if (comManager == null)
		{
			return false;
		}

		SceneManager.sceneController.EnableLoading(6199, 0, false);
		comManager.TrainingPowerCore(powerCoreId , (info) =>
		{
			string result = info["Result"].ToString();
			header.SetParamWithUpdateUser(false);
			if (onFinish != null)
			{
				onFinish(info);
			}
			StartCoroutine(StartCoreAnimation(int.Parse(result)));
			SceneManager.sceneController.DisableLoading(6199);
		});

		return true;
	}

	private IEnumerator StartCoreAnimation(int res)
	{
		yield return null;
		while (SceneManager.sceneController.IsLoading()) {
			yield return null;
		}

		coreAnim.Set(res);
	}

	/// <summary>
	/// Refetches the monster list after equipping so the core slots are current; unlike RemoveCore
	/// it does not refresh the header.
	/// </summary>
	public bool SetCore(long monsterId, int powerCoreId, int pos, System.Action<JContainer> onFinish = null)
	{
		CommunicationManager comManager = SceneManager.ComManager;
		if (comManager == null)
		{
			return false;
		}

		comManager.SetPowerCore(monsterId, powerCoreId, pos, (info) =>
		{
			UpdateUserMonster();
			if (onFinish != null)
			{
				onFinish(info);
			}
		});

		return true;
	}

	/// <summary>
	/// Refetches the monster list and refreshes the header after the core is removed from the given
	/// slot.
	/// </summary>
	public bool RemoveCore(long monsterId, int powerCoreId, int pos, System.Action<JContainer> onFinish = null)
	{
		CommunicationManager comManager = SceneManager.ComManager;
		if (comManager == null)
		{
			return false;
		}

		comManager.RemovePowerCore(monsterId, powerCoreId, pos, (info) =>
		{
			UpdateUserMonster();
			header.SetParamWithUpdateUser(true);
			if (onFinish != null)
			{
				onFinish(info);
			}
		});

		return true;
	}

	/// <summary>
	/// Clears inUpdate itself in the callback because no monster refetch follows a core sale; it
	/// does not check whether the manager exists.
	/// </summary>
	public bool SellCore(long[] sellId, System.Action onFinish = null) {
		inUpdate = true;
		SceneManager.ComManager.SellPowerCore(sellId, delegate(ResultMassage info) {
			inUpdate = false;
			header.SetParamWithUpdateUser(true);
			if (onFinish != null)
			{
				onFinish();
			}
		});
		return true;
	}

	//すべてのモンスターのボタンを押せなくする
	public void SetButtonEnableAll(bool flag) {
		for (int dataCnt=0;dataCnt<userMonsterLen;dataCnt++) {
			if (monBtnScript[dataCnt] != null) {
				monBtnScript[dataCnt].isEnabled = flag;
				skillUpIconObj[dataCnt].SetActive(false);
				levelMaxIconObj[dataCnt].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Gives every monster the opposite of flag, then gives the listed ids flag. With flag false
	/// and ids {A}, every button except A is enabled; ids not owned are skipped.
	/// </summary>
	public void SetButtonEnableAll(long[] id, bool flag)
	{
		for (int dataCnt=0;dataCnt<userMonsterLen;dataCnt++) {
			if (monBtnScript[dataCnt] != null) {
				monBtnScript[dataCnt].isEnabled = !flag;
				skillUpIconObj[dataCnt].SetActive(false);
				levelMaxIconObj[dataCnt].SetActive(false);
			}
		}
		
		int len = id.GetLength(0);
		int idx = 0;
		for (int cnt=0; cnt<len; cnt++) {
			idx = GetIdxFromId(id[cnt]);
			if (idx >= 0 && monBtnScript[idx] != null) {
				monBtnScript[idx].isEnabled = flag;
			}
		}
	}

	//指定した怪獣のボタンを押せなくする
	public void SetButtonEnable(long id, bool flag, int iconType = 0) {
		int idx = GetIdxFromId(id);
		if (idx >= 0 && idx < userMonsterLen) {
			monBtnScript[idx].isEnabled = flag;
			skillUpIconObj[idx].SetActive(false);
			levelMaxIconObj[idx].SetActive(false);
			if (iconType == 1) {
				skillUpIconObj[idx].SetActive(true);
			} else if (iconType == 2) {
				levelMaxIconObj[idx].SetActive(true);
			}
		}
	}

	//指定した怪獣のオブジェクト取得
	public GameObject GetMonsterObj(long id) {
		int idx = GetIdxFromId(id);
		if (idx >= 0 && idx < userMonsterLen) {
			return monsterObj[idx];
		}
		return monsterObj[0];
	}

	//プレイヤーの保有する怪獣データベース
	public UserKaiju[] UserMonsterDB {
		get {
			return userMonsterDb;
		}
	}
	//全怪獣データベース
	public KaijuMaster[] MonsterDB {
		get {
			return monsterDb;
		}
	}

	//指定したユーザー怪獣群取得
	public UserKaiju[] GetUserMonster(long[] ids) {
		List<UserKaiju> ums = new List<UserKaiju>();
		foreach (long id in ids) {
			UserKaiju um = GetUserMonster(id);
			if (um != null) {
				ums.Add(um);
			}
		}
		return ums.ToArray();
	}

	//指定したID情報の取得
	public UserKaiju GetUserMonster(long id) {
		int idx = GetIdxFromId(id);
		if (idx >= 0 && idx < userMonsterLen) {
			return userMonsterDb[idx];
		}
		Debug.Log("database get error");
		return null;
	}

	//指定したIDのオブジェクトの添え字を検索
	int GetIdxFromId(long id) {
		if (userMonsterDb == null) {
			return -1;
		}
		for (int dataCnt=0;dataCnt<userMonsterLen;dataCnt++) {
			if (userMonsterDb[dataCnt].KaijuId == id) {
				return dataCnt;
			}
		}
		return -1;
	}

	//ユーザーモンスターのデータ長
	public int UserMonsterLen {
		get {
			return userMonsterLen;
		}
	}

	//レイヤー一括指定
	public void SetChildlenLayer(Transform parent, int layer) {
		int childCnt = parent.childCount;
		for (int ccnt=0; ccnt<childCnt; ccnt++) {
			Transform child = parent.GetChild(ccnt);
			SetChildlenLayer(child, layer);
		}
		parent.gameObject.layer = layer;
	}

	//注目モンスター
	public void SetCurrentMonster(long userKaijuId = -1) {
		if (userKaijuId >= 0) {
			if (userMonsterDb != null) {
				currentUk = userMonsterDb.Where(x => x.KaijuId == userKaijuId).First();
				lastUserKaijuId = -1;
				inUpdate = false;
			} else {
				currentUk = null;
				lastUserKaijuId = userKaijuId;
				inUpdate = true;
			}
			
			if (monsterDb != null && currentUk != null) {
				currentKm = monsterDb.Where(x => x.KaijuMasterId == currentUk.KaijuMasterId).First();
			} else {
				currentKm = null;
			}

			if (monsterLevelDb != null && currentUk != null && currentKm != null) {
				currentKlm 	= monsterLevelDb.Where(x => x.AttributeId == currentKm.AttributeId && x.Level == currentUk.Level).First();
			} else {
				currentKlm = null;
			}

			if (currentUk != null && characterMasterList != null) {
				IEnumerable<CharacterMaster> chas = characterMasterList.Where(x => x.CharacterMasterId == currentUk.CharacterMasterId);
				if (chas.Count() > 0) {
					currentCm = chas.First();
				}
			} else {
				currentCm = null;
			}
		} else {
			currentUk = null;
			currentKm = null;
			currentKlm 	= null;
			currentCm = null;
		}
	}


	/// <summary>
	/// Resolves a collection entry from the cached kaiju master rather than the owned list; the
	/// level row used is the one at that monster's MaxLevel. First throws if km_id is not in the
	/// master.
	/// </summary>
	public void SetCollectionKaiju(long km_id) {
		//怪獣リスト
		if (kaijuMasterList != null) {
			currentCollectionKm = kaijuMasterList.Where(x => x.KaijuMasterId == km_id).First();
		} else {
			currentCollectionKm = null;
		}

		//怪獣レベルリスト
		if (monsterLevelDb != null && currentCollectionKm != null) {
			currentCollectionKlm 	= monsterLevelDb.Where(x => x.AttributeId == currentCollectionKm.AttributeId && x.Level == currentCollectionKm.MaxLevel).First();
		} else {
			currentCollectionKlm = null;
		}

		//キャラクターリスト
		if (characterMasterList != null && currentCollectionKm != null) {
			IEnumerable<CharacterMaster> chas = characterMasterList.Where(x => x.CharacterMasterId == currentCollectionKm.CharacterMasterId);
			if (chas.Count() > 0) {
				currentCollectionCm = chas.First();
			}
		} else {
			currentCollectionCm = null;
		}
	}

	//モンスターレベルデータベース
	public KaijuLevelMaster[] MonsterLevelDB {
		get {
			return monsterLevelDb;
		}
	}
	//ミッション管理リスト
	public List<EventTrainingMaster> KaijuEventCheck {
		get {
			return kaijuEventCheck;
		}
	}

	//注目しているモンスター
	public UserKaiju CurrentUK {
		get {
			return currentUk;
		}
	}
	public KaijuMaster CurrentKM {
		get {
			return currentKm;
		}
	}
	public KaijuLevelMaster CurrentKLM {
		get {
			return currentKlm;
		}
	}
	public CharacterMaster CurrentCM {
		get {
			return currentCm;
		}
	}

	/// <summary>
	/// External callers may set or clear this; UpdateUserMonster and SetCurrentMonster also change
	/// it.
	/// </summary>
	public bool InUpdate {
		get {	return inUpdate;}
		set {	inUpdate = value;}
	}

	public long FavoriteUserKaijuId {
		get { return favoriteUserKaijuId; }
		set { favoriteUserKaijuId = value; }
	}
	public List<long> LockUserKaijuId {
		get { return lockUserKaijuId; }
		set { lockUserKaijuId = value; }
	}

	/// <summary>
	/// Zero until Update or UpdateBoxLimit reads the user status.
	/// </summary>
	public int BoxLimit {
		get { return boxLimit; }
	}

	//キャラクターリスト
	public CharacterMaster[] CharacterMasterList {
		get {
			return characterMasterList;
		}
	}
	//スキルリストマスター
	public SkillListMaster[] SkillListMasterList {
		get {
			return skillListMasterList;
		}
	}
	//スキルステータスマスター
	public SkillStatusMaster[] SkillStatusMasterList {
		get {
			return skillStatusMasterList;
		}
	}
	//怪獣GWAVEリストマスター
	public KaijuGwaveMaster[] KaijuGwaveMasterList {
		get {
			return kaijuGwaveMasterList;
		}
	}
	//パワーコアマスター
	public PowerCoreMaster[] PowerCoreMasterList {
		get {
			return powerCoreMasterList;
		}
	}
	//ダウンロードマスター
	public DownloadList2Master[] DownloadListMasterList {
		get {
			return downloadListMaster;
		}
	}
	//注目しているコレクション怪獣
	public KaijuMaster CurrentCollectionKM {
		get {
			return currentCollectionKm;
		}
		set {
			currentCollectionKm = value;
		}
	}
	//現在のコレクション怪獣
	public KaijuLevelMaster CurrentCollectionKLM {
		get {
			return currentCollectionKlm;
		}
		set {
			currentCollectionKlm = value;
		}
	}
	//注目しているコレクションキャラクター
	public CharacterMaster CurrentCollectionCM {
		get {
			return currentCollectionCm;
		}
		set {
			currentCollectionCm = value;
		}
	}
	
	public bool InIconCreate {
		get {
			return inIconCreate;
		}
	}

	//怪獣添付型ローディングアニメーション
	public GameObject LoadingObj {
		// The same object CreateMonsterData clones as each slot's placeholder.
		get {
			return loadings[0];
		}
	}

	//怪獣アイコンデータ
	public GameObject[] MonsterObj {
		get {
			return monsterObj;
		}
	}
	//怪獣新データ数
	public int NewKaijuNum {
		get { return newKaijuNum; }
	}
	//TimeLogger
	public int TimeId { get; set; }
	public UserKaiju[] DefenceDeck {
		get { return defenceDeck; }
	}

	/// <summary>
	/// Null until the first user list fetch completes.
	/// </summary>
	public UserKaijuSkillLevel[] UserKaijuSkillLevelList {
		get {
			if (UserKaijuList != null)
			{
				return UserKaijuList.UserKaijuSkillLevelList;
			}
			return null;
		}
	}

	public UserItemList[] UserAwakeItemList {
		get {
			return userAwakeItemList;
		}
	}
}
