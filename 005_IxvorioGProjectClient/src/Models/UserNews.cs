/*
 * Holds a user id, news id string and count, mapped to snake_case JSON keys and to protobuf fields
 * 1 to 3.
 */
using Newtonsoft.Json;

using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
	/// <summary>
	/// Protobuf encodes by member number, so changing these numbers breaks data encoded earlier.
	/// </summary>
	[ProtoContract]
	public class UserNews
	{
		private long userId;

		private string userNewsId;

		private int count;

		[JsonProperty(PropertyName = "user_id")]
		[ProtoMember(1)]
		public long UserId
		{
			get
			{
				return userId;
			}
			set
			{
				userId = value;
			}
		}

		[JsonProperty(PropertyName = "user_news_id")]
		[ProtoMember(2)]
		public string UserNewsId
		{
			get
			{
				return userNewsId;
			}
			set
			{
				userNewsId = value;
			}
		}

		[JsonProperty(PropertyName = "count")]
		[ProtoMember(3)]
		public int Count
		{
			get
			{
				return count;
			}
			set
			{
				count = value;
			}
		}
	}
}
