/*
 * Holds one user's PvP state as a single flat record. It has the pvp master and matching group,
 * the target user and their defence deck id, party points for both sides, and the target's total
 * Kaiju HP. It also has six of the user's own Kaiju ids in fixed slots, a status code, a start log
 * id and an update time. JSON reads it by snake_case keys and protobuf by tags 1 to 17.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract()]
	public class UserPvp 
	{
	
		[JsonProperty(PropertyName = "user_id")]
		[ProtoMember(1)]
		public long UserId {get; set; }
		
		[ProtoMember(2)]
		[JsonProperty(PropertyName = "pvp_master_id")]
		public long PvpMasterId {get; set; }
		
		[ProtoMember(3)]
		[JsonProperty(PropertyName = "pvp_matching_group")]
		public long PvpMatchingGroup {get; set; }
		
		[ProtoMember(4)]
		[JsonProperty(PropertyName = "target_user_id")]
		public long TargetUserId {get; set; }
		
		[ProtoMember(5)]
		[JsonProperty(PropertyName = "target_pvp_defence_deck_id")]
		public int TargetPvpDefenceDeckId {get; set; }
		
		[ProtoMember(6)]
		[JsonProperty(PropertyName = "party_point")]
		public int PartyPoint {get; set; }
		
		[JsonProperty(PropertyName = "target_party_point")]
		[ProtoMember(7)]
		public int TargetPartyPoint {get; set; }
		
		[JsonProperty(PropertyName = "target_kaiju_all_hp")]
		[ProtoMember(8)]
		public int TargetKaijuAllHp {get; set; }
		
		/// <summary>
		/// Slots 00 to 05 take tags 9 to 14 in order. PvpStatus and the fields after it already use
		/// tags 15 to 17, so a seventh slot would need tag 18 or higher rather than renumbering.
		/// </summary>
		[ProtoMember(9)]
		[JsonProperty(PropertyName = "user_kaiju_id_00")]
		public long UserKaijuId00 {get; set; }
		
		[JsonProperty(PropertyName = "user_kaiju_id_01")]
		[ProtoMember(10)]
		public long UserKaijuId01 {get; set; }
		
		[ProtoMember(11)]
		[JsonProperty(PropertyName = "user_kaiju_id_02")]
		public long UserKaijuId02 {get; set; }
		
		[JsonProperty(PropertyName = "user_kaiju_id_03")]
		[ProtoMember(12)]
		public long UserKaijuId03 {get; set; }
		
		[JsonProperty(PropertyName = "user_kaiju_id_04")]
		[ProtoMember(13)]
		public long UserKaijuId04 {get; set; }
		
		[JsonProperty(PropertyName = "user_kaiju_id_05")]
		[ProtoMember(14)]
		public long UserKaijuId05 {get; set; }
		
		[JsonProperty(PropertyName = "pvp_status")]
		[ProtoMember(15)]
		public int PvpStatus {get; set; }
		
		[JsonProperty(PropertyName = "user_pvp_start_log_id")]
		[ProtoMember(16)]
		public long UserPvpStartLogId {get; set; }
		
		[ProtoMember(17)]
		[JsonProperty(PropertyName = "updated")]
		public DateTime Updated {get; set; }
	}
}
