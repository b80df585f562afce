/*
 * Carries a user's PvP win and lose counts; renumbering tags 1 to 3 breaks reading previously
 * written protobuf data.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract]
	public class UserPvpHistory
	{
		[JsonProperty(PropertyName = "user_id")]
		[ProtoMember(1)]
		public long UserId { get; set; }

		[JsonProperty(PropertyName = "win_count")]
		[ProtoMember(2)]
		public int WinCount { get; set; }

		[JsonProperty(PropertyName = "lose_count")]
		[ProtoMember(3)]
		public int LoseCount { get; set; }
	}
}
