/*
 * Holds one power core entry for a user, with its id, master id, level and an integer IsSet value,
 * mapped to snake_case JSON keys and to protobuf fields 1 to 5.
 */
using Newtonsoft.Json;

using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract]
	public class UserPowerCore
	{
		private long userId;

		private long powerCoreId;

		private long powerCoreMasterId;

		private int level;

		private int isSet;

		[JsonProperty(PropertyName = "user_id")]
		[ProtoMember(1)]
		public long UserId
		{
			get => userId;
			set => userId = value;
		}

		[JsonProperty(PropertyName = "power_core_id")]
		[ProtoMember(2)]
		public long PowerCoreId
		{
			get => powerCoreId;
			set => powerCoreId = value;
		}

		[JsonProperty(PropertyName = "power_core_master_id")]
		[ProtoMember(3)]
		public long PowerCoreMasterId
		{
			get => powerCoreMasterId;
			set => powerCoreMasterId = value;
		}

		[JsonProperty(PropertyName = "level")]
		[ProtoMember(4)]
		public int Level
		{
			get => level;
			set => level = value;
		}

		/// <summary>
		/// Stored as an int, not a bool, so any integer value round-trips through JSON and protobuf
		/// unchanged.
		/// </summary>
		[JsonProperty(PropertyName = "is_set")]
		[ProtoMember(5)]
		public int IsSet
		{
			get => isSet;
			set => isSet = value;
		}
	}
}
