/*
 * Stores a user id, a PvpDate and win and lose counts under the same JSON keys and protobuf tags
 * as UserPvpDayHistory. Only the target type tells the two apart when reading data.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract()]
	public class UserPvpDefenceDayHistory 
	{
	
		[ProtoMember(1)]
		[JsonProperty(PropertyName = "user_id")]
		public long UserId {get; set; }
		
		[JsonProperty(PropertyName = "pvp_date")]
		[ProtoMember(2)]
		public DateTime PvpDate {get; set; }
		
		[JsonProperty(PropertyName = "win_count")]
		[ProtoMember(3)]
		public int WinCount {get; set; }
		
		[JsonProperty(PropertyName = "lose_count")]
		[ProtoMember(4)]
		public int LoseCount {get; set; }
	}
}
