/*
 * Maps a point master id to a reward group master id as a plain record. It can be read from JSON
 * by its snake_case keys or from protobuf by tags 1 and 2.
 */
using Newtonsoft.Json;
using ProtoBuf;
namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract]
	public class PointBonusMaster
	{
		private long pointMasterId;

		private long rewardGroupMasterId;

		[ProtoMember(1)]
		[JsonProperty(PropertyName = "point_master_id")]
		public long PointMasterId
		{
			get
			{
				return pointMasterId;
			}
			set
			{
				pointMasterId = value;
			}
		}

		[JsonProperty(PropertyName = "reward_group_master_id")]
		[ProtoMember(2)]
		public long RewardGroupMasterId
		{
			get
			{
				return rewardGroupMasterId;
			}
			set
			{
				rewardGroupMasterId = value;
			}
		}
	}
}
