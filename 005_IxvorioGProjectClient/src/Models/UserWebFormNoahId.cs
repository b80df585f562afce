/*
 * Links a user ID to a NoahId, both longs, under protobuf tags 1 and 2.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract]
	public class UserWebFormNoahId
	{
		[JsonProperty(PropertyName = "user_id")]
		[ProtoMember(1)]
		public long UserId { get; set; }

		[ProtoMember(2)]
		[JsonProperty(PropertyName = "noah_id")]
		public long NoahId { get; set; }
	}
}
