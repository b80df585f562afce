/*
 * Defines three plain data records that can be serialized both by protobuf-net and by Json.NET: a
 * device binding, an enemy master row and an event keyword master row. Each property is a plain
 * get/set over a private backing field, with no validation or derived values. Each property has
 * two wire identities: a ProtoMember tag number for the binary format and a JsonProperty name for
 * JSON. The C# property names can change freely, but changing a tag or a JSON name breaks
 * compatibility with data already written in that format.
 */
using System;
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
	/// <summary>
	/// Its tags run 1 to 13 in declaration order. Any value, including null strings or negative
	/// ids, is stored as given.
	/// </summary>
	[ProtoContract]
	public class Device
	{
		private long _deviceId;

		private string _encedUid;

		private string _authCode;

		private long _userId;

		private string _ua;

		private string _email;

		private string _pushKey;

		private string _deviceType;

		private string _lastloginClient;

		/// <summary>
		/// Nullable, so an absent or unset last login stays null rather than becoming a default
		/// date.
		/// </summary>
		private DateTime? _lastlogin;

		/// <summary>
		/// Not nullable, so input without a created value leaves it at default(DateTime), which is
		/// DateTime.MinValue, rather than null.
		/// </summary>
		private DateTime _created;

		/// <summary>
		/// Nullable like _lastlogin, so a missing rebind time is null.
		/// </summary>
		private DateTime? _rebindTime;

		/// <summary>
		/// Nullable, unlike _userId, which falls back to 0 when not supplied.
		/// </summary>
		private long? _oldUserId;

		/// <summary>
		/// Tag 1 and the key "device_id" are what the two serializers match on, so keep them fixed
		/// even if the property is renamed.
		/// </summary>
		[ProtoMember(1)]
		[JsonProperty(PropertyName = "device_id")]
		public long DeviceId
		{
			get
			{
				return _deviceId;
			}
			set
			{
				_deviceId = value;
			}
		}

		[ProtoMember(2)]
		[JsonProperty(PropertyName = "enced_uid")]
		public string EncedUid
		{
			get
			{
				return _encedUid;
			}
			set
			{
				_encedUid = value;
			}
		}

		[ProtoMember(3)]
		[JsonProperty(PropertyName = "auth_code")]
		public string AuthCode
		{
			get
			{
				return _authCode;
			}
			set
			{
				_authCode = value;
			}
		}

		[ProtoMember(4)]
		[JsonProperty(PropertyName = "user_id")]
		public long UserId
		{
			get
			{
				return _userId;
			}
			set
			{
				_userId = value;
			}
		}

		[ProtoMember(5)]
		[JsonProperty(PropertyName = "ua")]
		public string Ua
		{
			get
			{
				return _ua;
			}
			set
			{
				_ua = value;
			}
		}

		[ProtoMember(6)]
		[JsonProperty(PropertyName = "email")]
		public string Email
		{
			get
			{
				return _email;
			}
			set
			{
				_email = value;
			}
		}

		[ProtoMember(7)]
		[JsonProperty(PropertyName = "push_key")]
		public string PushKey
		{
			get
			{
				return _pushKey;
			}
			set
			{
				_pushKey = value;
			}
		}

		[ProtoMember(8)]
		[JsonProperty(PropertyName = "device_type")]
		public string DeviceType
		{
			get
			{
				return _deviceType;
			}
			set
			{
				_deviceType = value;
			}
		}

		[ProtoMember(9)]
		[JsonProperty(PropertyName = "lastlogin_client")]
		public string LastloginClient
		{
			get
			{
				return _lastloginClient;
			}
			set
			{
				_lastloginClient = value;
			}
		}

		/// <summary>
		/// The JSON key is "lastlogin" with no underscore, while tag 9 uses "lastlogin_client";
		/// both spellings must stay as written to match existing payloads.
		/// </summary>
		[ProtoMember(10)]
		[JsonProperty(PropertyName = "lastlogin")]
		public DateTime? Lastlogin
		{
			get
			{
				return _lastlogin;
			}
			set
			{
				_lastlogin = value;
			}
		}

		[ProtoMember(11)]
		[JsonProperty(PropertyName = "created")]
		public DateTime Created
		{
			get
			{
				return _created;
			}
			set
			{
				_created = value;
			}
		}

		[ProtoMember(12)]
		[JsonProperty(PropertyName = "rebind_time")]
		public DateTime? RebindTime
		{
			get
			{
				return _rebindTime;
			}
			set
			{
				_rebindTime = value;
			}
		}

		/// <summary>
		/// Tag 13 is the highest tag in Device, so a new member needs an unused number such as 14.
		/// </summary>
		[ProtoMember(13)]
		[JsonProperty(PropertyName = "old_user_id")]
		public long? OldUserId
		{
			get
			{
				return _oldUserId;
			}
			set
			{
				_oldUserId = value;
			}
		}
	}

	/// <summary>
	/// The id fields are long and the remaining numeric fields are int. Tags run 1 to 12 with no
	/// gaps.
	/// </summary>
	[ProtoContract]
	public class EnemyMaster
	{
		private long _enemyMasterId;
		private long _enemyGroupId;
		private long _kaijuMasterId;
		private int _level;
		private long _characterMasterId;
		/// <summary>
		/// The three weight fields are plain ints; nothing in this class sums them, bounds them or
		/// rejects zero or negative values.
		/// </summary>
		private int _weight;
		private int _goldPointWeight;
		private int _stWeight;
		/// <summary>
		/// Held as an int rather than a bool, so any integer value passes through unchanged.
		/// </summary>
		private int _isBoss;
		private int _targettingType;
		private int _expMonster;
		private int _moneyPoint;

		[ProtoMember(1)]
		[JsonProperty(PropertyName = "enemy_master_id")]
		public long EnemyMasterId
		{
			get
			{
				return _enemyMasterId;
			}
			set
			{
				_enemyMasterId = value;
			}
		}

		[ProtoMember(2)]
		[JsonProperty(PropertyName = "enemy_group_id")]
		public long EnemyGroupId
		{
			get
			{
				return _enemyGroupId;
			}
			set
			{
				_enemyGroupId = value;
			}
		}

		[ProtoMember(3)]
		[JsonProperty(PropertyName = "kaiju_master_id")]
		public long KaijuMasterId
		{
			get
			{
				return _kaijuMasterId;
			}
			set
			{
				_kaijuMasterId = value;
			}
		}

		[ProtoMember(4)]
		[JsonProperty(PropertyName = "level")]
		public int Level
		{
			get
			{
				return _level;
			}
			set
			{
				_level = value;
			}
		}

		[ProtoMember(5)]
		[JsonProperty(PropertyName = "character_master_id")]
		public long CharacterMasterId
		{
			get
			{
				return _characterMasterId;
			}
			set
			{
				_characterMasterId = value;
			}
		}

		[ProtoMember(6)]
		[JsonProperty(PropertyName = "weight")]
		public int Weight
		{
			get
			{
				return _weight;
			}
			set
			{
				_weight = value;
			}
		}

		[ProtoMember(7)]
		[JsonProperty(PropertyName = "gold_point_weight")]
		public int GoldPointWeight
		{
			get
			{
				return _goldPointWeight;
			}
			set
			{
				_goldPointWeight = value;
			}
		}

		[ProtoMember(8)]
		[JsonProperty(PropertyName = "st_weight")]
		public int StWeight
		{
			get
			{
				return _stWeight;
			}
			set
			{
				_stWeight = value;
			}
		}

		/// <summary>
		/// The JSON key is camel-case "isBoss" rather than snake case like its neighbours, and
		/// serialized output uses exactly that spelling.
		/// </summary>
		[ProtoMember(9)]
		[JsonProperty(PropertyName = "isBoss")]
		public int IsBoss
		{
			get
			{
				return _isBoss;
			}
			set
			{
				_isBoss = value;
			}
		}

		[ProtoMember(10)]
		[JsonProperty(PropertyName = "targetting_type")]
		public int TargettingType
		{
			get
			{
				return _targettingType;
			}
			set
			{
				_targettingType = value;
			}
		}

		[ProtoMember(11)]
		[JsonProperty(PropertyName = "exp_monster")]
		public int ExpMonster
		{
			get
			{
				return _expMonster;
			}
			set
			{
				_expMonster = value;
			}
		}

		[ProtoMember(12)]
		[JsonProperty(PropertyName = "money_point")]
		public int MoneyPoint
		{
			get
			{
				return _moneyPoint;
			}
			set
			{
				_moneyPoint = value;
			}
		}
	}

	/// <summary>
	/// イベントキーワードを表す。
	/// </summary>
	[ProtoContract]
	public class EventKeywordMaster
	{

		/// <summary>
		/// Tags 1 to 8 follow declaration order, with the three ids first and the two times last.
		/// </summary>
		private long _eventKeywordMasterId;
		private long _keyWordItemMasterId;
		private long _rewardGroupMasterId;
		private string _eventName;
		private string _description;
		private string _banner;
		/// <summary>
		/// Both bounds are nullable and independent; this class does not check that the start
		/// precedes the end, and either may be null.
		/// </summary>
		private DateTime? _startTime;
		private DateTime? _endTime;

		[ProtoMember(1)]
		[JsonProperty(PropertyName = "event_keyword_master_id")]
		public long EventKeywordMasterId
		{
			get
			{
				return _eventKeywordMasterId;
			}
			set
			{
				_eventKeywordMasterId = value;
			}
		}

		[ProtoMember(2)]
		[JsonProperty(PropertyName = "key_word_item_master_id")]
		public long KeyWordItemMasterId
		{
			get
			{
				return _keyWordItemMasterId;
			}
			set
			{
				_keyWordItemMasterId = value;
			}
		}

		[ProtoMember(3)]
		[JsonProperty(PropertyName = "reward_group_master_id")]
		public long RewardGroupMasterId
		{
			get
			{
				return _rewardGroupMasterId;
			}
			set
			{
				_rewardGroupMasterId = value;
			}
		}

		[ProtoMember(4)]
		[JsonProperty(PropertyName = "event_name")]
		public string EventName
		{
			get
			{
				return _eventName;
			}
			set
			{
				_eventName = value;
			}
		}

		[ProtoMember(5)]
		[JsonProperty(PropertyName = "description")]
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		[ProtoMember(6)]
		[JsonProperty(PropertyName = "banner")]
		public string Banner
		{
			get
			{
				return _banner;
			}
			set
			{
				_banner = value;
			}
		}

		/// <summary>
		/// Tag 7 and tag 8 carry the start and end times; as nullable values, they are null when
		/// the input omits them.
		/// </summary>
		[ProtoMember(7)]
		[JsonProperty(PropertyName = "start_time")]
		public DateTime? StartTime
		{
			get
			{
				return _startTime;
			}
			set
			{
				_startTime = value;
			}
		}

		[ProtoMember(8)]
		[JsonProperty(PropertyName = "end_time")]
		public DateTime? EndTime
		{
			get
			{
				return _endTime;
			}
			set
			{
				_endTime = value;
			}
		}
	}
}
