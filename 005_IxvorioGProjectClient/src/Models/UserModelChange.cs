/*
 * Holds a user id, an integer Password and Created and Expired timestamps, mapped to snake_case
 * JSON keys and protobuf tags 1 to 4. Those tags must stay fixed for data already written to read
 * back.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract()]
	public class UserModelChange 
	{
	
		[JsonProperty(PropertyName = "user_id")]
		[ProtoMember(1)]
		public long UserId {get; set; }
		
		[JsonProperty(PropertyName = "password")]
		[ProtoMember(2)]
		public int Password {get; set; }
		
		[JsonProperty(PropertyName = "created")]
		[ProtoMember(3)]
		public DateTime Created {get; set; }
		
		[JsonProperty(PropertyName = "expired")]
		[ProtoMember(4)]
		public DateTime Expired {get; set; }
	}
}
