/*
 * Declares plain data holders that Newtonsoft.Json fills from, or writes to, JSON message bodies.
 * They cover mission and event master lists, PvP matching, confirmation and end-of-battle results,
 * mission end rewards, login bonus, recommended users, gacha results and shop listings. Each class
 * only pairs private fields with get/set properties, and each property's JsonProperty attribute
 * fixes the JSON key, which often differs from the C# name. Nested model types are filled by the
 * same serializer, and no class here holds logic, checks input or needs calls in any order. A key
 * absent from the JSON leaves its field at the default: null for arrays, lists, dictionaries and
 * models, 0 for numbers, false for bools and DateTime.MinValue for dates.
 */
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Messages {
	/// <summary>
	/// Bundles the mission-side master data in one response. The four base master arrays are read
	/// from keys prefixed with "Open" rather than from their property names, so a property can be
	/// renamed freely, but editing an attribute string changes which JSON member fills it and would
	/// leave that array null on the next response.
	/// </summary>
	public class AllMissionList {
		private Ixvorio.GProject.Client.Models.AreaMaster[] _areaMasterList;
		private Ixvorio.GProject.Client.Models.BlockMaster[] _blockMasterList;
		private Ixvorio.GProject.Client.Models.PointMaster[] _pointMasterList;
		private Ixvorio.GProject.Client.Models.WorldMaster[] _worldMasterList;
		private Ixvorio.GProject.Client.Models.PointMaster[] _openEventPointMasterList;
		private Ixvorio.GProject.Client.Models.AreaMaster[] _openEventAreaMasterList;
		/// <summary>
		/// Holds the plain long values read from "OpenEventPointList" and exposed as
		/// EventPointList; field, property and key all carry different names for the same array.
		/// </summary>
		private long[] _eventPointListList;
		private Ixvorio.GProject.Client.Models.UserMission[] _userMissionList;
		private Ixvorio.GProject.Client.Models.EventMissionMaster[] _eventMasterList;
		/// <summary>
		/// The fully qualified model type names keep these types apart from the PointEventMaster
		/// and AreaEventMaster properties below, which share their names inside this class.
		/// </summary>
		private Ixvorio.GProject.Client.Models.PointEventMaster[] _pointEventMaster;
		private Ixvorio.GProject.Client.Models.AreaEventMaster[] _areaEventMaster;
		/// <summary>エリアマスター</summary>
		[JsonProperty ("OpenAreaMaster")]
		public Ixvorio.GProject.Client.Models.AreaMaster[] AreaMasterList {
			get { return _areaMasterList; }
			set { _areaMasterList = value; }
		}
		/// <summary>ブロックマスター</summary>
		[JsonProperty ("OpenBlockMaster")]
		public Ixvorio.GProject.Client.Models.BlockMaster[] BlockMasterList {
			get { return _blockMasterList; }
			set { _blockMasterList = value; }
		}
		/// <summary>ポイントマスター</summary>
		[JsonProperty ("OpenPointMaster")]
		public Ixvorio.GProject.Client.Models.PointMaster[] PointMasterList {
			get { return _pointMasterList; }
			set { _pointMasterList = value; }
		}
		/// <summary>ワールドマスター</summary>
		[JsonProperty ("OpenWorldMaster")]
		public Ixvorio.GProject.Client.Models.WorldMaster[] WorldMasterList {
			get { return _worldMasterList; }
			set { _worldMasterList = value; }
		}
		/// <summary>解放中のポイントマスタ</summary>
		[JsonProperty ("OpenEventPointMaster")]
		public Ixvorio.GProject.Client.Models.PointMaster[] OpenEventPointMasterList {
			get { return _openEventPointMasterList; }
			set { _openEventPointMasterList = value; }
		}
		/// <summary>解放中のエリアマスタ</summary>
		[JsonProperty ("OpenEventAreaMaster")]
		public Ixvorio.GProject.Client.Models.AreaMaster[] OpenEventAreaMasterList {
			get { return _openEventAreaMasterList; }
			set { _openEventAreaMasterList = value; }
		}
		/// <summary>解放中のイベントポイント</summary>
		[JsonProperty ("OpenEventPointList")]
		public long[] EventPointList {
			get { return _eventPointListList; }
			set { _eventPointListList = value; }
		}
		/// <summary>ユーザーミッション</summary>
		[JsonProperty ("UserMission")]
		public Ixvorio.GProject.Client.Models.UserMission[] UserMissionList {
			get { return _userMissionList; }
			set { _userMissionList = value; }
		}
		/// <summary>イベントマスター</summary>
		[JsonProperty ("EventMaster")]
		public Ixvorio.GProject.Client.Models.EventMissionMaster[] EventMasterList {
			get { return _eventMasterList; }
			set { _eventMasterList = value; }
		}
		/// <summary>イベントポイントマスター</summary>
		[JsonProperty ("PointEventMaster")]
		public Ixvorio.GProject.Client.Models.PointEventMaster[] PointEventMaster {
			get { return _pointEventMaster; }
			set { _pointEventMaster = value; }
		}
		/// <summary>イベントエリアマスター</summary>
		[JsonProperty ("AreaEventMaster")]
		public Ixvorio.GProject.Client.Models.AreaEventMaster[] AreaEventMaster {
			get { return _areaEventMaster; }
			set { _areaEventMaster = value; }
		}
	}

	/// <summary>
	/// Carries the outcome of one PvP battle. Keys mix camelCase ("winCount") and PascalCase
	/// ("DayWinCount"); Json.NET falls back to case-insensitive matching when reading, so either
	/// casing fills the field, but when writing it emits exactly the attribute string.
	/// </summary>
	public class EndPvpResult {
		private int _beforeLevel;
		/// <summary>
		/// Read from the key "afterLevle" exactly as written in the attribute, apart from case; the
		/// C# name can change without effect, but the attribute must keep matching the sender's key
		/// letter for letter or the value stays 0.
		/// </summary>
		private int _afterLevle;
		private long _rewardGroupMasterId;
		/// <summary>
		/// Stays null when the key is missing and becomes an empty list for an empty JSON array, so
		/// code walking it has to handle both.
		/// </summary>
		private System.Collections.Generic.List<long> _overLimitItemIds;
		private int _winCount;
		private int _loseCount;
		private int _dayWinCount;
		private int _dayLoseCount;
		private int _eventWinCount;
		private int _eventLoseCount;
		/// <summary>
		/// _eventWinsCount and _eventWinsMaxCount arrive as separate values; nothing in this class
		/// compares them or derives _isEventWinsMaxCountUpdate, which is taken as sent.
		/// </summary>
		private int _eventWinsCount;
		private int _eventWinsMaxCount;
		private bool _isEventWinsMaxCountUpdate;
		/// <summary>
		/// Exposed as IsOverLevelUp but read from "PlayerOverLevelUp"; EndMissionResult uses the
		/// same pairing, so searches by the C# name and by the key give different hits.
		/// </summary>
		private bool _playerOverLevelUp;
		/// <summary>
		/// A long rather than an int, so the value keeps its full range when read from the JSON
		/// number.
		/// </summary>
		private long _expUser;
		/// <summary>Level Before Battle</summary>
		[JsonProperty ("beforeLevel")]
		public int BeforeLevel {
			get { return _beforeLevel; }
			set { _beforeLevel = value; }
		}
		/// <summary>Level after Battle</summary>
		[JsonProperty ("afterLevle")]
		public int AfterLevle {
			get { return _afterLevle; }
			set { _afterLevle = value; }
		}
		/// <summary>報酬グループマスターID</summary>
		[JsonProperty ("rewardGroupMasterId")]
		public long RewardGroupMasterId {
			get { return _rewardGroupMasterId; }
			set { _rewardGroupMasterId = value; }
		}
		/// <summary>付与上限を超えた場合のアイテムIDリスト</summary>
		[JsonProperty ("overLimitItemIds")]
		public System.Collections.Generic.List<long> OverLimitItemIds {
			get { return _overLimitItemIds; }
			set { _overLimitItemIds = value; }
		}
		/// <summary>バトルの勝利数</summary>
		[JsonProperty ("winCount")]
		public int WinCount {
			get { return _winCount; }
			set { _winCount = value; }
		}
		/// <summary>バトルの敗北数</summary>
		[JsonProperty ("loseCount")]
		public int LoseCount {
			get { return _loseCount; }
			set { _loseCount = value; }
		}
		/// <summary>バトルの勝利数(日次)</summary>
		[JsonProperty ("DayWinCount")]
		public int DayWinCount {
			get { return _dayWinCount; }
			set { _dayWinCount = value; }
		}
		/// <summary>バトルの敗北数(日次)</summary>
		[JsonProperty ("DayLoseCount")]
		public int DayLoseCount {
			get { return _dayLoseCount; }
			set { _dayLoseCount = value; }
		}
		/// <summary>バトルイベントの勝利数</summary>
		[JsonProperty ("EventWinCount")]
		public int EventWinCount {
			get { return _eventWinCount; }
			set { _eventWinCount = value; }
		}
		/// <summary>バトルイベントの敗北数</summary>
		[JsonProperty ("EventLoseCount")]
		public int EventLoseCount {
			get { return _eventLoseCount; }
			set { _eventLoseCount = value; }
		}
		/// <summary>バトルイベントの勝利数(連勝)</summary>
		[JsonProperty ("eventWinsCount")]
		public int EventWinsCount {
			get { return _eventWinsCount; }
			set { _eventWinsCount = value; }
		}
		/// <summary>バトルイベントの最大連勝数</summary>
		[JsonProperty ("eventWinsMaxCount")]
		public int EventWinsMaxCount {
			get { return _eventWinsMaxCount; }
			set { _eventWinsMaxCount = value; }
		}
		/// <summary>バトルイベントランキング(勝利数(連勝))更新有無</summary>
		[JsonProperty ("isEventWinsMaxCountUpdate")]
		public bool IsEventWinsMaxCountUpdate {
			get { return _isEventWinsMaxCountUpdate; }
			set { _isEventWinsMaxCountUpdate = value; }
		}
		/// <summary>プレイヤーレベルアップが起きたか</summary>
		[JsonProperty ("PlayerOverLevelUp")]
		public bool IsOverLevelUp {
			get { return _playerOverLevelUp; }
			set { _playerOverLevelUp = value; }
		}
		/// <summary>Earned experience points</summary>
		[JsonProperty ("expUser")]
		public long ExpUser {
			get { return _expUser; }
			set { _expUser = value; }
		}
	}

	/// <summary>
	/// Carries the rewards reported when a mission ends. The properties start lower-case while
	/// their keys start upper-case, so the two names differ in case only; renaming one does not
	/// rename the other.
	/// </summary>
	public class EndMissionResult {
		/// <summary>
		/// Json.NET builds each dictionary from a JSON object, using member names as string keys
		/// and member values as long values; which keys appear is decided by the sender, not by
		/// this class.
		/// </summary>
		private System.Collections.Generic.Dictionary<string , long> _resMission;
		private System.Collections.Generic.Dictionary<string , long> _resDestroy;
		/// <summary>
		/// The two over-limit lists are kept apart by source: mission rewards and destroy rewards.
		/// Each is null when its key is absent.
		/// </summary>
		private System.Collections.Generic.List<long> _missionOverLimitItemIds;
		private System.Collections.Generic.List<long> _destroyOverLimitItemIds;
		private bool _playerOverLevelUp;
		/// <summary>Mission Daily Reward</summary>
		[JsonProperty ("ResMission")]
		public System.Collections.Generic.Dictionary<string , long> resMission {
			get { return _resMission; }
			set { _resMission = value; }
		}
		/// <summary>Monster Nest Destroy Daily Reward</summary>
		[JsonProperty ("ResDestroy")]
		public System.Collections.Generic.Dictionary<string , long> resDestroy {
			get { return _resDestroy; }
			set { _resDestroy = value; }
		}
		/// <summary>ミッション報酬 能力数値がキャップを超えって (マスターに当たり判定3 持たない) から使われないアイテムID</summary>
		[JsonProperty ("MissionOverLimitItemIds")]
		public System.Collections.Generic.List<long> missionOverLimitItemIds {
			get { return _missionOverLimitItemIds; }
			set { _missionOverLimitItemIds = value; }
		}
		/// <summary>Nest Destroy Ability Reward  When Ability  doesn't need to get more , this item are not used.</summary>
		[JsonProperty ("DestroyOverLimitItemIds")]
		public System.Collections.Generic.List<long> destroyOverLimitItemIds {
			get { return _destroyOverLimitItemIds; }
			set { _destroyOverLimitItemIds = value; }
		}
		/// <summary>Did a Level Up Happen</summary>
		[JsonProperty ("PlayerOverLevelUp")]
		public bool IsOverLevelUp {
			get { return _playerOverLevelUp; }
			set { _playerOverLevelUp = value; }
		}
	}

	/// <summary>
	/// Wraps the PvP confirmation array read from "KaijuDatas"; despite the field name _userKaijus,
	/// its entries are PvpConfirmResult wrappers, not UserKaiju models.
	/// </summary>
	public class PvpConfirmList {
		private PvpConfirmResult[] _userKaijus;
		/// <summary>Kaiju</summary>
		[JsonProperty ("KaijuDatas")]
		public PvpConfirmResult[] KaijuDatas {
			get { return _userKaijus; }
			set { _userKaijus = value; }
		}
	}

	/// <summary>
	/// One confirmed PvP entry. It carries both the id in userKaijuId and a full UserKaiju object,
	/// and nothing here keeps the two in agreement.
	/// </summary>
	public class PvpConfirmResult {
		private long _userKaijuId;
		private Ixvorio.GProject.Client.Models.UserKaiju _userKaiju;
		private Ixvorio.GProject.Client.Models.UserKaijuSkillLevel[] _userKaijuSkillLevels;
		/// <summary>
		/// Defaults to 0 when "Position" is absent, so a missing key and an explicit 0 cannot be
		/// told apart after reading.
		/// </summary>
		private int _position;
		/// <summary>PVPに編成する怪獣のID</summary>
		[JsonProperty ("UserKaijuId")]
		public long userKaijuId {
			get { return _userKaijuId; }
			set { _userKaijuId = value; }
		}
		/// <summary>Kaiju</summary>
		[JsonProperty ("UserKaiju")]
		public Ixvorio.GProject.Client.Models.UserKaiju userKaiju {
			get { return _userKaiju; }
			set { _userKaiju = value; }
		}
		/// <summary>Kaiju Status</summary>
		[JsonProperty ("UserKaijuSkillLevel")]
		public Ixvorio.GProject.Client.Models.UserKaijuSkillLevel[] userKaijuSkillLevel {
			get { return _userKaijuSkillLevels; }
			set { _userKaijuSkillLevels = value; }
		}
		/// <summary>ポジション</summary>
		[JsonProperty ("Position")]
		public int position {
			get { return _position; }
			set { _position = value; }
		}
	}

	/// <summary>
	/// Reads its array from "Friends", the same key RecommendUsersResult uses, so a body of that
	/// shape parses into either class; only the element type differs.
	/// </summary>
	public class PvpMatchingUserList {
		private PvpMatchingUserResult[] _userList;
		/// <summary>Target Users for PVP</summary>
		[JsonProperty ("Friends")]
		public PvpMatchingUserResult[] Friends {
			get { return _userList; }
			set { _userList = value; }
		}
	}

	/// <summary>
	/// Holds one PvP opponent. Its first six fields match RecommendUserResult key for key, and the
	/// rest add attack and defence win/loss counts, party points, a list update time and a battled
	/// flag. The view id property is UserViewId here but userViewId there, and both read the key
	/// "UserViewId".
	/// </summary>
	public class PvpMatchingUserResult {
		private Ixvorio.GProject.Client.Models.User _user;
		/// <summary>
		/// Json.NET parses the JSON date string into this DateTime; when the key is missing it
		/// stays DateTime.MinValue, which callers can test for.
		/// </summary>
		private System.DateTime _missionLimitTime;
		private long _kaijuFavoriteId;
		private Ixvorio.GProject.Client.Models.UserKaiju _kaijuFavoriteData;
		private Ixvorio.GProject.Client.Models.UserKaijuSkillLevel[] _kaijuSkillLevel;
		private long _userViewId;
		private int _partyPoint;
		private int _winCount;
		private int _loseCount;
		private int _defenceWinCount;
		private int _defenceLoseCount;
		private System.DateTime _listUpdateTime;
		private bool _isBattled;
		/// <summary>Opponent User Information</summary>
		[JsonProperty ("User")]
		public Ixvorio.GProject.Client.Models.User user {
			get { return _user; }
			set { _user = value; }
		}
		/// <summary>
		/// Read from "MissionLimitTime"; it follows the same DateTime rules as the field above.
		/// </summary>
		[JsonProperty ("MissionLimitTime")]
		public System.DateTime missionLimitTime {
			get { return _missionLimitTime; }
			set { _missionLimitTime = value; }
		}
		/// <summary>Strongest Kaiju of Opponent</summary>
		[JsonProperty ("KaijuFavoriteId")]
		public long kaijuFavoriteId {
			get { return _kaijuFavoriteId; }
			set { _kaijuFavoriteId = value; }
		}
		/// <summary>Strongest Kaiju of Opponent</summary>
		[JsonProperty ("KaijuFavoriteData")]
		public Ixvorio.GProject.Client.Models.UserKaiju kaijuFavoriteData {
			get { return _kaijuFavoriteData; }
			set { _kaijuFavoriteData = value; }
		}
		/// <summary>Status of Opponent Strongest Kaiju</summary>
		[JsonProperty ("KaijuSkillLevel")]
		public Ixvorio.GProject.Client.Models.UserKaijuSkillLevel[] kaijuSkillLevel {
			get { return _kaijuSkillLevel; }
			set { _kaijuSkillLevel = value; }
		}
		/// <summary>Opponent User Id for View</summary>
		[JsonProperty ("UserViewId")]
		public long UserViewId {
			get { return _userViewId; }
			set { _userViewId = value; }
		}
		/// <summary>Opponent of PartyPoint</summary>
		[JsonProperty ("PartyPoint")]
		public int PartyPoint {
			get { return _partyPoint; }
			set { _partyPoint = value; }
		}
		/// <summary>Opponent wins, attack pvp</summary>
		[JsonProperty ("WinCount")]
		public int WinCount {
			get { return _winCount; }
			set { _winCount = value; }
		}
		/// <summary>Opponent losses, attack pvp</summary>
		[JsonProperty ("LoseCount")]
		public int LoseCount {
			get { return _loseCount; }
			set { _loseCount = value; }
		}
		/// <summary>Opponent wins, defense pvp</summary>
		[JsonProperty ("DefenceWinCount")]
		public int DefenceWinCount {
			get { return _defenceWinCount; }
			set { _defenceWinCount = value; }
		}
		/// <summary>Opponent losses, defense pvp</summary>
		[JsonProperty ("DefenceLoseCount")]
		public int DefenceLoseCount {
			get { return _defenceLoseCount; }
			set { _defenceLoseCount = value; }
		}
		/// <summary>Opponent ListUpdateTime</summary>
		[JsonProperty ("ListUpdateTime")]
		public System.DateTime ListUpdateTime {
			get { return _listUpdateTime; }
			set { _listUpdateTime = value; }
		}
		/// <summary>
		/// False both when "IsBattled" is false and when the key is absent.
		/// </summary>
		[JsonProperty ("IsBattled")]
		public bool IsBattled {
			get { return _isBattled; }
			set { _isBattled = value; }
		}
	}

	/// <summary>
	/// Login bonus response. Per the existing note, User holds only the fields the grant may
	/// change, so members the server leaves out come back null or 0 rather than the user's real
	/// values.
	/// </summary>
	public class GetLoginBonusResult {
		private Ixvorio.GProject.Client.Models.User _user;
		private System.Collections.Generic.List<long> _overLimitItemIds;
		/// <summary>ユーザー情報 獲得により変化の可能性のある項目のみが対象</summary>
		[JsonProperty ("User")]
		public Ixvorio.GProject.Client.Models.User user {
			get { return _user; }
			set { _user = value; }
		}
		/// <summary>付与上限を超えた場合のアイテムIDリスト</summary>
		[JsonProperty ("OverLimitItemIds")]
		public System.Collections.Generic.List<long> overLimitItemIds {
			get { return _overLimitItemIds; }
			set { _overLimitItemIds = value; }
		}
	}

	/// <summary>
	/// Same "Friends" key and wrapper shape as PvpMatchingUserList, but with the shorter
	/// RecommendUserResult entries.
	/// </summary>
	public class RecommendUsersResult {
		private RecommendUserResult[] _userList;
		/// <summary>Target Users for PVP</summary>
		[JsonProperty ("Friends")]
		public RecommendUserResult[] Friends {
			get { return _userList; }
			set { _userList = value; }
		}
	}

	/// <summary>
	/// Holds one recommended user with the six opponent fields shared with PvpMatchingUserResult,
	/// read from identical keys.
	/// </summary>
	public class RecommendUserResult {
		private Ixvorio.GProject.Client.Models.User _user;
		private System.DateTime _missionLimitTime;
		private long _kaijuFavoriteId;
		private Ixvorio.GProject.Client.Models.UserKaiju _kaijuFavoriteData;
		private Ixvorio.GProject.Client.Models.UserKaijuSkillLevel[] _kaijuSkillLevel;
		private long _userViewId;
		/// <summary>Opponent User Information</summary>
		[JsonProperty ("User")]
		public Ixvorio.GProject.Client.Models.User user {
			get { return _user; }
			set { _user = value; }
		}
		[JsonProperty ("MissionLimitTime")]
		public System.DateTime missionLimitTime {
			get { return _missionLimitTime; }
			set { _missionLimitTime = value; }
		}
		/// <summary>Strongest Kaiju of Opponent</summary>
		[JsonProperty ("KaijuFavoriteId")]
		public long kaijuFavoriteId {
			get { return _kaijuFavoriteId; }
			set { _kaijuFavoriteId = value; }
		}
		/// <summary>Strongest Kaiju of Opponent</summary>
		[JsonProperty ("KaijuFavoriteData")]
		public Ixvorio.GProject.Client.Models.UserKaiju kaijuFavoriteData {
			get { return _kaijuFavoriteData; }
			set { _kaijuFavoriteData = value; }
		}
		/// <summary>Status of Opponent Strongest Kaiju</summary>
		[JsonProperty ("KaijuSkillLevel")]
		public Ixvorio.GProject.Client.Models.UserKaijuSkillLevel[] kaijuSkillLevel {
			get { return _kaijuSkillLevel; }
			set { _kaijuSkillLevel = value; }
		}
		/// <summary>Opponent User Id for View</summary>
		[JsonProperty ("UserViewId")]
		public long userViewId {
			get { return _userViewId; }
			set { _userViewId = value; }
		}
	}

	/// <summary>
	/// Gacha draw result. itemList is read as a JSON array of objects, each turned into its own
	/// string-to-long dictionary, so one entry per object keeps its own keys and a missing
	/// "ItemList" leaves the list null.
	/// </summary>
	public class GachaWithItemResult {
		private System.Collections.Generic.List<System.Collections.Generic.Dictionary<string , long>> _itemList;
		private Ixvorio.GProject.Client.Models.UserKaiju[] _userKaijuList;
		private long _rewardGroupMasterId;
		/// <summary>
		/// Same key and meaning as the over-limit lists on the login bonus and PvP results, so
		/// shared handling can work from any of them.
		/// </summary>
		private System.Collections.Generic.List<long> _overLimitItemIds;
		/// <summary>Item</summary>
		[JsonProperty ("ItemList")]
		public System.Collections.Generic.List<System.Collections.Generic.Dictionary<string , long>> itemList {
			get { return _itemList; }
			set { _itemList = value; }
		}
		/// <summary>怪獣情報</summary>
		[JsonProperty ("UserKaijuList")]
		public Ixvorio.GProject.Client.Models.UserKaiju[] userKaijuList {
			get { return _userKaijuList; }
			set { _userKaijuList = value; }
		}
		/// <summary>GachaRewardGroupMaseterId</summary>
		[JsonProperty ("RewardGroupMasterId")]
		public long rewardGroupMasterId {
			get { return _rewardGroupMasterId; }
			set { _rewardGroupMasterId = value; }
		}
		/// <summary>付与上限を超えた場合のアイテムIDリスト</summary>
		[JsonProperty ("OverLimitItemIds")]
		public System.Collections.Generic.List<long> overLimitItemIds {
			get { return _overLimitItemIds; }
			set { _overLimitItemIds = value; }
		}
	}

	/// <summary>
	/// Shop listing with three independent master arrays; this class does not link entries across
	/// them, so any matching by id happens in the code that reads it.
	/// </summary>
	public class ShopItemList {
		private Ixvorio.GProject.Client.Models.PaymentItemMaster[] _paymentItemMasterList;
		private Ixvorio.GProject.Client.Models.ShopItemGroupMaster[] _shopItemGroupMasterList;
		private Ixvorio.GProject.Client.Models.ShopDisplayMaster[] _shopDisplayMasterList;
		/// <summary>PaymentItemMaster</summary>
		[JsonProperty ("PaymentItemMaster")]
		public Ixvorio.GProject.Client.Models.PaymentItemMaster[] PaymentItemMasterList {
			get { return _paymentItemMasterList; }
			set { _paymentItemMasterList = value; }
		}
		/// <summary>ShopItemGroupMaster</summary>
		[JsonProperty ("ShopItemGroupMaster")]
		public Ixvorio.GProject.Client.Models.ShopItemGroupMaster[] ShopItemGroupMaster {
			get { return _shopItemGroupMasterList; }
			set { _shopItemGroupMasterList = value; }
		}
		/// <summary>ShopDisplayMaster</summary>
		[JsonProperty ("ShopDisplayMaster")]
		public Ixvorio.GProject.Client.Models.ShopDisplayMaster[] ShopDisplayMaster {
			get { return _shopDisplayMasterList; }
			set { _shopDisplayMasterList = value; }
		}
	}

	/// <summary>
	/// Has no members, so under default settings Json.NET writes it as an empty object and ignores
	/// every key when reading into it.
	/// </summary>
	public class FriendSearchOption {
	}

}
