/*
 * Keeps one user's win and lose counts for a given PvpDate, using JSON keys and protobuf tags 1 to
 * 4. It has the same shape as UserPvpDefenceDayHistory.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract()]
	public class UserPvpDayHistory 
	{
	
		[JsonProperty(PropertyName = "user_id")]
		[ProtoMember(1)]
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
