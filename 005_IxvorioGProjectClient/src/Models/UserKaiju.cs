/*
 * Holds one user-owned kaiju record: ids, rank, exp, level, creation time, six optional core slots
 * and awake values. Every property maps to a protobuf-net tag from 1 to 17 and to a snake_case
 * JSON name. The nested KaijuStatus enum names the positions of a status array.
 */
namespace Ixvorio.GProject.Client.Models
{
	[global::ProtoBuf.ProtoContract()]
	public class UserKaiju
	{
		private long userId;

		/// <summary>
		/// KaijuId is kept apart from the two master ids below. All three are long, and nothing in
		/// this class checks that they are set or consistent.
		/// </summary>
		private long kaijuId;

		private long kaijuMasterId;

		private long characterMasterId;

		/// <summary>
		/// Rank and Level are int while Exp is long. No setter clamps them or derives one from
		/// another, so any range rule lives with the caller.
		/// </summary>
		private int rank;

		private long exp;

		private int level;

		private global::System.DateTime created;

		/// <summary>
		/// Each core slot is a Nullable&lt;long&gt;, so an empty slot is null and stays distinct
		/// from a stored 0.
		/// </summary>
		private global::System.Nullable<long> core1;

		private global::System.Nullable<long> core2;

		private global::System.Nullable<long> core3;

		private global::System.Nullable<long> core4;

		private global::System.Nullable<long> core5;

		private global::System.Nullable<long> core6;

		private int awakeCount;

		private int firstSkillNum;

		private int awakeRank;

		/// <summary>
		/// Tag numbers and JSON names form the wire contract. Changing either stops existing
		/// payloads from filling this property, while renaming the C# property changes neither.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty(PropertyName = "user_id")]
		[global::ProtoBuf.ProtoMember(1)]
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

		[global::ProtoBuf.ProtoMember(2)]
		[global::Newtonsoft.Json.JsonProperty(PropertyName = "kaiju_id")]
		public long KaijuId
		{
			get
			{
				return kaijuId;
			}
			set
			{
				kaijuId = value;
			}
		}

		[global::Newtonsoft.Json.JsonProperty(PropertyName = "kaiju_master_id")]
		[global::ProtoBuf.ProtoMember(3)]
		public long KaijuMasterId
		{
			get
			{
				return kaijuMasterId;
			}
			set
			{
				kaijuMasterId = value;
			}
		}

		[global::ProtoBuf.ProtoMember(4)]
		[global::Newtonsoft.Json.JsonProperty(PropertyName = "character_master_id")]
		public long CharacterMasterId
		{
			get
			{
				return characterMasterId;
			}
			set
			{
				characterMasterId = value;
			}
		}

		[global::Newtonsoft.Json.JsonProperty(PropertyName = "rank")]
		[global::ProtoBuf.ProtoMember(5)]
		public int Rank
		{
			get
			{
				return rank;
			}
			set
			{
				rank = value;
			}
		}

		[global::ProtoBuf.ProtoMember(6)]
		[global::Newtonsoft.Json.JsonProperty(PropertyName = "exp")]
		public long Exp
		{
			get
			{
				return exp;
			}
			set
			{
				exp = value;
			}
		}

		[global::ProtoBuf.ProtoMember(7)]
		[global::Newtonsoft.Json.JsonProperty(PropertyName = "level")]
		public int Level
		{
			get
			{
				return level;
			}
			set
			{
				level = value;
			}
		}

		[global::ProtoBuf.ProtoMember(8)]
		[global::Newtonsoft.Json.JsonProperty(PropertyName = "created")]
		public global::System.DateTime Created
		{
			get
			{
				return created;
			}
			set
			{
				created = value;
			}
		}

		/// <summary>
		/// Tags 9 to 14 follow slot order from core_1 to core_6. A seventh slot would need a tag
		/// above 17, because 15 to 17 are already taken.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9)]
		[global::Newtonsoft.Json.JsonProperty(PropertyName = "core_1")]
		public global::System.Nullable<long> Core1
		{
			get
			{
				return core1;
			}
			set
			{
				core1 = value;
			}
		}

		[global::Newtonsoft.Json.JsonProperty(PropertyName = "core_2")]
		[global::ProtoBuf.ProtoMember(10)]
		public global::System.Nullable<long> Core2
		{
			get
			{
				return core2;
			}
			set
			{
				core2 = value;
			}
		}

		[global::ProtoBuf.ProtoMember(11)]
		[global::Newtonsoft.Json.JsonProperty(PropertyName = "core_3")]
		public global::System.Nullable<long> Core3
		{
			get
			{
				return core3;
			}
			set
			{
				core3 = value;
			}
		}

		[global::Newtonsoft.Json.JsonProperty(PropertyName = "core_4")]
		[global::ProtoBuf.ProtoMember(12)]
		public global::System.Nullable<long> Core4
		{
			get
			{
				return core4;
			}
			set
			{
				core4 = value;
			}
		}

		[global::ProtoBuf.ProtoMember(13)]
		[global::Newtonsoft.Json.JsonProperty(PropertyName = "core_5")]
		public global::System.Nullable<long> Core5
		{
			get
			{
				return core5;
			}
			set
			{
				core5 = value;
			}
		}

		[global::ProtoBuf.ProtoMember(14)]
		[global::Newtonsoft.Json.JsonProperty(PropertyName = "core_6")]
		public global::System.Nullable<long> Core6
		{
			get
			{
				return core6;
			}
			set
			{
				core6 = value;
			}
		}

		[global::Newtonsoft.Json.JsonProperty(PropertyName = "awake_count")]
		[global::ProtoBuf.ProtoMember(15)]
		public int AwakeCount
		{
			get
			{
				return awakeCount;
			}
			set
			{
				awakeCount = value;
			}
		}

		[global::Newtonsoft.Json.JsonProperty(PropertyName = "first_skill_num")]
		[global::ProtoBuf.ProtoMember(16)]
		public int FirstSkillNum
		{
			get
			{
				return firstSkillNum;
			}
			set
			{
				firstSkillNum = value;
			}
		}

		/// <summary>
		/// AwakeRank holds the highest tag, 17. The enum below has no serialization attributes and
		/// numbers its members from Hp = 0 to Avoid = 5, so reordering them shifts every index.
		/// </summary>
		[global::ProtoBuf.ProtoMember(17)]
		[global::Newtonsoft.Json.JsonProperty(PropertyName = "awake_rank")]
		public int AwakeRank
		{
			get
			{
				return awakeRank;
			}
			set
			{
				awakeRank = value;
			}
		}

		/// <summary>Indexes of the status array of SearchData.GetKaijuStatus.</summary>
		public enum KaijuStatus { Hp, Attack, Defense, Speed, Critical, Avoid }
	}
}
