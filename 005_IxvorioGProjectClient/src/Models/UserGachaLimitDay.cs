/*
 * Holds one record tying a user id and a gacha master id to a roll date and an int count.
 * protobuf-net maps the fields by tags 1 to 4 and Newtonsoft.Json by the snake_case names, so both
 * formats fill the same fields.
 */
namespace Ixvorio.GProject.Client.Models
{
	[global::ProtoBuf.ProtoContract()]
	public class UserGachaLimitDay
	{
		private long userId;

		private int gachaMasterId;

		private global::System.DateTime rollDate;

		private int count;

		/// <summary>
		/// The tag numbers fix the binary layout, so renumbering a member breaks data already
		/// written with the old tags.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1)]
		[global::Newtonsoft.Json.JsonProperty(PropertyName = "user_id")]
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

		[global::Newtonsoft.Json.JsonProperty(PropertyName = "gacha_master_id")]
		[global::ProtoBuf.ProtoMember(2)]
		public int GachaMasterId
		{
			get
			{
				return gachaMasterId;
			}
			set
			{
				gachaMasterId = value;
			}
		}

		[global::Newtonsoft.Json.JsonProperty(PropertyName = "roll_date")]
		[global::ProtoBuf.ProtoMember(3)]
		public global::System.DateTime RollDate
		{
			get
			{
				return rollDate;
			}
			set
			{
				rollDate = value;
			}
		}

		[global::ProtoBuf.ProtoMember(4)]
		[global::Newtonsoft.Json.JsonProperty(PropertyName = "count")]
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
