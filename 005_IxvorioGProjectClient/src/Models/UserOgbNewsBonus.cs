/*
 * Records a user id, a news master id and a creation time for JSON and protobuf exchange. Protobuf
 * matches the fields by tags 1 to 3, not by name.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract()]
	public class UserOgbNewsBonus 
	{
	
		[JsonProperty(PropertyName = "user_id")]
		[ProtoMember(1)]
		public long UserId {get; set; }
		
		[JsonProperty(PropertyName = "news_master_id")]
		[ProtoMember(2)]
		public int NewsMasterId {get; set; }
		
		[JsonProperty(PropertyName = "created")]
		[ProtoMember(3)]
		public DateTime Created {get; set; }


	}
	
}
