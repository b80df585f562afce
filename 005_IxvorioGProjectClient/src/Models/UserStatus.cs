/*
 * Holds a user's running status record as one flat object that both protobuf-net and
 * Newtonsoft.Json can fill: tags 1 through 25 set the binary field numbers and the snake_case
 * names set the JSON keys. The class has no logic, so limits such as MaxSt or BoxLimit are only
 * stored values and nothing here checks counts against them. Renumbering or renaming any member
 * breaks reading payloads produced with the old tag or key.
 */
using System;
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract]
	public class UserStatus
	{
		[ProtoMember(1)]
		[JsonProperty(PropertyName = "user_id")]
		public long UserId { get; set; }

		/// <summary>
		/// St, MaxSt and OverSt are stored side by side with no relation enforced in code; the Pvp
		/// variants below follow the same three-field pattern.
		/// </summary>
		[ProtoMember(2)]
		[JsonProperty(PropertyName = "st")]
		public int St { get; set; }

		[ProtoMember(3)]
		[JsonProperty(PropertyName = "max_st")]
		public int MaxSt { get; set; }

		[ProtoMember(4)]
		[JsonProperty(PropertyName = "over_st")]
		public int OverSt { get; set; }

		[JsonProperty(PropertyName = "pvp_st")]
		[ProtoMember(5)]
		public int PvpSt { get; set; }

		[ProtoMember(6)]
		[JsonProperty(PropertyName = "max_pvp_st")]
		public int MaxPvpSt { get; set; }

		[ProtoMember(7)]
		[JsonProperty(PropertyName = "over_pvp_st")]
		public int OverPvpSt { get; set; }

		[ProtoMember(8)]
		[JsonProperty(PropertyName = "exp")]
		public long Exp { get; set; }

		[ProtoMember(9)]
		[JsonProperty(PropertyName = "over_exp")]
		public long OverExp { get; set; }

		[JsonProperty(PropertyName = "gold_point")]
		[ProtoMember(10)]
		public int GoldPoint { get; set; }

		/// <summary>
		/// Unlike the int time fields further down, this one is a DateTime and is encoded by each
		/// serializer's own DateTime handling.
		/// </summary>
		[ProtoMember(11)]
		[JsonProperty(PropertyName = "gold_point_sync_time")]
		public System.DateTime GoldPointSyncTime { get; set; }

		[JsonProperty(PropertyName = "money_point")]
		[ProtoMember(12)]
		public long MoneyPoint { get; set; }

		[ProtoMember(13)]
		[JsonProperty(PropertyName = "login_count")]
		public int LoginCount { get; set; }

		[ProtoMember(14)]
		[JsonProperty(PropertyName = "login_continuous_count")]
		public int LoginContinuousCount { get; set; }

		[ProtoMember(15)]
		[JsonProperty(PropertyName = "login_bonus_schedule_master_id")]
		public long LoginBonusScheduleMasterId { get; set; }

		[ProtoMember(16)]
		[JsonProperty(PropertyName = "login_bonus_count")]
		public int LoginBonusCount { get; set; }

		/// <summary>
		/// This and LastPvpStRecoverTime are plain ints rather than DateTime, so whatever unit they
		/// hold is left to the code that reads them.
		/// </summary>
		[ProtoMember(17)]
		[JsonProperty(PropertyName = "last_st_recover_time")]
		public int LastStRecoverTime { get; set; }

		[ProtoMember(18)]
		[JsonProperty(PropertyName = "last_pvp_st_recover_time")]
		public int LastPvpStRecoverTime { get; set; }

		[JsonProperty(PropertyName = "last_login_bonus_received")]
		[ProtoMember(19)]
		public int LastLoginBonusReceived { get; set; }

		[JsonProperty(PropertyName = "box_limit")]
		[ProtoMember(20)]
		public int BoxLimit { get; set; }

		[ProtoMember(21)]
		[JsonProperty(PropertyName = "box_limit_add")]
		public int BoxLimitAdd { get; set; }

		[JsonProperty(PropertyName = "friend_point")]
		[ProtoMember(22)]
		public long FriendPoint { get; set; }

		[ProtoMember(23)]
		[JsonProperty(PropertyName = "last_info_read")]
		public System.DateTime LastInfoRead { get; set; }

		[ProtoMember(24)]
		[JsonProperty(PropertyName = "tutorial_state")]
		public int TutorialState { get; set; }

		[JsonProperty(PropertyName = "invite_count")]
		[ProtoMember(25)]
		public int InviteCount { get; set; }
	}
}
