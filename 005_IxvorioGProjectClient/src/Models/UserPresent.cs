/*
 * Describes one present row: the owning user, a long present id, a reward group master id and a
 * limit time. It is serialized through JSON keys and protobuf tags 1 to 4.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract()]
	public class UserPresent 
	{
	
		[ProtoMember(1)]
		[JsonProperty(PropertyName = "user_id")]
		public long UserId {get; set; }
		
		[ProtoMember(2)]
		[JsonProperty(PropertyName = "present_id")]
		public long PresentId {get; set; }
		
		[JsonProperty(PropertyName = "reward_group_master_id")]
		[ProtoMember(3)]
		public long RewardGroupMasterId {get; set; }
		
		[JsonProperty(PropertyName = "limit_time")]
		[ProtoMember(4)]
		public DateTime LimitTime {get; set; }
	}
}
