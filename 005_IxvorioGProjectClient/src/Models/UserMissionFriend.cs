/*
 * Carries one user and friend record with a time limit for JSON and protobuf. JSON reads it by the
 * snake_case keys and protobuf by the numbered tags.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract()]
	public class UserMissionFriend 
	{
	
		[JsonProperty(PropertyName = "user_id")]
		[ProtoMember(1)]
		public long UserId {get; set; }
		
		[ProtoMember(2)]
		[JsonProperty(PropertyName = "friend_user_id")]
		public long FriendUserId {get; set; }
		
		[JsonProperty(PropertyName = "limit_time")]
		[ProtoMember(3)]
		public DateTime LimitTime {get; set; }


	}
	
}
