/*
 * Holds one persistent copy of the client's mission, battle, result and PvP hand-off data, plus
 * master tables loaded at startup. Awake keeps the first instance across scene loads and destroys
 * any later one, and Start runs a coroutine that loads the master tables in two batches, advancing
 * DataSetId as each batch is copied out of Cache. Other scenes then call the SetUp and Set methods
 * to decode server values into EnemyInfo, DestroyModeInfo and MissionPrizeInfo objects that later
 * scenes read back. The boss search methods combine the loaded wave and enemy tables with a kaiju
 * dictionary fetched through a callback, so their results also arrive through callbacks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;

public class CommunicationDataController : MonoBehaviour
{
	/// <summary>
	/// Set by Awake on the instance that wins the single-instance check; later duplicates never
	/// overwrite it.
	/// </summary>
	private static CommunicationDataController comDataCtrl = null;
	public static CommunicationDataController ComDataCtrl
	{
		get{ return comDataCtrl; }
	}

	//フィールドやゲットを定義（ゲットを多用する予定）
	private UserKaiju[] partyMember = null;//→外に現在編成している怪獣のデータをフィールドに保持
	public UserKaiju[] PartyMember 
	{
		get
		{
			return partyMember;
		}
		set
		{
			partyMember = value;
		}
	}

	private UserKaijuList userMonsterList = null;//怪獣のユーザデータのリスト
	/// <summary>
	/// Lazily cached: the first get after construction or after ResetUserMonsterList copies the
	/// list from SceneManager.ComManager, and later gets return that same reference until it is
	/// reset again.
	/// </summary>
	public UserKaijuList UserMonsterList
	{
		get
		{
			if(userMonsterList == null)
			{
				userMonsterList = SceneManager.ComManager.UserKaijuList;
			}
			return userMonsterList;
		}
	}
	
	private AreaMaster areaMaster = null;
	public AreaMaster AreaMaster
	{
		get
		{
			return areaMaster;
		}
		set
		{
			areaMaster = value;
		}
	}
	private PointMaster pointMaster = null;
	public PointMaster PointMaster
	{
		get
		{
			return pointMaster;
		}
		set
		{
			pointMaster = value;
		}
	}
	/// <summary>
	/// Filled from the "point_master" table in the first load batch, so it stays null until
	/// DataSetId reaches 2.
	/// </summary>
	private PointMaster[] pointMasterList = null;//nextPointを取得する用

	public bool isTutorial;

	private Dictionary<long,UserKaijuSkillLevel> userKaijuSkillLevelOnMission = null;
	public Dictionary<long, UserKaijuSkillLevel> UserKaijuSkillLevelOnMission {
		get {
			return userKaijuSkillLevelOnMission;
		}
		set {
			userKaijuSkillLevelOnMission = value;
		}
	}

	//-----------------
	//バトルパートから引き継がれるパラメータ
	public class EnemyInfo
	{
		/// <summary>
		/// Every enemy starts alive; isDead is only changed by callers after construction.
		/// </summary>
		public EnemyInfo(EnemyMaster enemyMaster,int money,int exp,bool hasSt,bool hasGoldPoint)
		{
			this.enemyMaster = enemyMaster;
			this.dropMoney = money;
			this.dropKaijuExp = exp;
			this.isStDrop = hasSt;
			this.isgoldPointDrop = hasGoldPoint;
			this.isDead = false;
		}
		public EnemyMaster enemyMaster{ get; set; }
		public int dropMoney{ get; set; }
		public int dropKaijuExp{ get; set; }
		public bool isStDrop{ get; set; }
		public bool isgoldPointDrop{ get; set; }

		public bool isDead{ get; set; }
	}
	public EnemyInfo[] enemyMainMembers{ get; set; }//メインで出現する敵
	public EnemyInfo[] enemySubMembers{ get; set; } //サブ（フィールドを移動する）で出現する敵
	/// <summary>
	/// SetUpDestroyInfo creates this with null reward fields, and SetUpDestroyInfoReward fills them
	/// in afterwards.
	/// </summary>
	public class DestroyModeInfo//破壊モードの時のパラメータ
	{
		public DestroyModeInfo(DestroyObjectMaster objectMaster,float time,RewardGroupMaster groupMaster,List<RewardItemMaster> itemMasters)
		{
			this.destroyObjectMaster = objectMaster;
			this.time = time;
			this.rewardGroupMaster = groupMaster;
			this.rewardItemMasterList = itemMasters;
		}
		public DestroyObjectMaster destroyObjectMaster{ get; set; }
		public float time{ get; set; }
		public RewardGroupMaster rewardGroupMaster{ get; set; }
		public List<RewardItemMaster> rewardItemMasterList{ get; set; }
		public long rankBonusMoney { get; set; }
		public long clearRank{ get; set; }//クリアランク
		public long damageSum{ get; set; }//総ダメージ
		public int attackNum { get; set; }
		public List<long> overItemIds { get; set; }//貰えなかった報酬のIDたち。
	}
	public DestroyModeInfo destroyInfo{ get; set; }//破壊モードの時の情報
	public class MissionPrizeInfo
	{
		/// <summary>
		/// The constructor sets only the reward group, items and gained amounts; the level, win and
		/// over-limit fields keep their defaults until a caller assigns them.
		/// </summary>
		public MissionPrizeInfo(RewardGroupMaster groupMaster,List<RewardItemMaster> itemMasters,long kaijuExp,long money,long st, long goldPoint,long userExp)
		{
			this.rewardGroupMaster = groupMaster;
			this.rewardItemMasterList = itemMasters;
			this.getKaijuExp = kaijuExp;
			this.getMoney = money;
			this.getSt = st;
			this.getGoldPoint = goldPoint;
			this.getUserExp = userExp;
		}
		public RewardGroupMaster rewardGroupMaster{ get; set; }
		public List<RewardItemMaster> rewardItemMasterList{ get; set; }
		public long getKaijuExp{ get; set; }
		public long getMoney{ get; set; }
		public long getSt{ get; set; }
		public long getGoldPoint{ get; set; }
		public long getUserExp{ get; set; }
		public long beforeLevel{ get; set; }
		public long afterLevel{ get; set; }
		public bool isWin{ get; set; }
		public bool isOverLevelUp{ get; set; }
		public List<long> overItemIds{ get; set; }//貰えなかった報酬のIDたち。
	}
	public MissionPrizeInfo missionPrizeInfo{ get; set; }//ミッションクリア時の報酬情報

	/// <summary>
	/// Wave count for the current battle: SetUpEnemys sets it to the number of main-side waves, and
	/// CreatePvpEnemy sets it to 1.
	/// </summary>
	public int numWaveMax{ get; set; }
	
	//---------------
	//⇓マスタデータ⇓
	private static bool created = false;
	private EnemyMaster[] allEnemyMasters;
	public EnemyMaster[] AllEnemyMasters
	{
		get { return allEnemyMasters; }
	}

	public WaveMaster[] AllWaveMasters
	{
		get { return allWaveMaster; }
	}

	private DestroyObjectMaster[] allDestroyObjectMaster;
	private RewardGroupMaster[] allRewardGroupMaster;
	private RewardItemMaster[] allRewardItemMaster;
	private WaveMaster[] allWaveMaster;
	private bool isErrored = false;

	public PowerCoreMaster[] allPowerCoreMaster{ get; set; }//パワーコアマスター

	//-----------------
	private UserPowerCoreList friendPowerCoreList = null;
	public UserPowerCoreList FriendPowerCoreList {
		get {
			return friendPowerCoreList;
		}
		set {
			friendPowerCoreList = value;
		}
	}

	/// <summary>
	/// Runs before Start, so a duplicate is destroyed before it can begin its own master-data load.
	/// </summary>
	public void Awake ()
	{
		if (!created) {
			DontDestroyOnLoad (gameObject);
			comDataCtrl = this;
			created = true;
		} else {
			Destroy (gameObject);
		}
	}

	public void Start ()
	{
		StartCoroutine (LoadMasterData ());
	}

	/// <summary>
	/// The constructor assigns nothing, so every counter starts at 0, every flag at false and
	/// overLimitItemIds at null until the caller fills them.
	/// </summary>
	public class PvpPrizaInfo
	{
		public PvpPrizaInfo ()
		{
		}

		public long beforeLevel { get; set; }
		//レベルアップ有かどうか判定する用のパラメータ
		public long afterLevle { get; set; }
		//レベルアップ有かどうか判定する用のパラメータ
		public long rewardGroupMasterId { get; set; }
		//設定された報酬を貰う用　結果にかかわらず報酬はこの中の数から決定される
		public List<long> overLimitItemIds { get; set; }
		//貰えなかった報酬のIDたち
		public long winCount { get; set; }
		//総合勝ち数
		public long loseCount { get; set; }
		//総合負け数
		public long dayWinCount { get; set; }
		//当日勝ち数
		public long dayLoseCount { get; set; }
		//当日負け数
		public long eventWinCount { get; set; }
		//イベント
		public long eventLoseCount { get; set; }
		public long eventWinsCount { get; set; }
		//段勝ち
		public long eventWinsMaxCount { get; set; }
		//段勝ち記録
		public bool isEventWinsMaxCountUpdate { get; set; }
		//段勝ち記録を更新したことがあるかどうか

		public bool isWin { get; set; }
		//勝利したかどうか
		public bool isOverLevelUp { get; set; }
		//レベルアップ有かどうか判定する用のパラメータ

		public long userExp { get; set; }
	}
	public PvpPrizaInfo pvpPrizaInfo{ get; set; }// PVP報酬情報
	public PvpConfirmResult[] pvpEnemyMainMember{ get; set; }//メインで出現する敵
	public PvpConfirmResult[] pvpEnemySubMember{ get; set; } //サブ（フィールドを移動する）で出現する敵

	public Dictionary<string,int> pvpPlayersHistry{ get; set; }// PVPの対戦相手のユーザーIDを格納（次の対戦相手を選別する際に、それまでの対戦相手を除く為に使用する）
	public PointEventMaster[] pointEvents{ set; get; }// ポイントイベントのすべて

	public long enemyUserId;//回復ポイント用

	/// <summary>
	/// Requests all six tables at once, then waits in two batches so the enemy, wave and point
	/// tables can be used before the reward tables arrive. DataSetId is 1 while the first batch
	/// loads, 2 once it has been copied out, and 3 when everything is ready. Start passes no
	/// callback, so onFinish is null there.
	/// </summary>
	IEnumerator LoadMasterData (Action onFinish = null)
	{
		// Clears Cache's loading state before new requests are issued, so readiness checks refer
		// only to this load.
		Cache.ResetLoading ();
		SceneManager.sceneManager.Comon.LoadMaster<EnemyMaster> ("enemy_master");
		SceneManager.sceneManager.Comon.LoadMaster<DestroyObjectMaster> ("destroy_object_master");
		SceneManager.sceneManager.Comon.LoadMaster<RewardGroupMaster> ("reward_group_master");
		SceneManager.sceneManager.Comon.LoadMaster<RewardItemMaster> ("reward_item_master");
		SceneManager.sceneManager.Comon.LoadMaster<WaveMaster> ("wave_master");
		SceneManager.sceneManager.Comon.LoadMaster<PointMaster> ("point_master");
		
		dataSetId = 1;
		yield return StartCoroutine (CheckLoadMaster (new string[] {
			"enemy_master",
			"wave_master",
			"point_master"
		}));
		
		allEnemyMasters = Cache.GetMaster<EnemyMaster> ("enemy_master");
		allWaveMaster = Cache.GetMaster<WaveMaster> ("wave_master");
		pointMasterList = Cache.GetMaster<PointMaster> ("point_master");
		
		dataSetId = 2;
		
		yield return StartCoroutine (CheckLoadMaster (new string[] {
			"destroy_object_master",
			"reward_group_master",
			"reward_item_master"
		}));
		
		allRewardGroupMaster = Cache.GetMaster<RewardGroupMaster> ("reward_group_master");
		
		allDestroyObjectMaster = Cache.GetMaster<DestroyObjectMaster> ("destroy_object_master");
		
		allRewardItemMaster = Cache.GetMaster<RewardItemMaster> ("reward_item_master");

		dataSetId = 3;

		if (onFinish != null) {
			onFinish ();
		}
	}
	
	/// <summary>
	/// Polls Cache once per frame until every named table is prepared. The coroutine has no exit
	/// other than success: after an error dialog is shown the loop keeps polling.
	/// </summary>
	IEnumerator CheckLoadMaster (string[] tables)
	{
		while(!Cache.IsPrepared(tables))
		{
			if(Cache.HasError)
			{
				// Clearing the error first means the dialog is raised once per reported error
				// instead of on every polling frame.
				Cache.ResetError();
				SceneManager.sceneController.DisableLoading(true);
				// The callback runs only when the user presses the dialog button; it marks the
				// controller as errored and picks the next scene by the isTutorial flag.
				DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。" , ()=>{
					SceneManager.sceneController.DisableLoading(true);
					isErrored = true;
					if(isTutorial){
						SceneManager.sceneController.SetNextScene("6-75");
					}
					else{
						SceneManager.sceneController.SetNextScene("6");  // Title
					}
				});
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// 0 before LoadMasterData runs, then 1, 2 and 3 as the load moves through its batches.
	/// </summary>
	int dataSetId = 0;//ロードデータの番号を振り分ける用
	public int DataSetId {
		get {
			return dataSetId;
		}
	}
	
	public void Initialize()
	{
	}
	
	public PointMaster[] PointMasterList {
		get {
			return pointMasterList;
		}
	}

	//-------------------
	//プレイヤーの怪獣編成が終わった時に、その怪獣のレベルハウスでの上限取得状況でスキルレベルが変化する可能性があるので、それに対処する用の処理
	public void ResetMissionData ()
	{
		ResetUserMonsterList();
		partyMember = null;
		areaMaster = null;
		pointMaster = null;
		userKaijuSkillLevelOnMission = null;
		enemyMainMembers = null;
		enemySubMembers = null;
		destroyInfo = null;
		missionPrizeInfo = null;
		isErrored = false;
	}

	public void ResetUserMonsterList()
	{
		userMonsterList = null;
	}

	/// <summary>
	/// メソッド化して外部（リザルトのシーン）に引き渡す処理を纏めて行う
	/// </summary>
	/// <param name="kaijuExp">Kaiju exp.</param>
	/// <param name="goldPoint">Gold point.</param>
	/// <param name="st">St.</param>
	/// <param name="money">Money.</param>
	public void SetDataForResultDisp (object kaijuExp, object goldPoint, object st, object money, object rewardGroupId, object userExp)
	{
		RewardGroupMaster masterRG = null;
		// A full scan with no break, so if IDs repeat, the last matching group is the one kept.
		foreach (RewardGroupMaster one_rewardG in allRewardGroupMaster) {
			if (one_rewardG.RewardGroupMasterId == (long)rewardGroupId) {
				masterRG = one_rewardG;
			}
		}
		List<RewardItemMaster> masterRIList = new List<RewardItemMaster> ();
		foreach (RewardItemMaster oneRI in allRewardItemMaster) {
			if (oneRI.RewardGroupMasterId == (long)rewardGroupId) {
				masterRIList.Add (oneRI);
			}
		}
		missionPrizeInfo = new MissionPrizeInfo (masterRG, masterRIList, (long)kaijuExp, (long)money, (long)st, (long)goldPoint, (long)userExp);
	}
	
	//---------------------
	//敵のデータをセットする
	public void SetUpEnemys (object enemyIdObjs, object moneyObjs, object expObjs, object hasStObjs, object hasGoldPointObjs)
	{
		//WaveServerで１が「Main」０が「Sub」のため↓のように設定しています
		int enemyMainNum = 1;
		int enemySubNum = 0;
		
		string[] enemyIds = enemyIdObjs.ToString ().Split ('-');
		List<long[]> enemyMainIds = DecodeWaveData (enemyIds [enemyMainNum]);
		List<long[]> enemySubIds = DecodeWaveData (enemyIds [enemySubNum]);
		
		string[] moneys = moneyObjs.ToString ().Split ('-');
		List<long[]> enemyMainMoney = DecodeWaveData (moneys [enemyMainNum]);
		List<long[]> enemySubMoney = DecodeWaveData (moneys [enemySubNum]);
		
		string[] exps = expObjs.ToString ().Split ('-');
		List<long[]> enemyMainExp = DecodeWaveData (exps [enemyMainNum]);
		List<long[]> enemySubExp = DecodeWaveData (exps [enemySubNum]);
		
		string[] hasStFlags = hasStObjs.ToString ().Split ('-');
		List<long[]> enemyMainHasStFlags = DecodeWaveData (hasStFlags [enemyMainNum]);
		List<long[]> enemySubHasStFlags = DecodeWaveData (hasStFlags [enemySubNum]);
		
		string[] hasGoldPointFlags = hasGoldPointObjs.ToString ().Split ('-');
		List<long[]> enemyMainHasGoldPointFlags = DecodeWaveData (hasGoldPointFlags [enemyMainNum]);
		List<long[]> enemySubHasGoldPointFlags = DecodeWaveData (hasGoldPointFlags [enemySubNum]);
		
		
		// Both arrays are sized from the main side's wave count, three slots per wave, so the sub
		// side must not have more waves than the main side.
		numWaveMax = enemyMainIds.Count;
		enemyMainMembers = new EnemyInfo[numWaveMax * 3];
		enemySubMembers = new EnemyInfo[numWaveMax * 3];
		// This check comes after the arrays are allocated, so on failure both member arrays exist
		// but every slot is null.
		if (allEnemyMasters == null) {
			DialogManager.ShowCommonDialogOneButton ("ERROR", "allEnemyMasters is Null", null);
			return;
		}
		SetEnemyInfo (enemyMainIds, enemyMainMoney, enemyMainExp, enemyMainHasStFlags, enemyMainHasGoldPointFlags, enemyMainMembers);
		SetEnemyInfo (enemySubIds, enemySubMoney, enemySubExp, enemySubHasStFlags, enemySubHasGoldPointFlags, enemySubMembers);
	}
	
	public void SetEnemyInfosMaster ()
	{
		foreach (EnemyInfo info in enemySubMembers) {
			if (info == null) {
				continue;
			}
			if (info.enemyMaster == null) {
			}
		}
	}
	
	/// <summary>
	/// Returns each distinct KaijuMasterId, main members first and then sub members, in slot order.
	/// It returns null, not an empty list, when SetUpEnemys has not yet built the arrays.
	/// </summary>
	public List<long> GetEnemysKaijuMasterIdOnMission ()
	{
		List<long> kaijuMasterIds = new List<long> ();
		if (enemyMainMembers == null || enemySubMembers == null) {
			Debug.LogError ("敵の情報が設定できていません！！");
			return null;
		}
		foreach (EnemyInfo info in enemyMainMembers) {
			if (info == null) {
				continue;
			}
			if (!kaijuMasterIds.Contains (info.enemyMaster.KaijuMasterId)) {
				kaijuMasterIds.Add (info.enemyMaster.KaijuMasterId);
			}
		}
		foreach (EnemyInfo info in enemySubMembers) {
			if (info == null) {
				continue;
			}
			if (!kaijuMasterIds.Contains (info.enemyMaster.KaijuMasterId)) {
				kaijuMasterIds.Add (info.enemyMaster.KaijuMasterId);
			}
		}
		return kaijuMasterIds;
	}
	
	/// <summary>
	/// Places each decoded enemy at slot wave*3+position, so wave 1, position 2 lands at index 5. A
	/// zero ID marks an empty slot and leaves it null. A flag counts as true only when it equals 1.
	/// Money and experience are narrowed to int.
	/// </summary>
	private void SetEnemyInfo (List<long[]> ids, List<long[]> moneys, List<long[]> exps, List<long[]> hasStFlags, List<long[]> hasGoldPointFlags, EnemyInfo[] infos)
	{
		for (int i=0; i<ids.Count; i++) {
			for (int j=0; j<ids[i].Length; j++) {
				if (ids [i] [j] == 0) {
					continue;
				}
				// Every master whose ID matches is turned into an EnemyInfo; with duplicate IDs,
				// the last one stays in the slot.
				foreach (EnemyMaster master in allEnemyMasters) {
					if (master.EnemyMasterId == ids [i] [j]) {
						bool hasSt = hasStFlags [i] [j] == 1 ? true : false;
						bool hasGoldPoint = hasGoldPointFlags [i] [j] == 1 ? true : false;
						EnemyInfo enemyInfo = new EnemyInfo (master, (int)moneys [i] [j], (int)exps [i] [j], hasSt, hasGoldPoint);
						int index = i * 3 + j;
						infos [index] = enemyInfo;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Splits on '#' into waves and on ',' into at most three values. A wave with fewer values is
	/// padded with zeros, which SetEnemyInfo skips. More than three values throw
	/// IndexOutOfRangeException, and an empty or non-numeric value makes Int64.Parse throw
	/// FormatException. For example, "4,9#2" decodes to [4,9,0] and [2,0,0].
	/// </summary>
	private List<long[]> DecodeWaveData (string convertValue)
	{
		List<long[]> returnValue = new List<long[]> ();
		string[] groups = convertValue.ToString ().Split ('#');
		for (int i = 0; i<groups.Length; i++) {
			string[] units = groups [i].Split (',');
			long[] groupLongArray = new long[3];
			int j = 0;
			foreach (string unit in units) {
				groupLongArray [j] = Int64.Parse (unit);
				++j;
			}
			returnValue.Add (groupLongArray);
		}
		return returnValue;
	}
	
	/// <summary>
	/// Sets up destroy info.
	/// </summary>
	/// <param name="destroyObjectId">Destroy object identifier.</param>
	public void SetUpDestroyInfo (object destroyObjectId,object time)
	{
		DestroyObjectMaster masterDOM = null;
		if (allDestroyObjectMaster != null) {
			foreach (DestroyObjectMaster one_DOM in allDestroyObjectMaster) {
				if (one_DOM.DestroyObjectMasterId == (long)destroyObjectId) {
					masterDOM = one_DOM;
				}
			}
		}
		if (masterDOM != null) {
			long destroyModeTime = (long)time;
			// Reward fields are passed as null here and are filled later by
			// SetUpDestroyInfoReward.
			destroyInfo = new DestroyModeInfo (masterDOM, destroyModeTime, null, null);
		} else {
			destroyInfo = null;
		}
	}
	//ポイントクリア
	public void SetUpDestroyInfoReward (long rewardGroupId)
	{
		if (rewardGroupId == 0) {
			destroyInfo = null;
			return;
		}
		RewardGroupMaster masterRGM = null;
		if (allRewardGroupMaster != null) {
			foreach (RewardGroupMaster one_RGM in allRewardGroupMaster) {
				if (one_RGM.RewardGroupMasterId == rewardGroupId) {
					masterRGM = one_RGM;
				}
			}
		}
		// Collects every item in the group in table order; the list is empty, not null, when
		// nothing matches.
		List<RewardItemMaster> masterRIMList = new List<RewardItemMaster> ();
		if (allRewardItemMaster != null) {
			foreach (RewardItemMaster oneRIM in allRewardItemMaster) {
				if (oneRIM.RewardGroupMasterId == rewardGroupId) {
					masterRIMList.Add (oneRIM);
				}
			}
		}
		destroyInfo.rewardGroupMaster = masterRGM;
		destroyInfo.rewardItemMasterList = masterRIMList;
	}

	public void Update ()
	{
	}

	//⇩ここから新しくなった分｡⇩

	public void SerchAllBossKaijuFromWaveGroup (long waveGroupId, Action<HashSet<KaijuMaster>> onFinish)
	{
		SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary ((kaiju) => {
			Dictionary<long,KaijuMaster> kaijuMasterDic = kaiju;
			EnemyMaster[] enemyMasters = AllEnemyMasters;
			WaveMaster[] waveMasters = allWaveMaster;

			HashSet<WaveMaster> waveMaster = new HashSet<WaveMaster> ();
			foreach (WaveMaster one_waveM in waveMasters) {
				if (one_waveM.WaveGroupId == waveGroupId) {
					waveMaster.Add (one_waveM);
				}
			}
			if (waveMaster.Count==0) {
				return;
			}
			
			HashSet<KaijuMaster> bosses = new HashSet<KaijuMaster> ();
			foreach (EnemyMaster one_enemyM in enemyMasters) {//全ての敵モンスターの中で
				
				foreach (WaveMaster one_waveM in waveMaster) {
					if (one_enemyM.EnemyGroupId == one_waveM.EnemyGroupId && one_enemyM.IsBoss >= 1) {
						bosses.Add (kaijuMasterDic [one_enemyM.KaijuMasterId]);
					}
				}
			}
			onFinish (bosses);
		});
	}

	/// <summary>
	/// Returns one set per point, in the same order as points, so the list index matches the point
	/// index. Unlike the single-group overload, this one always calls onFinish.
	/// </summary>
	public void SerchAllBossKaijuFromWaveGroup (List<PointMaster> points, Action<List<HashSet<KaijuMaster>>> onFinish)
	{
		SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary ((kaiju) => {
			Dictionary<long, KaijuMaster> kaijuMasterDic = kaiju;
			EnemyMaster[] enemyMasters = AllEnemyMasters;
			WaveMaster[] waveMasters = allWaveMaster;

			List<HashSet<KaijuMaster>> bosses = new List<HashSet<KaijuMaster>> ();
			foreach (PointMaster point_m in points) {
				HashSet<WaveMaster> waveMaster = new HashSet<WaveMaster> ();
				foreach (WaveMaster one_waveM in waveMasters) {
					if (one_waveM.WaveGroupId == point_m.WaveGroupId) {
						waveMaster.Add (one_waveM);
					}
				}
				// A point with no waves gets an empty set, and the other points are still searched.
				if (waveMaster.Count == 0) {
					bosses.Add (new HashSet<KaijuMaster> ());
					continue;
				}
				
				HashSet<KaijuMaster> boss = new HashSet<KaijuMaster> ();
				foreach (EnemyMaster one_enemyM in enemyMasters) {//全ての敵モンスターの中で
					
					foreach (WaveMaster one_waveM in waveMaster) {
						if (one_enemyM.EnemyGroupId == one_waveM.EnemyGroupId && one_enemyM.IsBoss >= 1) {
							boss.Add (kaijuMasterDic [one_enemyM.KaijuMasterId]);
						}
					}
				}
				bosses.Add (boss);
			}
			onFinish (bosses);
		});
	}

	/// <summary>
	/// Takes the waves of all the given groups together and returns one merged set of bosses. As
	/// with the single-group overload, onFinish is skipped when none of the groups has any wave.
	/// </summary>
	public void SerchAllBossKaijuFromWaveGroupArray (HashSet<long> waveGroupIds, Action<HashSet<KaijuMaster>> onFinish)
	{
		SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary ((kaiju) => {
			Dictionary<long,KaijuMaster> kaijuMasterDic = kaiju;
			EnemyMaster[] enemyMasters = AllEnemyMasters;
			WaveMaster[] waveMasters = allWaveMaster;

			List<WaveMaster> waveMaster = new List<WaveMaster> ();
			foreach (long group in waveGroupIds) {
				waveMaster.AddRange(waveMasters.Where(x => x.WaveGroupId == group));
			}
			if (waveMaster.Count==0) {
				return;
			}
			
			HashSet<KaijuMaster> bosses = new HashSet<KaijuMaster> ();
			foreach (EnemyMaster one_enemyM in enemyMasters) {//全ての敵モンスターの中で
				
				foreach (WaveMaster one_waveM in waveMaster) {
					if (one_enemyM.EnemyGroupId == one_waveM.EnemyGroupId && one_enemyM.IsBoss >= 1) {
						bosses.Add (kaijuMasterDic [one_enemyM.KaijuMasterId]);
					}
				}
			}
			onFinish (bosses);
		});
	}

	/// <summary>
	/// Picks one boss at random; Random.Range with int arguments excludes the upper bound, so i is
	/// a valid index. onFinish is not called when the group has no waves or no bosses.
	/// </summary>
	public void SerchBossKaijuFromWaveGroup (long waveGroupId, Action<KaijuMaster> onFinish)
	{
		this.SerchAllBossKaijuFromWaveGroup (waveGroupId, (bossList) => {
			if (bossList != null) {
				if (bossList.Count >= 1) {
					int i = UnityEngine.Random.Range (0, bossList.Count);
					onFinish(bossList.ToArray()[i]);
				}
			}
		});
	}

	/// <summary>
	/// Adds one randomly picked boss for each point that has any boss, and skips points with none.
	/// For example, with three points where the second has no boss, result has two entries, so
	/// result indices do not line up with points.
	/// </summary>
	public void SerchBossKaijuFromWaveGroup (List<PointMaster> points, Action<List<KaijuMaster>> onFinish)
	{
		List<KaijuMaster> result = new List<KaijuMaster> ();
		
		this.SerchAllBossKaijuFromWaveGroup (points, (bossList)=>{
			foreach(HashSet<KaijuMaster> boss in bossList){
				
				if (boss != null) {
					if (boss.Count >= 1) {
						int i = UnityEngine.Random.Range (0, boss.Count);
						result.Add(boss.ToArray()[i]);
					}
				}
			}

			onFinish (result);
		});
	}

	//--------------
	//PVP用
	//------
	public void CreatePvpEnemy (PvpConfirmList pvpConfirm)
	{
		pvpEnemyMainMember = new PvpConfirmResult[3];
		pvpEnemySubMember = new PvpConfirmResult[3];
		foreach (PvpConfirmResult one_enemy in pvpConfirm.KaijuDatas) {
			if (one_enemy.position <= 2) {
				pvpEnemyMainMember [one_enemy.position] = one_enemy;
			} else {
				pvpEnemySubMember [one_enemy.position - 3] = one_enemy;
			}
		}
		numWaveMax = 1;
	}
	//---------
	//破壊した時に呼ぶメソッドが必要
	public void DestoroySelf ()
	{
		created = false;
		Destroy (gameObject);
	}
}
