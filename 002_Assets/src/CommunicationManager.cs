/*
 * Wraps the game's GameApi client so scene code can fetch server data and send player actions
 * through one MonoBehaviour. It keeps a per-request state record in the status dictionary, keyed
 * by request name. Each Get method starts an asynchronous call only when its entry is not already
 * in flight, caches the result in a private field, and hands that cache to later callers; each
 * matching property returns the cache or, when it is not ready, starts the fetch and returns a
 * placeholder. Action methods such as TrainingMonster or ClearMission use the same entries only to
 * stop a second call while one is pending. Started requests set inCommunication and raise the
 * loading overlay, and Update lowers it once no entry is in flight, logs entry states on a frame
 * interval, and refreshes the logged-in user about once a minute outside the battle scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json.Linq;

using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;

/// <summary>
/// Status codes used throughout: 0 means never requested, 1 a request in flight, 2 the last request
/// succeeded, -1 the last request failed. A cached Get method refetches on 0 or -1 and, when given
/// isUpdate, also on 2; an action method sends on anything but 1.
/// </summary>
public class CommunicationManager : MonoBehaviour
{
	/// <summary>
	/// Mutable record shared between a request method and its callbacks: the callbacks write status
	/// and text into the same instance held in the dictionary, so any reference obtained through
	/// GetStatus sees each change as it happens.
	/// </summary>
	public class StatusParam
	{
		public int status;
		public string text;
		/// <summary>
		/// InitState always passes 0; the text starts as "no connection" and is replaced by each
		/// request's progress or error message.
		/// </summary>
		public StatusParam( int st ) {
			status = st;
			text = "no connection";
		}
	}
	
	/// <summary>
	/// Both properties go through SceneManager.sceneManager on every access, so they need that
	/// singleton to exist; UserData is checked for null in Update before any use there.
	/// </summary>
	public GameApi GameApi { get { return SceneManager.sceneManager.GameApi; } }
	public UserData UserData { get { return SceneManager.sceneManager.GameApi.userData; } }
	
	/// <summary>
	/// Called at the top of every request method and cached property, so the dictionary is filled
	/// even when those run before Awake. The first key acts as a marker, which makes every later
	/// call return at once and keeps existing states from being reset.
	/// </summary>
	public void InitState()
	{
		string[] keyList = { "userKaijuList", "allMissionList",
			"kaijuLevelMasterList", "userPowerCoreList", "awakePatternMasterList",
			"userAwakeItemList", "costRankRateMasterList", "favoriteUserKaijuId", "friendList", "kaijuEventCheck", "tickerList", "helpList",
			"TrainingMonster", "EvolutionMonster", "SellMonster",
			"SetPowerCore", "RemovePowerCore", "TrainingPowerCore", "SellPowerCore",
			"AwakeMonster", "UpdateUser", "ContinueMission","ClearMission","GetDestroyReword",
			"MissionStConsume", "Sync", "SetFavoriteUserKaijuId"};
		
		if ( status.ContainsKey( keyList[0] ) ) return;
		
		// Only the first and last slots start with logging enabled; because the array is public,
		// other code can switch other slots on. Update pairs each slot with the entry at the same
		// position in the dictionary's enumeration, so the array length has to match the number of
		// keys.
		drawParam = new bool[ keyList.Length ];
		drawParam[0] = true;
		drawParam[ keyList.Length - 1 ] = true;
		
		// Every listed key starts at status 0; this loop runs once per instance because of the
		// marker check above.
		foreach( string key in keyList ) {
			status[ key ] = new StatusParam( 0 );
		}
	}
	
	public void Awake()
	{
		InitState();
	}
	
	/// <summary>
	/// The value is discarded; reading the getter starts the ticker fetch when no ticker is cached
	/// yet.
	/// </summary>
	public void Start()
	{
		TickerResult temp = TickerList;
	}

	/// <summary>
	/// Frames between debug log passes; 0 or less falls back to 60. The pass happens on the frame
	/// drawCount is 0, so with the default the interval is 61 frames.
	/// </summary>
	public int drawFrame = 0;
	public bool[] drawParam;
	/// <summary>
	/// drawStatus and drawText choose independently whether a pass prints each selected entry's
	/// status code, its text, or both.
	/// </summary>
	public bool drawStatus = false;
	public bool drawText = false;
	/// <summary>
	/// Starts at 0, so the first Update with logging enabled prints at once.
	/// </summary>
	private int drawCount = 0;

	/// <summary>
	/// Runs once per frame: retries a deferred overlay, scans request states, advances the logging
	/// counter, then schedules user refreshes.
	/// </summary>
	public void Update()
	{
		// Set when SetEnableLoading ran before a SceneController existed; retrying here raises the
		// overlay on the first frame one is available.
		if (this.isEnableLoading)
		{
			this.SetEnableLoading();
		}

		// The scan also runs on every frame while a request is marked active, because the overlay
		// can only be lowered after a scan finds no entry still at status 1.
		if ((drawCount <= 0 && (drawStatus || drawText)) || inCommunication)
		{
			bool flag = false;
			int index = 0;
			foreach (KeyValuePair<string, StatusParam> pair in status)
			{
				// Entries at 2 and at -1 both count as finished, so a failed request releases the
				// overlay just as a successful one does.
				if (pair.Value.status == 1) flag = true;
				if (drawCount <= 0)
				{
					// index advances only on logging frames, so drawParam is read by position and
					// only when a pass is due.
					if (drawParam[index++])
					{
						if (drawStatus) Debug.Log("comManager [ " + pair.Key + " ] status : " + pair.Value.status);
						if (drawText) Debug.Log("comManager [ " + pair.Key + " ] text : " + pair.Value.text);
					}
				}
			}
			
			// Lowers the overlay with the same identifier 737 used in SetEnableLoading. Requests
			// started with isLoading false never set status 1 or inCommunication, so they neither
			// hold nor extend the overlay.
			if (inCommunication && ! flag) {
				Debug.Log("communication end : " + inCommunication + " : " + flag);
				inCommunication = false;
				SceneManager.sceneController.DisableLoading(737);
			}
		}
		
		// Example with drawFrame 0: a pass at drawCount 0 resets it to 60, the next 60 frames
		// count it down to 0, and the 61st frame after the pass logs again.
		if (drawCount <= 0)
		{
			drawCount = drawFrame > 0 ? drawFrame : 60;
		}
		else
		{
			--drawCount;
		}
		
		// データを取得していないか、ログインしていないときは省略
		if (UserData == null || ! UserData.IsLogin) return;
		
		// p3_battleの場合は省略
		if (Application.loadedLevelName != "p3_battle")
		{
			var now = DateTime.Now;
			
			// With no User yet, a loading refresh is requested. UpdateUser ignores it while one is
			// in flight, but after a failure the entry is -1, so this branch asks again on the
			// next frame for as long as User stays null.
			if( UserData.User == null ) {
				lastUpdate = now;
				UpdateUser( true );
			}
			else if ((now - lastUpdate).TotalMinutes >= 1)
			{
				// lastUpdate starts as default(DateTime), year 1, so the first check after login
				// only stamps the time. If it is stamped at time t, the first silent refresh fires
				// on the first frame at or after t plus 60 seconds.
				if (lastUpdate.Year >= 2000)
				{
					// With isLoading false the entry is not marked in flight and the overlay stays
					// down; this call is skipped only while a loading UpdateUser is pending.
					UpdateUser(false);
				}
				
				lastUpdate = now;
			}
		}
	}





	/// <summary>
	/// Raises the overlay through the current SceneController, or, when none exists yet, records
	/// the request in isEnableLoading so that Update calls this again every frame until it
	/// succeeds.
	/// </summary>
	public void SetEnableLoading()
	{
		SceneController so = SceneManager.sceneController;
		if (so != null)
		{
			so.EnableLoading(737);
			isEnableLoading = false;
		}
		else
		{
			isEnableLoading = true;
		}
	}


	// 所持怪獣ののデータを取得
	public void GetUserKaijuList(Action<UserKaijuList> onFinish = null, bool isUpdate = false)
	{
		// Same sequence as every cached Get method below: ensure the table, check the entry, then
		// either start a request, replay the cache, or just update the progress text.
		InitState();

		const string key = "userKaijuList";
		
		// A request starts when the entry is 0 or -1, or when isUpdate asks for a refetch and none
		// is in flight. At 2 the cache goes to onFinish synchronously. At 1 only the text changes
		// and this call's onFinish is never invoked, so a caller that arrives during a pending
		// fetch gets no callback.
		if ( status[key].status < 1 || ( status[key].status != 1 && isUpdate ) )
		{
			status[key].status = 1;
			// inCommunication is set before the request goes out, so Update keeps the overlay up
			// until this entry leaves status 1.
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "user kaiju list communication now";
			DrawDebugStatus(key);
			
			// The success lambda stores the list before marking status 2, so a reader that sees 2
			// also sees the new data. On error the previous list is kept, but the property below
			// stops returning it because the status is -1.
			GameApi.GetKaijuList(
				(UserKaijuList list) => {
					userKaijuList = list;
					status[key].status = 2;
					
					status[key].text = "got user kaiju list";
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(userKaijuList);
					}
				},
				(ErrorResult error) => {
					// onFinish is not called on failure; callers can learn of it only by reading
					// the entry through GetStatus.
					status[key].status = -1;
					
					status[key].text = "error user kaiju list : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else if ( status[key].status == 2 )
		{
			status[key].text = "got user kaiju list";
			DrawDebugStatus(key);
			
			if(onFinish != null) {
				onFinish(userKaijuList);
			}
		}
		else {
			status[key].text = "user kaiju list communication now";
		}
	}
	/// <summary>
	/// Holds the last successful result; only a later successful fetch replaces it.
	/// </summary>
	private UserKaijuList userKaijuList;
	/// <summary>
	/// Returns the cache only at status 2; otherwise it starts a fetch, which is ignored while one
	/// is pending, and returns null. A caller polling every frame gets null until the callback
	/// lands.
	/// </summary>
	public UserKaijuList UserKaijuList {
		get {
			InitState();

			const string key = "userKaijuList";
			
			if(status[ key ].status == 2) {
				return userKaijuList;
			}
			
			GetUserKaijuList();
			return null;
		}
	}

	// クリアミッションリストを取得
	public void GetAllMissionList(Action<AllMissionList> onFinish = null)
	{
		InitState();

		const string key = "allMissionList";
		
		// There is no isUpdate flag here, so after one success this list is never fetched again by
		// this method; only a failure (-1) lets a later call retry.
		if ( status[key].status < 1 )
		{
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "all mission list communication now";
			DrawDebugStatus(key);
			
			GameApi.GetAllMission(
				(AllMissionList list) => {
					allMissionList = list;
					status[key].status = 2;
					
					status[key].text = "got all mission list";
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(allMissionList);
					}
				},

				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error all mission list : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else if ( status[key].status == 2 )
		{
			status[key].text = "got all mission list";
			DrawDebugStatus(key);
			
			if(onFinish != null) {
				onFinish(allMissionList);
			}
		}
		else {
			status[key].text = "all mission list communication now";
		}
	}
	private AllMissionList allMissionList;
	public AllMissionList AllMissionList {
		get {
			InitState();

			const string key = "allMissionList";
			
			// Like the other cached properties, null here means either not yet loaded or last
			// fetch failed; GetStatus tells the two apart.
			if(status[key].status == 2) {
				return allMissionList;
			}
			
			GetAllMissionList();
			return null;
		}
	}


	//怪獣の経験値・レベルUP・進化情報取得
	public void GetKaijuLevelMasterList(Action<KaijuLevelMaster[]> onFinish = null)
	{
		InitState();

		const string key = "kaijuLevelMasterList";
		
		// Also without isUpdate: the level table is fetched at most once per successful load, and
		// later calls replay the cached array.
		if ( status[key].status < 1 ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "kaiju level master list communication now";
			DrawDebugStatus(key);
			
			GameApi.GetAllKaijuLevelMasterList(
				(KaijuLevelMaster[] list) => {
					kaijuLevelMasterList = list;
					status[key].status = 2;
					
					status[key].text = "got kaiju level master list";
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(kaijuLevelMasterList);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error kaiju level master list : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
				}
			);
		}
		else if ( status[key].status == 2 )
		{
			status[key].text = "got kaiju level master list";
			DrawDebugStatus(key);
			
			if(onFinish != null) {
				onFinish(kaijuLevelMasterList);
			}
		}
		else {
			status[key].text = "kaiju level master list communication now";
		}
	}
	private KaijuLevelMaster[] kaijuLevelMasterList;
	public KaijuLevelMaster[] KaijuLevelMasterList {
		get {
			InitState();

			const string key = "kaijuLevelMasterList";
			
			if(status[ key ].status == 2) {
				return kaijuLevelMasterList;
			}
			
			GetKaijuLevelMasterList();
			return null;
		}
	}

	//パワーコア情報取得
	public void GetUserPowerCoreList(Action<UserPowerCoreList> onFinish = null, bool isUpdate = false)
	{
		InitState();

		const string key = "userPowerCoreList";
		
		// Same rule as GetUserKaijuList: isUpdate forces a refetch after a success, but never
		// starts a second request while one is pending.
		if ( status[key].status < 1 || ( status[key].status != 1 && isUpdate ) ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "user power core list communication now";
			DrawDebugStatus(key);
			
			GameApi.GetPowerCoreList(
				(UserPowerCoreList list) => {
					userPowerCoreList = list;
					status[key].status = 2;
					
					status[key].text = "got user power core list";
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(userPowerCoreList);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error user power core list : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else if ( status[key].status == 2 )
		{
			status[key].text = "got user power core list";
			DrawDebugStatus(key);
			
			if(onFinish != null) {
				onFinish(userPowerCoreList);
			}
		}
		else {
			status[key].text = "user power core list communication now";
		}
	}
	private UserPowerCoreList userPowerCoreList;
	public UserPowerCoreList UserPowerCoreList {
		get {
			InitState();

			const string key = "userPowerCoreList";
			
			if(status[ key ].status == 2) {
				return userPowerCoreList;
			}
			
			GetUserPowerCoreList();
			return null;
		}
	}

	//怪獣おこし情報取得
	public void GetAwakePatternMasterList(Action<AwakePatternMaster[]> onFinish = null, bool isUpdate = false)
	{
		InitState();

		const string key = "awakePatternMasterList";
		
		if ( status[key].status < 1 || ( status[key].status != 1 && isUpdate ) ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "awake pattern master list communication now";
			DrawDebugStatus(key);
			
			GameApi.GetAwakeList(
				(AwakePatternMaster[] list) => {
					awakePatternMasterList = list;
					status[key].status = 2;
					
					status[key].text = "got awake pattern master list";
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(awakePatternMasterList);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error awake pattern master list : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else if ( status[key].status == 2 )
		{
			status[key].text = "got awake pattern master list";
			DrawDebugStatus(key);
			
			if(onFinish != null) {
				onFinish(awakePatternMasterList);
			}
		}
		else {
			status[key].text = "awake pattern master list communication now";
		}
	}
	private AwakePatternMaster[] awakePatternMasterList;
	/// <summary>
	/// The property name differs from the key and the field, but it reads the
	/// awakePatternMasterList entry and cache like the others.
	/// </summary>
	public AwakePatternMaster[] AwakePatternMaster {
		get {
			InitState();

			const string key = "awakePatternMasterList";
			
			if(status[ key ].status == 2) {
				return awakePatternMasterList;
			}
			
			GetAwakePatternMasterList();
			return null;
		}
	}

	//すべての怪獣のおこし情報取得
	public void GetUserAwakeItemList(Action<UserItemList[]> onFinish = null, bool isUpdate = false)
	{
		InitState();

		const string key = "userAwakeItemList";
		
		if ( status[key].status < 1 || ( status[key].status != 1 && isUpdate ) ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "user awake item list communication now";
			DrawDebugStatus(key);
			
			GameApi.GetUserAwakeItemList(
				(UserItemList[] list) => {
					userAwakeItemList = list;
					status[key].status = 2;
					
					status[key].text = "got user awake item list";
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(userAwakeItemList);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error user awake item list : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else if ( status[key].status == 2 )
		{
			status[key].text = "got user awake item list";
			DrawDebugStatus(key);
			
			if(onFinish != null) {
				onFinish(userAwakeItemList);
			}
		}
		else {
			status[key].text = "user awake item list communication now";
		}
	}
	private UserItemList[] userAwakeItemList;
	public UserItemList[] UserAwakeItemList {
		get {
			InitState();

			const string key = "userAwakeItemList";
			
			if(status[ key ].status == 2) {
				return userAwakeItemList;
			}
			
			GetUserAwakeItemList();
			return null;
		}
	}

	//コスト別確率表の取得
	public void GetCostRankRateMasterList(Action<CostRankRateMaster[]> onFinish = null, bool isUpdate = false)
	{
		InitState();

		const string key = "costRankRateMasterList";
		
		if ( status[key].status < 1 || ( status[key].status != 1 && isUpdate ) ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "cost rank rate master list communication now";
			DrawDebugStatus(key);
			
			GameApi.GetCostRankRateList(
				(CostRankRateMaster[] list) => {
					costRankRateMasterList = list;
					status[key].status = 2;
					
					status[key].text = "got cost rank rate master list";
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(costRankRateMasterList);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error cost rank rate master list : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else if ( status[key].status == 2 )
		{
			status[key].text = "got cost rank rate master list";
			DrawDebugStatus(key);
			
			if(onFinish != null) {
				onFinish(costRankRateMasterList);
			}
		}
		else {
			status[key].text = "cost rank rate master list communication now";
		}
	}
	private CostRankRateMaster[] costRankRateMasterList;
	public CostRankRateMaster[] CostRankRateMasterList {
		get {
			InitState();

			const string key = "costRankRateMasterList";
			
			if(status[ key ].status == 2) {
				return costRankRateMasterList;
			}
			
			GetCostRankRateMasterList();
			return null;
		}
	}

	//お気に入りユーザーの怪獣IDの取得
	public void GetFavoriteUserKaijuId(Action<long> onFinish = null, bool isUpdate = false)
	{
		InitState();

		const string key = "favoriteUserKaijuId";
		
		// The cached id is a long, not a reference, so the property below needs a separate marker
		// for "not loaded" and uses -1 for it.
		if ( status[key].status < 1 || ( status[key].status != 1 && isUpdate )) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "favorite user kaiju id communication now";
			DrawDebugStatus(key);
			
			GameApi.GetFavoriteUserKaijuId(
				(long id) => {
					favoriteUserKaijuId = id;
					status[key].status = 2;
					
					status[key].text = "got favorite user kaiju id";
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(favoriteUserKaijuId);
					}
				},
				(ErrorResult error) => {
					// Resetting to 0 on error gives the property a value to return, since it
					// treats status -1 like success.
					favoriteUserKaijuId = 0;
					
					status[key].status = -1;
					
					status[key].text = "error favorite user kaiju id : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else if ( status[key].status == 2 )
		{
			status[key].text = "got favorite user kaiju id";
			DrawDebugStatus(key);
			
			if(onFinish != null) {
				onFinish(favoriteUserKaijuId);
			}
		}
		else {
			status[key].text = "favorite user kaiju id communication now";
		}
	}
	private long favoriteUserKaijuId;
	public long FavoriteUserKaijuId {
		get {
			InitState();

			const string key = "favoriteUserKaijuId";
			
			// Returns -1 while the first fetch has not finished, 0 after a failure (set by the
			// error callback), and the server's id after a success; a failed state is not retried
			// from here.
			if(status[ key ].status == 2 || status[ key ].status == -1 ) {
				return favoriteUserKaijuId;
			}
			
			GetFavoriteUserKaijuId();
			return -1;
		}
	}

	//フレンド情報の取得
	public void GetFriendList(Action<FriendListResult> onFinish = null, Action<ErrorResult> onError = null, bool isUpdate = false)
	{
		InitState();

		const string key = "friendList";
		
		if ( status[key].status < 1 || ( status[key].status != 1 && isUpdate ) )
		{
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "friend list communication now";
			DrawDebugStatus(key);
			
			// Every fetch sends the same fixed string argument, so the cached list always reflects
			// that one query.
			GameApi.GetFriendList("Established,Invite",
				(FriendListResult data) => {
					friendList = data;
					status[key].status = 2;
					
					status[key].text = "got friend list";
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(friendList);
					}
				},
				(ErrorResult error) => {
					// Unlike the other Get methods, this one passes errors to the caller, and it
					// does so before the status becomes -1, so a GetStatus check inside onError
					// still reads 1.
					if (onError!=null) onError(error);
					status[key].status = -1;
					
					status[key].text = "error friend list : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else if ( status[key].status == 2 )
		{
			status[key].text = "got friend list";
			DrawDebugStatus(key);
			
			if(onFinish != null) {
				onFinish(friendList);
			}
		}
		else {
			status[key].text = "friend list communication now";
		}
	}
	private FriendListResult friendList;
	/// <summary>
	/// Returns whatever is cached, whether null, stale, or left over from before a failure, without
	/// reading the status or starting a request.
	/// </summary>
	public FriendListResult FriendListNoUpdate {
		get {
			return friendList;
		}
	}
	public FriendListResult FriendList {
		get {
			InitState();

			const string key = "friendList";
			
			// Treats -1 like success, so after a failed refetch it returns the previous list, or
			// null if none ever arrived, and does not retry.
			if(status[ key ].status == 2 || status[ key ].status == -1 ) {
				return friendList;
			}
			
			GetFriendList();
			return null;
		}
	}

	//特訓イベント情報取得
	public void GetKaijuEventCheck(Action<List<EventTrainingMaster>> onFinish = null, bool isUpdate = false)
	{
		InitState();

		const string key = "kaijuEventCheck";
		
		if ( status[key].status < 1 || ( status[key].status != 1 && isUpdate ) ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "kaiju event check communication now";
			DrawDebugStatus(key);
			
			GameApi.GetKaijuEventCheck(
				(List<EventTrainingMaster> data) => {
					kaijuEventCheck = data;
					status[key].status = 2;
					
					status[key].text = "got kaiju event check";
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(kaijuEventCheck);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error kaiju event check : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else if ( status[key].status == 2 )
		{
			status[key].text = "got kaiju event check";
			DrawDebugStatus(key);
			
			if(onFinish != null) {
				onFinish(kaijuEventCheck);
			}
		}
		else {
			status[key].text = "kaiju event check communication now";
		}
	}
	private List<EventTrainingMaster> kaijuEventCheck;
	public List<EventTrainingMaster> KaijuEventCheck {
		get {
			InitState();

			const string key = "kaijuEventCheck";
			
			if(status[ key ].status == 2) {
				return kaijuEventCheck;
			}
			
			GetKaijuEventCheck();
			return null;
		}
	}

	// ticker情報の取得
	private static TickerResult tickerList = null; 
	public void GetTickerList(Action<TickerResult> onFinish = null, bool isUpdate = false)
	{
		InitState();

		const string key = "tickerList";
		
		if ( status[key].status < 1 || ( status[key].status != 1 && isUpdate ) ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "ticker list communication now";
			DrawDebugStatus(key);
			
			GameApi.GetTicker(
				(TickerResult data) => {
					// Writes the static field, so the result is shared by every instance of this
					// component.
					tickerList = data;
					status[key].status = 2;
					
					status[key].text = "got ticker list";
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(tickerList);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error ticker list : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else if ( status[key].status == 2 )
		{
			status[key].text = "got ticker list";
			DrawDebugStatus(key);
			
			if(onFinish != null) {
				onFinish(tickerList);
			}
		}
		else {
			status[key].text = "ticker list communication now";
		}
	}
	public TickerResult TickerList {
		get {
			InitState();

			// Checks the static field rather than the status entry, so a ticker fetched by any
			// instance is returned even when this instance's entry is 0 or -1. Once set, it stays
			// until a later success replaces it.
			if( tickerList != null ) {
				return tickerList;
			}
			
			GetTickerList();
			return null;
		}
	}

	//ヘルプ情報の取得
	private HelpResult helpList;
	public void GetHelpList(Action<HelpResult> onFinish = null, bool isUpdate = false)
	{
		InitState();

		const string key = "helpList";
		
		if ( status[key].status < 1 || ( status[key].status != 1 && isUpdate ) ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "help list communication now";
			DrawDebugStatus(key);
			
			GameApi.GetHelp(
				(HelpResult data) => {
					helpList = data;
					status[key].status = 2;
					
					status[key].text = "got help list";
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(helpList);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error help list : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else if ( status[key].status == 2 )
		{
			status[key].text = "got help list";
			DrawDebugStatus(key);
			
			if(onFinish != null) {
				onFinish(helpList);
			}
		}
		else {
			status[key].text = "help list communication now";
		}
	}
	public HelpResult HelpList {
		get {
			InitState();

			const string key = "helpList";
			
			// Returns null both before the first success and after a failure; the previous help
			// data is not returned in the -1 case.
			if ( status[ key ].status == 2) {
				return helpList;
			}
			
			GetHelpList();
			return null;
		}
	}

	//怪獣特訓
	public void TrainingMonster(long baseCharaId, long[] materialCharas, Action<TrainingResult> onFinish = null)
	{
		InitState();
		
		const string key = "TrainingMonster";
		
		// Template for the action methods: any state other than 1 lets a new call go out, so
		// results at 2 or -1 never block a retry, while a call made during a pending one is
		// dropped without calling onFinish. Nothing is cached, and no Get cache such as
		// userKaijuList is refreshed here; callers that need fresh lists must call the Get method
		// with isUpdate.
		if ( status[key].status != 1 ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "training monster communication now";
			DrawDebugStatus(key);
			
			GameApi.TrainingMonster(
				baseCharaId,
				materialCharas,
				(TrainingResult info) => {
					status[key].status = 2;
					
					// Concatenation renders info through its ToString, so the log shows whatever
					// that type prints.
					status[key].text = "training monster finish : " + info;
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(info);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error training monster : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else {
			status[key].text = "training monster communication now";
		}
	}

	//怪獣進化
	public void EvolutionMonster(long baseCharaId, long[] materialCharas, Action<ResultMassage> onFinish = null)
	{
		InitState();
		
		const string key = "EvolutionMonster";
		
		if ( status[key].status != 1 ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "evolution monster communication now";
			DrawDebugStatus(key);
			
			GameApi.EvolutionMonster(
				baseCharaId,
				materialCharas,
				(ResultMassage info) => {
					status[key].status = 2;
					
					status[key].text = "evolution monster finish : " + info;
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(info);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error evolution monster : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else {
			status[key].text = "evolution monster communication now";
		}
	}

	//怪獣売却
	public void SellMonster(long[] materialCharas,  Action<ResultMassage> onFinish = null, Action<ErrorResult> errorCallback = null)
	{
		InitState();
		
		const string key = "SellMonster";
		
		// Same single-flight guard as TrainingMonster; a second sale requested during a pending
		// one is dropped and neither callback runs for it.
		if ( status[key].status != 1 ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "sell monster communication now";
			DrawDebugStatus(key);
			
			GameApi.SellMonster(
				materialCharas,
				(ResultMassage info) => {
					status[key].status = 2;
					
					status[key].text = "sell monster finish : " + info;
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(info);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error sell monster : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
					// errorCallback runs after the status is already -1, the reverse of the order
					// in GetFriendList.
					if(errorCallback != null) errorCallback(error);
				}
			);
		}
		else {
			status[key].text = "sell monster communication now";
		}
	}

	//怪獣にパワーコアをセットする
	public void SetPowerCore(long monsterId, long powerCoreId, int pos, Action<JContainer> onFinish = null)
	{
		InitState();
		
		const string key = "SetPowerCore";
		
		if ( status[key].status != 1 ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "set power core communication now";
			DrawDebugStatus(key);
			
			// The server reply reaches onFinish as an untyped JContainer; reading its fields is
			// left to the caller.
			GameApi.SetPowerCore(monsterId, 
				powerCoreId, 
				pos, 
				(JContainer info) => {
					status[key].status = 2;
					
					status[key].text = "set power core finish : " + info;
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(info);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error set power core : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				});
		}
		else {
			status[key].text = "set power core communication now";
		}
	}
	//怪獣にパワーコアを外す
	public void RemovePowerCore(long monsterId, long powerCoreId, int pos, Action<JContainer> onFinish = null)
	{
		InitState();
		
		const string key = "RemovePowerCore";
		
		if ( status[key].status != 1 ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "remove power core communication now";
			DrawDebugStatus(key);
			
			GameApi.RemovePowerCore(monsterId, 
				powerCoreId, 
				pos, 
				(JContainer info) => {
					status[key].status = 2;
					
					status[key].text = "remove power core finish : " + info;
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(info);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error remove power core : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				});
		}
		else {
			status[key].text = "remove power core communication now";
		}
	}

	//パワーコア特訓
	public void TrainingPowerCore(long powerCoreId, Action<JContainer> onFinish = null)
	{
		InitState();
		
		const string key = "TrainingPowerCore";
		
		if ( status[key].status != 1 ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "training power core communication now";
			DrawDebugStatus(key);
			
			GameApi.TrainingPowerCore(
				powerCoreId,
				(JContainer info) => {
					status[key].status = 2;
					
					status[key].text = "training power core finish : " + info;
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(info);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error training power core : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else {
			status[key].text = "training power core communication now";
		}
	}

	//パワーコア売却
	public void SellPowerCore(long[] powerCoreId, Action<ResultMassage> onFinish = null)
	{
		InitState();
		
		const string key = "SellPowerCore";
		
		if ( status[key].status != 1 ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "sell power core communication now";
			DrawDebugStatus(key);
			
			GameApi.SellPowerCore(
				powerCoreId,
				(ResultMassage info) => {
					status[key].status = 2;
					
					status[key].text = "sell power core finish : " + info;
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(info);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error sell power core : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else {
			status[key].text = "sell power core communication now";
		}
	}

	//怪獣おこし
	public void AwakeMonster(long monsterId, Action<ResultMassage> onFinish = null)
	{
		InitState();
		
		const string key = "AwakeMonster";
		
		if ( status[key].status != 1 ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "awake monster communication now";
			DrawDebugStatus(key);
			
			GameApi.AwakeKaiju(
				monsterId,
				(ResultMassage info) => {
					status[key].status = 2;
					
					status[key].text = "awake monster finish : " + info;
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish(info);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error awake monster : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else {
			status[key].text = "awake monster communication now";
		}
	}


	/// <summary>
	/// Refreshes the logged-in User and stores it into UserData.User. With isLoading true the entry
	/// goes to 1, which deduplicates calls and holds the overlay. With false neither happens, so
	/// silent refreshes can overlap each other, and a silent one never blocks a later loading call.
	/// </summary>
	public void UpdateUser( bool isLoading = true, Action<User> onFinish = null, Action<ErrorResult> onError = null)
	{
		InitState();
		
		const string key = "UpdateUser";
		
		if ( status[key].status != 1 ) {
			if(isLoading)
			{
				status[key].status = 1;
				inCommunication = true;
				this.SetEnableLoading();
			}
			
			status[key].text = "update user communication now";
			DrawDebugStatus(key);
			
			GameApi.UpdateUser(
				(User info) => {
					// Success sets status 2 even for silent calls, which had left the entry
					// unmarked.
					status[key].status = 2;
					
					status[key].text = "update user finish : " + info;
					DrawDebugStatus(key);
					
					UserData.User = info;
					// Only set to true here; this class never clears it.
					isUserUpdated = true;
					
					if(onFinish != null) {
						onFinish(info);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error update user : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					if(onError!=null){
						onError(error);
					}
				}
			);
		}
		else {
			// While a loading refresh is pending, onFinish runs at once with the current
			// UserData.User, which may be stale or null, instead of waiting for the new one.
			status[key].text = "update user communication now";
			
			if(onFinish != null) {
				onFinish(UserData.User);
			}
		}
	}
	/// <summary>
	/// Starts a loading refresh when no User is loaded but still returns the current value, which
	/// stays null until the callback runs.
	/// </summary>
	public User User {
		get {
			if(SceneManager.sceneManager.GameApi.userData.User==null)
				UpdateUser( true );
			
			return SceneManager.sceneManager.GameApi.userData.User;
		}
	}

	public bool isUserUpdated = false;
	private bool isEnableLoading = false;
	/// <summary>
	/// Keyed by the names in InitState's keyList; indexing any other key throws
	/// KeyNotFoundException, which GetStatus and DrawDebugStatus avoid with ContainsKey.
	/// </summary>
	private Dictionary<string, StatusParam> status = new Dictionary<string, StatusParam>();
	/// <summary>
	/// Logs only the text, not the code; unknown keys are ignored.
	/// </summary>
	public void DrawDebugStatus(string key)
	{
		if ( status.ContainsKey( key ) )
		{
			Debug.Log("comManager [ " + key + " ] text : " + status[key].text);
		}
	}
	/// <summary>
	/// Returns the live StatusParam reference, so later writes by callbacks show through; null for
	/// keys not in keyList.
	/// </summary>
	public CommunicationManager.StatusParam GetStatus(string key)
	{
		if ( status.ContainsKey( key ) )
		{
			return status[key];
		}
		return null;
	}


	/// <summary>
	/// isLoading works as in UpdateUser: when false the entry is not marked in flight, so duplicate
	/// calls are not suppressed and the overlay is not raised, yet the callbacks still set 2 or -1.
	/// </summary>
	public void ContinueMission(long pointMasterId, int wave, string missionContinueData, Action<ResultMassage> onFinish = null,Action<ErrorResult> errorCallback = null,bool isLoading=true)
	{
		InitState();
		
		const string key = "ContinueMission";		
		if ( status[key].status != 1 ) {
			if(isLoading){
				status[key].status = 1;
				inCommunication = true;
				this.SetEnableLoading();
			}
			status[key].text = "ContinueMission communication Start";
			DrawDebugStatus(key);
			
			GameApi.ContinueMission( pointMasterId, wave, missionContinueData,
				(ResultMassage result) => {
					status[key].status = 2;
					
					status[key].text = "ContinueMission finish : " + result;
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish( result );
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error ContinueMission : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					if(errorCallback != null) errorCallback(error);
				}
			);
		}
		else {
			status[key].text = "ContinueMission communication now";
		}
	}
	
	/// <summary>
	/// Same isLoading rule as ContinueMission. The reward array goes straight to onFinish, and its
	/// log text shows the array's type name rather than its items, since arrays use the default
	/// ToString.
	/// </summary>
	public void ClearMission(long[] userKaijuIds, int[] kaijuGetExps, long userGetExp, long getMoneyPoint, long pointId, long dropId, Action<RewardItemMaster[]> onFinish = null, Action<ErrorResult> errorCallback = null, bool isLoading=true)
	{
		InitState();
		
		const string key = "ClearMission";		
		if ( status[key].status != 1 ) {
			if(isLoading){
				status[key].status = 1;
				inCommunication = true;
				this.SetEnableLoading();
			}
			status[key].text = "ClearMission communication Start";
			DrawDebugStatus(key);
			
			GameApi.ClearMission( userKaijuIds, kaijuGetExps, userGetExp, getMoneyPoint, pointId, dropId,
				(RewardItemMaster[] result) => {
					status[key].status = 2;
					
					status[key].text = "ClearMission finish : " + result;
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish( result );
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error ClearMission : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					if(errorCallback != null) errorCallback(error);
				}
			);
		}
		else {
			status[key].text = "ClearMission communication now";
		}
	}
	
	
	/// <summary>
	/// Same pattern and isLoading rule as ClearMission, with its own entry, so it can run alongside
	/// a pending ClearMission.
	/// </summary>
	public void GetDestroyReword(long dropId, long getMoneyPoint, Action<RewardItemMaster[]> onFinish = null, Action<ErrorResult> errorCallback = null, bool isLoading=true)
	{
		InitState();
		
		const string key = "GetDestroyReword";		
		if ( status[key].status != 1 ) {
			if(isLoading){
				status[key].status = 1;
				inCommunication = true;
				this.SetEnableLoading();
			}
			status[key].text = "GetDestroyReword communication Start";
			DrawDebugStatus(key);
			
			GameApi.GetDestroyReword( dropId, getMoneyPoint,
				(RewardItemMaster[] result) => {
					status[key].status = 2;
					
					status[key].text = "GetDestroyReword finish : " + result;
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish( result );
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error GetDestroyReword : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					if(errorCallback != null) errorCallback(error);
				}
			);
		}
		else {
			status[key].text = "GetDestroyReword communication now";
		}
	}
	
	
	/// <summary>
	/// Same isLoading rule; with false, two overlapping Sync calls can both reach GameApi.
	/// </summary>
	public void Sync(Action<ResultMassage> onFinish = null, Action<ErrorResult> errorCallback = null, bool isLoading=true)
	{
		InitState();
		
		const string key = "Sync";		
		if ( status[key].status != 1 ) {
			if(isLoading){
				status[key].status = 1;
				inCommunication = true;
				this.SetEnableLoading();
			}
			status[key].text = "Sync communication Start";
			DrawDebugStatus(key);
			
			GameApi.Sync(
				(ResultMassage result) => {
					status[key].status = 2;
					
					status[key].text = "Sync finish : " + result;
					DrawDebugStatus(key);
					
					if(onFinish != null) {
						onFinish( result );
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error Sync : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					if(errorCallback != null) errorCallback(error);
				}
			);
		}
		else {
			status[key].text = "Sync communication now";
		}
	}
	
	public void SetFavoriteUserKaijuId(long kaijuId, Action<ResultMassage> onFinish = null)
	{
		InitState();
		
		const string key = "SetFavoriteUserKaijuId";
		
		if ( status[key].status != 1 ) {
			status[key].status = 1;
			inCommunication = true;
			this.SetEnableLoading();
			
			status[key].text = "set favorite user kaiju id communication now";
			DrawDebugStatus(key);
			
			GameApi.AddFavoriteUserKaijuId(kaijuId,
				(ResultMassage result) => {
					status[key].status = 2;
					
					status[key].text = "got set favorite user kaiju id";
					DrawDebugStatus(key);
					
					// Updates the cached id that FavoriteUserKaijuId returns, but leaves the
					// favoriteUserKaijuId entry unchanged. If that entry is 0 or 1 the property
					// still returns -1, and a fetch still pending can later overwrite this value.
					favoriteUserKaijuId = kaijuId;
					if(onFinish != null) {
						onFinish(result);
					}
				},
				(ErrorResult error) => {
					status[key].status = -1;
					
					status[key].text = "error set favorite user kaiju id : "
						+ ( error != null && ! string.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage : string.Empty );
					DrawDebugStatus(key);
					
				}
			);
		}
		else {
			status[key].text = "set favorite user kaiju id communication now";
		}
	}
	
	/// <summary>
	/// Bypasses the status table and the overlay entirely: there is no deduplication, Update never
	/// waits for it, and only the User in UserData is replaced on success.
	/// </summary>
	public void UpdateTutorialState(Action<User> onFinish = null, Action<ErrorResult> onError = null)
	{
		GameApi.UpdateTutorialState(
				(User result) => {
					UserData.User = result;
					if (onFinish!=null) onFinish(result);
				},
				(ErrorResult error) => {
					if (onError!=null) onError(error);
				}
			);
	}
	
	private Dictionary<string, DownloadList2Master> allDownloadList;
	public void GetDownLoadList(Action<Dictionary<string, DownloadList2Master>> onFinish)
	{
		// Asks the shared loader to load the master by name; the data is read later from Cache
		// under the same name.
		SceneManager.sceneManager.Comon.LoadMaster<DownloadList2Master>("download_list_2_master");
		
		// Uses its own overlay identifier 95502, separate from the 737 that Update manages, so the
		// request table does not lower it.
		SceneManager.sceneController.EnableLoading(95502);
		StartCoroutine(GetDonloadListMasterData(onFinish));
	}
	/// <summary>
	/// Polls once per frame through yield return null; StartCoroutine accepts it because
	/// IEnumerator&lt;T&gt; derives from IEnumerator.
	/// </summary>
	private IEnumerator<DownloadList2Master[]> GetDonloadListMasterData(Action<Dictionary<string, DownloadList2Master>> onFinish = null)
	{
		while(! Cache.IsPrepared( "download_list_2_master" ) )
		{
			// apiserver接続エラー時にresetErrorを実行する前にトップ画面に戻ってしまうため実装
			if (Cache.HasError)
			{
				// On a cache error, the error is cleared, every overlay is dropped, and a
				// one-button dialog is shown whose action moves to scene "6". The loop then keeps
				// polling on later frames, and shows the dialog again if another error appears.
				Cache.ResetError();
				SceneManager.sceneController.AllDisableLoading();
				DialogManager.ShowCommonDialogOneButton("エラー","通信エラーが発生しました。\nトップページに戻ります。",new DialogManager.Action(()=>{SceneManager.sceneController.SetNextScene("6");}));
			}
			yield return null;
		}
		
		// The 95502 overlay is lowered only together with the callback. ToDictionary keys the
		// entries by DlcId and throws ArgumentException if two entries share one.
		if ( onFinish != null ) {
			SceneManager.sceneController.DisableLoading(95502);
			onFinish( Cache.GetMaster<DownloadList2Master>( "download_list_2_master" ).ToDictionary(x => x.DlcId) );
		}
	}

	/// <summary>
	/// Plain flag starting at true; nothing in this class writes it except this setter.
	/// </summary>
	public bool IsFinishLoading
	{
		get { return isFinishLoading; }
		set { isFinishLoading = value; }
	}
	private bool isFinishLoading = true;

	/// <summary>
	/// Read-only view of the flag that request methods set and Update clears once no entry is at
	/// status 1.
	/// </summary>
	public bool InCommunication
	{
		get { return inCommunication; }
	}
	private bool inCommunication = false;

	/// <summary>
	/// Stays default(DateTime) until Update first stamps it; the year check in Update relies on
	/// that default to skip the first refresh.
	/// </summary>
	private DateTime lastUpdate;
}
