/*
 * Pairs a user ID with a user view ID under protobuf tags 1 and 2.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract]
	public class UserView
	{
		[ProtoMember(1)]
		[JsonProperty(PropertyName = "user_id")]
		public long UserId { get; set; }

		[JsonProperty(PropertyName = "user_view_id")]
		[ProtoMember(2)]
		public long UserViewId { get; set; }
	}
}
