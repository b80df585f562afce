/*
 * Holds one user's win tally for one PvP master entry; the ProtoMember numbers fix the protobuf
 * field tags and the JsonProperty names fix the JSON keys.
 */
using System;
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract]
	public class UserPvpEventWins
	{
		[JsonProperty(PropertyName = "user_id")]
		[ProtoMember(1)]
		public long UserId { get; set; }

		[ProtoMember(2)]
		[JsonProperty(PropertyName = "pvp_master_id")]
		public long PvpMasterId { get; set; }

		[JsonProperty(PropertyName = "wins_count")]
		[ProtoMember(3)]
		public int WinsCount { get; set; }

		[ProtoMember(4)]
		[JsonProperty(PropertyName = "wins_max_count")]
		public int WinsMaxCount { get; set; }

		/// <summary>
		/// Updated is a DateTime, so each serializer applies its own DateTime encoding.
		/// </summary>
		[JsonProperty(PropertyName = "updated")]
		[ProtoMember(5)]
		public System.DateTime Updated { get; set; }
	}
}
