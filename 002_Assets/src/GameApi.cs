/*
 * Each public method wraps one server endpoint: it passes the endpoint name, an anonymous object
 * of arguments and the two callbacks to Call. Call starts its own Request coroutine on this
 * component, so several calls can be in flight at once, and the order of answers is set only by
 * nesting one call inside another's callback, as Login does. Request builds the JSON body, adds
 * the session key kept from the last successful Login, chooses the host by looking the name up in
 * OgbCalls, and polls the WWW each frame against a stopwatch. It then decodes the answer into the
 * callback's type or passes an ErrorResult to Fail. Init must run before the first call, because
 * it sets both hosts. Awake attaches the UserData component that Login fills.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;

/// <summary>
/// The game's API client. Every call is a POST of its named arguments (and the session key) as
/// JSON to {ApiHost}/{Name}, or {OGBApiHost}/{Name} for the platform calls, sent by one request
/// coroutine; a 200 answer is the JSON of the success callback's type, another an ErrorResult.
/// </summary>
public class GameApi : MonoBehaviour
{
	/// <summary>The client's own version, sent at login and with the init master; the title shows it.</summary>
	public const string Version = "1.0.0";
	/// <summary>
	/// Request measures this limit with a Stopwatch, which counts wall-clock time, so
	/// Time.timeScale and pauses of game time do not stretch or shrink it.
	/// </summary>
	static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);
	/// <summary>
	/// Only these exact names, matched case-sensitively, are posted to ogbApiHost; every other name
	/// goes to apiHost. A new platform call must have its name added here, or it will be sent to
	/// the game host.
	/// </summary>
	static readonly HashSet<string> OgbCalls = new HashSet<string> { "GetNews", "SetNewsRead", "GetHelp", "GetTicker", "CheckOgbBonus", "AddOgbBonus" };

	/// <summary>
	/// This is static, so other code can read it without the instance. Init sets it from the
	/// "IsSandbox" parameter, and it stays false until then.
	/// </summary>
	public static bool IsSandbox { get; private set; }

	/// <summary>
	/// Awake creates this as a component on the same GameObject. Login replaces its User once the
	/// second login step succeeds.
	/// </summary>
	public UserData userData { get; private set; }
	/// <summary>
	/// The setter is public. Within this class the value is only ever set to true, at the start of
	/// Login.
	/// </summary>
	public bool IsRunningLogin { get; set; }
	/// <summary>
	/// Fail sets this to true when a failed call has no error callback. Nothing in this class sets
	/// it back to false.
	/// </summary>
	public bool IsErrorPopUp { get; set; }
	/// <summary>
	/// Init reads this from the "NoahDebugFlag" parameter.
	/// </summary>
	public bool NoahDebugFlag { get; private set; }

	/// <summary>
	/// Both hosts stay null until Init runs. Request joins the chosen one with "/" and the call
	/// name to form the URL.
	/// </summary>
	private string apiHost;
	private string ogbApiHost;
	/// <summary>
	/// This is null until Login finishes both steps. From then on, every request body carries it
	/// under the key "SessionKey".
	/// </summary>
	private string sessionKey;

	/// <summary>
	/// Each GameApi instance adds its own UserData component in Awake, so userData can be read
	/// before Init or Login has run.
	/// </summary>
	public void Awake() {
		userData = gameObject.AddComponent<UserData>();
	}

	/// <summary>
	/// Init needs all four keys. The dictionary indexer throws KeyNotFoundException if one is
	/// missing. bool.Parse accepts only "true" or "false" in any letter case, so "True" gives true
	/// while "1" or "yes" throws FormatException.
	/// </summary>
	public void Init(Dictionary<string, string> parameter) {
		apiHost = parameter["ApiHost"];
		ogbApiHost = parameter["OGBApiHost"];
		IsSandbox = bool.Parse(parameter["IsSandbox"]);
		NoahDebugFlag = bool.Parse(parameter["NoahDebugFlag"]);
	}

	// ユーザー・端末
	public void RegisterDevice(string name, Action<RegisterResult> onSuccess, Action<ErrorResult> onError = null) {
		// Reading Device.AuthCode creates and stores a random code in PlayerPrefs on first use, so
		// registering always sends the same code that Login later hashes.
		Call("RegisterDevice", new { name, authCode = Device.AuthCode }, onSuccess, onError);
	}

	public void BindDevice(string password, Action<RegisterResult> onSuccess, Action<ErrorResult> onError = null) {
		// This sends the same stored auth code as RegisterDevice, alongside the password.
		Call("BindDevice", new { password, authCode = Device.AuthCode }, onSuccess, onError);
	}

	/// <summary>
	/// Asks a challenge for the device, answers it with SHA256(challenge + authCode) and keeps the
	/// session key of the LoginExec that comes back.
	/// </summary>
	public void Login(long deviceId, string authCode, Action<User> onSuccess, Action<ErrorResult> onError = null) {
		// The flag is raised before the challenge request goes out, so it is already true while
		// both steps are in flight.
		IsRunningLogin = true;
		// The challenge request sends only deviceId, plus any session key left from an earlier
		// login, because Request adds the key whenever it is set. The same onError is given to
		// both steps, so a failure at either one reaches it, and onSuccess does not run.
		Call<LoginChallenge>("LoginChallenge", new { deviceId }, c =>
			Call<LoginExec>("Login", new { deviceId, challenge = c.Challenge, response = Answer(c.Challenge, authCode), version = Version }, exec => {
				// The session key is replaced only after the second step succeeds, so a failed
				// login keeps the previous key.
				sessionKey = exec.sessionKey;
				// The user is stored before onSuccess runs, so the callback already sees the new
				// data through userData.
				userData.User = exec.UserData;
				if (onSuccess != null) onSuccess(exec.UserData);
			}, onError), onError);
	}

	/// <summary>
	/// A null args value gives an empty JSON object, so after login these calls post just
	/// {"SessionKey": ...}.
	/// </summary>
	public void CreatePassword(Action<UserModelChange> onSuccess, Action<ErrorResult> onError = null) { Call("CreatePassword", null, onSuccess, onError); }
	public void UpdateUser(Action<User> onSuccess, Action<ErrorResult> onError = null) { Call("UpdateUser", null, onSuccess, onError); }
	public void NameUpdate(string name, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("NameUpdate", new { name }, onSuccess, onError); }
	public void UpdateTutorialState(Action<User> onSuccess, Action<ErrorResult> onError = null) { Call("UpdateTutorialState", null, onSuccess, onError); }
	public void Sync(Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("Sync", null, onSuccess, onError); }
	public void GetUserCounter(Action<UserCounter> onSuccess, Action<ErrorResult> onError = null) { Call("GetUserCounter", null, onSuccess, onError); }
	public void ResetUserCounter(int counterType, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("ResetUserCounter", new { counterType }, onSuccess, onError); }
	/// <summary>
	/// For a number type such as long, the answer body is a bare JSON number; for example, the text
	/// 19991231 decodes to 19991231L.
	/// </summary>
	public void GetUserBirthday(Action<long> onSuccess, Action<ErrorResult> onError = null) { Call("GetUserBirthday", null, onSuccess, onError); }
	public void SetUserBirthday(int birthday, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("SetUserBirthday", new { birthday }, onSuccess, onError); }
	public void GetCoinMonthly(Action<long> onSuccess, Action<ErrorResult> onError = null) { Call("GetCoinMonthly", null, onSuccess, onError); }
	public void GetUserTutorialEndUnixTime(Action<long> onSuccess, Action<ErrorResult> onError = null) { Call("GetUserTutorialEndUnixTime", null, onSuccess, onError); }
	/// <summary>
	/// Request's byte[] case returns this answer as raw bytes, so the table is never read as JSON
	/// text.
	/// </summary>
	public void GetProto(string table, Action<byte[]> onSuccess, Action<ErrorResult> onError = null) { Call("GetProto", new { table }, onSuccess, onError); }
	/// <summary>
	/// The caller chooses T. The answer must be a JSON array, which is decoded into T[].
	/// </summary>
	public void GetKaijuDataForElementId<T>(int optionId, Action<T[]> onSuccess, Action<ErrorResult> onError = null) { Call("GetKaijuDataForElementId", new { optionId }, onSuccess, onError); }
	public void RecoverStByStone(Action<User> onSuccess, Action<ErrorResult> onError = null) { Call("RecoverStByStone", null, onSuccess, onError); }
	public void PvpStRecoverByStone(Action<User> onSuccess, Action<ErrorResult> onError = null) { Call("PvpStRecoverByStone", null, onSuccess, onError); }

	// 怪獣・パワーコア
	public void GetKaijuList(Action<UserKaijuList> onSuccess, Action<ErrorResult> onError = null) { Call("GetKaijuList", null, onSuccess, onError); }
	public void GetAllKaijuLevelMasterList(Action<KaijuLevelMaster[]> onSuccess, Action<ErrorResult> onError = null) { Call("GetAllKaijuLevelMasterList", null, onSuccess, onError); }
	public void GetAwakeList(Action<AwakePatternMaster[]> onSuccess, Action<ErrorResult> onError = null) { Call("GetAwakeList", null, onSuccess, onError); }
	public void GetCostRankRateList(Action<CostRankRateMaster[]> onSuccess, Action<ErrorResult> onError = null) { Call("GetCostRankRateList", null, onSuccess, onError); }
	public void GetKaijuEventCheck(Action<List<EventTrainingMaster>> onSuccess, Action<ErrorResult> onError = null) { Call("GetKaijuEventCheck", null, onSuccess, onError); }
	public void GetFavoriteUserKaijuId(Action<long> onSuccess, Action<ErrorResult> onError = null) { Call("GetFavoriteUserKaijuId", null, onSuccess, onError); }
	public void AddFavoriteUserKaijuId(long kaijuId, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("AddFavoriteUserKaijuId", new { kaijuId }, onSuccess, onError); }
	public void TrainingMonster(long baseCharaId, long[] materialCharas, Action<TrainingResult> onSuccess, Action<ErrorResult> onError = null) { Call("TrainingMonster", new { baseCharaId, materialCharas }, onSuccess, onError); }
	public void EvolutionMonster(long baseCharaId, long[] materialCharas, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("EvolutionMonster", new { baseCharaId, materialCharas }, onSuccess, onError); }
	public void SellMonster(long[] materialCharas, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("SellMonster", new { materialCharas }, onSuccess, onError); }
	public void AwakeKaiju(long monsterId, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("AwakeKaiju", new { monsterId }, onSuccess, onError); }
	public void GetPowerCoreList(Action<UserPowerCoreList> onSuccess, Action<ErrorResult> onError = null) { Call("GetPowerCoreList", null, onSuccess, onError); }
	/// <summary>
	/// Decoding into JContainer lets the caller read the answer as raw JSON, whether it is an
	/// object or an array, without a model type.
	/// </summary>
	public void SetPowerCore(long monsterId, long powerCoreId, int pos, Action<JContainer> onSuccess, Action<ErrorResult> onError = null) { Call("SetPowerCore", new { monsterId, powerCoreId, pos }, onSuccess, onError); }
	public void RemovePowerCore(long monsterId, long powerCoreId, int pos, Action<JContainer> onSuccess, Action<ErrorResult> onError = null) { Call("RemovePowerCore", new { monsterId, powerCoreId, pos }, onSuccess, onError); }
	public void TrainingPowerCore(long powerCoreId, Action<JContainer> onSuccess, Action<ErrorResult> onError = null) { Call("TrainingPowerCore", new { powerCoreId }, onSuccess, onError); }
	public void SellPowerCore(long[] powerCoreIds, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("SellPowerCore", new { powerCoreIds }, onSuccess, onError); }
	public void GetLockUserKaijuIds(Action<List<long>> onSuccess, Action<ErrorResult> onError = null) { Call("GetLockUserKaijuIds", null, onSuccess, onError); }
	public void AddLockKaiju(long[] kaijuIds, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("AddLockKaiju", new { kaijuIds }, onSuccess, onError); }
	public void DeleteLockKaiju(long[] kaijuIds, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("DeleteLockKaiju", new { kaijuIds }, onSuccess, onError); }
	public void GetUserKaijuBook(Action<List<long>> onSuccess, Action<ErrorResult> onError = null) { Call("GetUserKaijuBook", null, onSuccess, onError); }
	public void GetUserKaijuCount(Action<long> onSuccess, Action<ErrorResult> onError = null) { Call("GetUserKaijuCount", null, onSuccess, onError); }
	public void CheckBoxLimit(Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("CheckBoxLimit", null, onSuccess, onError); }
	public void AddBox(Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("AddBox", null, onSuccess, onError); }

	// アイテム・ショップ・プレゼント
	public void GetUserAwakeItemList(Action<UserItemList[]> onSuccess, Action<ErrorResult> onError = null) { Call("GetUserAwakeItemList", null, onSuccess, onError); }
	public void GetUserItemList(Action<UserItemList[]> onSuccess, Action<ErrorResult> onError = null) { Call("GetUserItemList", null, onSuccess, onError); }
	public void UseItem(long itemId, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("UseItem", new { itemId }, onSuccess, onError); }
	public void UseItemNew(long itemId, int num, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("UseItemNew", new { itemId, num }, onSuccess, onError); }
	public void ChangeItem(long itemChangeMasterId, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("ChangeItem", new { itemChangeMasterId }, onSuccess, onError); }
	public void BuyItem(long shopDisplayMasterId, int currencyType, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("BuyItem", new { shopDisplayMasterId, currencyType }, onSuccess, onError); }
	/// <summary>The success callback comes third, after the error callback.</summary>
	public void GetBuyCount(long shopDisplayMasterId, Action<ErrorResult> onError, Action<long> onSuccess) { Call("GetBuyCount", new { shopDisplayMasterId }, onSuccess, onError); }
	public void GetPresentCount(Action<long> onSuccess, Action<ErrorResult> onError = null) { Call("GetPresentCount", null, onSuccess, onError); }
	public void GetPresentList(int page, int count, Action<UserPresent[]> onSuccess, Action<ErrorResult> onError = null) { Call("GetPresentList", new { page, count }, onSuccess, onError); }
	public void AddPresent(List<string> presentIds, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("AddPresent", new { presentIds }, onSuccess, onError); }

	// ミッション・バトル
	public void GetAllMission(Action<AllMissionList> onSuccess, Action<ErrorResult> onError = null) { Call("GetAllMission", null, onSuccess, onError); }
	/// <summary>
	/// Json.NET fills a Dictionary&lt;string, object&gt; with JObject or JArray values for nested
	/// JSON, so callers must convert those themselves.
	/// </summary>
	public void StartMission(long pointMasterId, string friendUserIdsKaijuIds, List<long> kaijuIds, Action<Dictionary<string, object>> onSuccess, Action<ErrorResult> onError = null) { Call("StartMission", new { pointMasterId, friendUserIdsKaijuIds, kaijuIds }, onSuccess, onError); }
	public void ContinueMission(long pointMasterId, int wave, string missionContinueData, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("ContinueMission", new { pointMasterId, wave, missionContinueData }, onSuccess, onError); }
	public void ClearMission(long[] userKaijuIds, int[] kaijuGetExps, long userGetExp, long getMoneyPoint, long pointId, long dropId, Action<RewardItemMaster[]> onSuccess, Action<ErrorResult> onError = null) { Call("ClearMission", new { userKaijuIds, kaijuGetExps, userGetExp, getMoneyPoint, pointId, dropId }, onSuccess, onError); }
	public void GetDestroyReword(long dropId, long getMoneyPoint, Action<RewardItemMaster[]> onSuccess, Action<ErrorResult> onError = null) { Call("GetDestroyReword", new { dropId, getMoneyPoint }, onSuccess, onError); }
	public void ConfirmMission(Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("ConfirmMission", null, onSuccess, onError); }
	public void EndMission16(bool isMissionCleared, List<long> kaijuIds, string enemyIsDead, bool isDestroyCleared, int destroyTime, int destroyDamage, long nonce, Action<EndMissionResult> onSuccess, Action<ErrorResult> onError = null) { Call("EndMission16", new { isMissionCleared, kaijuIds, enemyIsDead, isDestroyCleared, destroyTime, destroyDamage, nonce }, onSuccess, onError); }
	public void EndDestroyModeTutorial(int numDestroyWin, Action<long> onSuccess, Action<ErrorResult> onError = null) { Call("EndDestroyModeTutorial", new { numDestroyWin }, onSuccess, onError); }

	// ガチャ
	public void GachaRoll(long gachaMasterId, int count, long nonce, Action<UserKaiju[]> onSuccess, Action<ErrorResult> onError = null) { Call("GachaRoll", new { gachaMasterId, count, nonce }, onSuccess, onError); }
	public void GachaRollSpecial(int count, string apiMethod, long nonce, Action<UserKaiju[]> onSuccess, Action<ErrorResult> onError = null) { Call("GachaRollSpecial", new { count, apiMethod, nonce }, onSuccess, onError); }
	public void GachaRollWithItem(int count, string apiMethod, long nonce, Action<GachaWithItemResult> onSuccess, Action<ErrorResult> onError = null) { Call("GachaRollWithItem", new { count, apiMethod, nonce }, onSuccess, onError); }
	/// <summary>The error callback gets {"gachaMasterId": id, "error": ErrorResult}.</summary>
	public void GetUserGachaLimitCount(int gachaMasterId, Action<Dictionary<string, int>> onSuccess, Action<Dictionary<string, object>> onError = null) {
		// The wrapper is built only when onError is given. With null, Request gets a null error
		// callback and Fail raises IsErrorPopUp. For example, a failure for id 12 reaches onError
		// as {"gachaMasterId": 12, "error": e}, with the id boxed as an int.
		Call("GetUserGachaLimitCount", new { gachaMasterId }, onSuccess, onError == null ? null : (Action<ErrorResult>)(e => onError(new Dictionary<string, object> { { "gachaMasterId", gachaMasterId }, { "error", e } })));
	}
	public void GetUserGachaLimitDayCount(long gachaMasterId, string gachaTime, Action<long> onSuccess, Action<ErrorResult> onError = null) { Call("GetUserGachaLimitDayCount", new { gachaMasterId, gachaTime }, onSuccess, onError); }

	// PvP
	public void CheckSetDeck(Action<long> onSuccess, Action<ErrorResult> onError = null) { Call("CheckSetDeck", null, onSuccess, onError); }
	public void GetDeck(long userId, int deckType, Action<PvpConfirmList> onSuccess, Action<ErrorResult> onError = null) { Call("GetDeck", new { userId, deckType }, onSuccess, onError); }
	public void SetDeck(int deckType, List<long> kaijuIds, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("SetDeck", new { deckType, kaijuIds }, onSuccess, onError); }
	public void StartPvp(long enemyUserId, int deckType, List<long> kaijuIds, Action<PvpConfirmList> onSuccess, Action<ErrorResult> onError = null) { Call("StartPvp", new { enemyUserId, deckType, kaijuIds }, onSuccess, onError); }
	public void ConfirmPvp(Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("ConfirmPvp", null, onSuccess, onError); }
	public void EndPvp(int isWin, long kaijuHpSum, Action<EndPvpResult> onSuccess, Action<ErrorResult> onError = null) { Call("EndPvp", new { isWin, kaijuHpSum }, onSuccess, onError); }
	public void GetMatchingUserList(Action<PvpMatchingUserList> onSuccess, Action<ErrorResult> onError = null) { Call("GetMatchingUserList", null, onSuccess, onError); }
	public void UpdateMatchingUserList(Action<PvpMatchingUserList> onSuccess, Action<ErrorResult> onError = null) { Call("UpdateMatchingUserList", null, onSuccess, onError); }
	public void GetPvpHistory(Action<Dictionary<string, int>> onSuccess, Action<ErrorResult> onError = null) { Call("GetPvpHistory", null, onSuccess, onError); }
	public void GetPvpHistoryAndUserData(long enemyUserId, Action<UserPvpHistoryData> onSuccess, Action<ErrorResult> onError = null) { Call("GetPvpHistoryAndUserData", new { enemyUserId }, onSuccess, onError); }
	public void GetClearAchievementPvpMasterIds(Action<List<long>> onSuccess, Action<ErrorResult> onError = null) { Call("GetClearAchievementPvpMasterIds", null, onSuccess, onError); }
	public void GetClearDayAchievementPvpMasterIds(Action<List<long>> onSuccess, Action<ErrorResult> onError = null) { Call("GetClearDayAchievementPvpMasterIds", null, onSuccess, onError); }
	public void GetClearEventAchievementPvpMasterIds(Action<List<long>> onSuccess, Action<ErrorResult> onError = null) { Call("GetClearEventAchievementPvpMasterIds", null, onSuccess, onError); }
	public void GetNotAddBonusAchievementPvpMasterIds(Action<List<long>> onSuccess, Action<ErrorResult> onError = null) { Call("GetNotAddBonusAchievementPvpMasterIds", null, onSuccess, onError); }
	public void GetNotAddDayBonusAchievementPvpMasterIds(Action<List<long>> onSuccess, Action<ErrorResult> onError = null) { Call("GetNotAddDayBonusAchievementPvpMasterIds", null, onSuccess, onError); }
	public void GetNotAddEventBonusAchievementPvpMasterIds(Action<List<long>> onSuccess, Action<ErrorResult> onError = null) { Call("GetNotAddEventBonusAchievementPvpMasterIds", null, onSuccess, onError); }
	public void AddPvpAchievement(List<long> achievementIds, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("AddPvpAchievement", new { achievementIds }, onSuccess, onError); }
	public void AddPvpDayAchievement(List<long> achievementIds, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("AddPvpDayAchievement", new { achievementIds }, onSuccess, onError); }
	public void AddPvpEventAchievement(List<long> achievementIds, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("AddPvpEventAchievement", new { achievementIds }, onSuccess, onError); }

	// 称号・シリアル
	public void GetClearAchievementMasterIds(Action<List<long>> onSuccess, Action<ErrorResult> onError = null) { Call("GetClearAchievementMasterIds", null, onSuccess, onError); }
	public void GetNotAddDayBonusAchievementMasterIds(Action<List<long>> onSuccess, Action<ErrorResult> onError = null) { Call("GetNotAddDayBonusAchievementMasterIds", null, onSuccess, onError); }
	/// <summary>
	/// This endpoint takes the ids as one string, which is sent as a JSON string rather than an
	/// array.
	/// </summary>
	public void AddAchievement(string achievementIds, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("AddAchievement", new { achievementIds }, onSuccess, onError); }
	public void CheckAchivementNewMasterProgress(long achievementMasterId, int achievementType, Action<long> onSuccess, Action<ErrorResult> onError = null) { Call("CheckAchivementNewMasterProgress", new { achievementMasterId, achievementType }, onSuccess, onError); }
	public void GetAchievementSerialData(Action<UserAchievementSerialHistory[]> onSuccess, Action<ErrorResult> onError = null) { Call("GetAchievementSerialData", null, onSuccess, onError); }
	public void ReadAchievementSerial(long achievementSerialMasterId, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("ReadAchievementSerial", new { achievementSerialMasterId }, onSuccess, onError); }
	public void EnterCode(long code, long eventId, Action<Dictionary<string, List<long>>> onSuccess, Action<ErrorResult> onError = null) { Call("EnterCode", new { code, eventId }, onSuccess, onError); }
	public void EnterPreopenCode(long code, long eventId, Action<Dictionary<string, List<long>>> onSuccess, Action<ErrorResult> onError = null) { Call("EnterPreopenCode", new { code, eventId }, onSuccess, onError); }
	public void AddKeyWordItem(long keyWordItemMasterId, string keyWord, Action<List<long>> onSuccess, Action<ErrorResult> onError = null) { Call("AddKeyWordItem", new { keyWordItemMasterId, keyWord }, onSuccess, onError); }

	// フレンド・ソーシャル
	public void GetFriendList(string status, Action<FriendListResult> onSuccess, Action<ErrorResult> onError = null) { Call("GetFriendList", new { status }, onSuccess, onError); }
	public void GetRecommendUsers(Action<RecommendUsersResult> onSuccess, Action<ErrorResult> onError = null) { Call("GetRecommendUsers", null, onSuccess, onError); }
	public void IDSearch(long userViewId, Action<FriendSearchResult> onSuccess, Action<ErrorResult> onError = null) { Call("IDSearch", new { userViewId }, onSuccess, onError); }
	public void SendFriendRequest(long userId, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("SendFriendRequest", new { userId }, onSuccess, onError); }
	public void SetFriendAccept(long userId, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("SetFriendAccept", new { userId }, onSuccess, onError); }
	public void SetFriendReject(long userId, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("SetFriendReject", new { userId }, onSuccess, onError); }
	public void Invited(string inviteCode, Action<List<long>> onSuccess, Action<ErrorResult> onError = null) { Call("Invited", new { inviteCode }, onSuccess, onError); }
	public void AddHello(long userId, long nonce, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("AddHello", new { userId, nonce }, onSuccess, onError); }
	public void GetFriendRequestCount(Action<long> onSuccess, Action<ErrorResult> onError = null) { Call("GetFriendRequestCount", null, onSuccess, onError); }
	public void GetUserProfile(long userId, Action<UserProfile> onSuccess, Action<ErrorResult> onError = null) { Call("GetUserProfile", new { userId }, onSuccess, onError); }
	public void GetUserComment(long userId, int page, Action<UserComment[]> onSuccess, Action<ErrorResult> onError = null) { Call("GetUserComment", new { userId, page }, onSuccess, onError); }
	public void GetUserCommentCount(long userId, Action<long> onSuccess, Action<ErrorResult> onError = null) { Call("GetUserCommentCount", new { userId }, onSuccess, onError); }
	public void PostComment(long userId, string comment, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("PostComment", new { userId, comment }, onSuccess, onError); }
	public void GetLoginBonus(Action<GetLoginBonusResult> onSuccess, Action<ErrorResult> onError = null) { Call("GetLoginBonus", null, onSuccess, onError); }

	// プラットフォーム (OGBApiHost)
	public void GetNews(long userId, Action<NewsMasterResult> onSuccess, Action<ErrorResult> onError = null) { Call("GetNews", new { userId }, onSuccess, onError); }
	public void SetNewsRead(long userId, string newsId, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("SetNewsRead", new { userId, newsId }, onSuccess, onError); }
	public void CheckOgbBonus(long newsId, Action<long> onSuccess, Action<ErrorResult> onError = null) { Call("CheckOgbBonus", new { newsId }, onSuccess, onError); }
	public void AddOgbBonus(long newsId, Action<ResultMassage> onSuccess, Action<ErrorResult> onError = null) { Call("AddOgbBonus", new { newsId }, onSuccess, onError); }
	public void GetTicker(Action<TickerResult> onSuccess, Action<ErrorResult> onError = null) { Call("GetTicker", null, onSuccess, onError); }
	public void GetHelp(Action<HelpResult> onSuccess, Action<ErrorResult> onError = null) { Call("GetHelp", null, onSuccess, onError); }

	/// <summary>
	/// The coroutine belongs to this component, so deactivating or destroying its GameObject, or
	/// calling StopAllCoroutines on it, ends the request, and then neither callback runs.
	/// </summary>
	private void Call<T>(string name, object args, Action<T> onSuccess, Action<ErrorResult> onError) {
		StartCoroutine(Request(name, args, onSuccess, onError));
	}

	/// <summary>
	/// The one request coroutine: posts the call, waits for the answer on the frame loop (30 s of
	/// real time at most) and hands the result or the error to the callbacks.
	/// </summary>
	private IEnumerator Request<T>(string name, object args, Action<T> onSuccess, Action<ErrorResult> onError) {
		// JObject.FromObject keeps anonymous property names as written. For example, new { userId
		// = 7, page = 2 } becomes {"userId":7,"page":2}.
		var body = args == null ? new JObject() : JObject.FromObject(args);
		// The key is added after the arguments, so it overwrites any argument of the same name.
		// For example, GetUserProfile(7) after login posts {"userId":7,"SessionKey":"..."}.
		if (sessionKey != null) body["SessionKey"] = sessionKey;
		var headers = new Dictionary<string, string> { { "Content-Type", "application/json" } };
		var host = OgbCalls.Contains(name) ? ogbApiHost : apiHost;
		// Because WWW is given post data, it sends a POST. The body is compact UTF-8 JSON with the
		// explicit JSON content type.
		var www = new WWW(host + "/" + name, Encoding.UTF8.GetBytes(body.ToString(Formatting.None)), headers);
		// The stopwatch starts after the WWW is created, so the 30 seconds cover the whole
		// exchange, measured in real time.
		var clock = System.Diagnostics.Stopwatch.StartNew();
		while (!www.isDone) {
			// The limit is checked once per frame, so the timeout can fire up to one frame later
			// than 30 seconds. It reports "Timeout." through Fail, and no success callback
			// follows.
			if (clock.Elapsed > Timeout) {
				Fail(onError, new ErrorResult { ErrorMessage = "Timeout." });
				yield break;
			}
			yield return null;
		}
		// For Unity's WWW, error is set both for network failures and for non-2xx HTTP statuses.
		// ReadError then tries to use the response body as the server's ErrorResult.
		if (www.error != null) {
			Fail(onError, ReadError(www.text));
			yield break;
		}
		T result;
		try {
			// Only byte[] skips JSON parsing and takes the raw bytes. Every other T is decoded
			// from the text; for example, T=long with text "42" gives 42.
			result = typeof(T) == typeof(byte[]) ? (T)(object)www.bytes : JsonConvert.DeserializeObject<T>(www.text);
		} catch (Exception e) {
			// If the answer cannot be decoded into T, the failure goes through the same Fail path,
			// with the exception's message as the ErrorMessage.
			Fail(onError, new ErrorResult { ErrorMessage = e.Message });
			yield break;
		}
		// onSuccess may be null, and then the result is dropped. The call sits outside the try, so
		// an exception thrown by the callback is not reported as a request error.
		if (onSuccess != null) onSuccess(result);
	}

	/// <summary>
	/// ReadError returns the server's error object only if the body parses and has a non-null
	/// ErrorMessage. An empty body, an HTML page or {} all give "Connection Error.". Only
	/// JsonException is caught, so other exception types propagate out of the coroutine.
	/// </summary>
	private static ErrorResult ReadError(string text) {
		try {
			var error = string.IsNullOrEmpty(text) ? null : JsonConvert.DeserializeObject<ErrorResult>(text);
			if (error != null && error.ErrorMessage != null) return error;
		} catch (JsonException) {
		}
		return new ErrorResult { ErrorMessage = "Connection Error." };
	}

	// A call without an error callback raises IsErrorPopUp, which Login shows as a dialog.
	private void Fail(Action<ErrorResult> onError, ErrorResult error) {
		// Every failure is logged here, whether or not an error callback exists: timeout, HTTP
		// error or decode error.
		Debug.Log("GameApi error: " + error.ErrorMessage);
		if (onError != null) onError(error);
		else IsErrorPopUp = true;
	}

	/// <summary>
	/// BitConverter.ToString gives upper-case bytes joined by dashes, such as "AB-01". Removing the
	/// dashes and lowering the case gives "ab01", so the answer is 64 lowercase hex digits.
	/// </summary>
	private static string Answer(string challenge, string authCode) {
		// The hash input is the challenge with the auth code appended, UTF-8 encoded, with no
		// separator between them.
		using (var sha = SHA256.Create()) {
			return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(challenge + authCode))).Replace("-", "").ToLowerInvariant();
		}
	}
}
