/*
 * Holds a user's overall win and lose counts with no date field. The counts are bound to JSON keys
 * and protobuf tags 1 to 3.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract()]
	public class UserPvpDefenceHistory 
	{
	
		[ProtoMember(1)]
		[JsonProperty(PropertyName = "user_id")]
		public long UserId {get; set; }
		
		[JsonProperty(PropertyName = "win_count")]
		[ProtoMember(2)]
		public int WinCount {get; set; }
		
		[JsonProperty(PropertyName = "lose_count")]
		[ProtoMember(3)]
		public int LoseCount {get; set; }
	}
}
