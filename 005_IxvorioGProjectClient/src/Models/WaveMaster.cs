/*
 * Describes one wave row in a wave group, pointing at an enemy group with a weight; protobuf tags
 * and JSON keys identify the fields.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract]
	public class WaveMaster
	{
		[JsonProperty(PropertyName = "wave_master_id")]
		[ProtoMember(1)]
		public long WaveMasterId { get; set; }

		[ProtoMember(2)]
		[JsonProperty(PropertyName = "wave_group_id")]
		public long WaveGroupId { get; set; }

		[ProtoMember(3)]
		[JsonProperty(PropertyName = "wave")]
		public int Wave { get; set; }

		/// <summary>
		/// The JSON key isFront is camelCase unlike its neighbours and must match exactly; the
		/// value is an sbyte, not a bool.
		/// </summary>
		[ProtoMember(4)]
		[JsonProperty(PropertyName = "isFront")]
		public sbyte IsFront { get; set; }

		[JsonProperty(PropertyName = "wave_enemy_max")]
		[ProtoMember(5)]
		public int WaveEnemyMax { get; set; }

		[JsonProperty(PropertyName = "enemy_group_id")]
		[ProtoMember(6)]
		public long EnemyGroupId { get; set; }

		[ProtoMember(7)]
		[JsonProperty(PropertyName = "weight")]
		public int Weight { get; set; }
	}
}
