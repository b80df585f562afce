/*
 * Record placing a reward group in a drop group with a weight, keyed by its own id, via JSON or
 * protobuf.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class MissionDropMaster
    {
        [ProtoMember(1)]
        [JsonProperty("mission_drop_master_id")]
        public long MissionDropMasterId { get; set; }

        [JsonProperty("drop_group_id")]
        [ProtoMember(2)]
        public long DropGroupId { get; set; }

        [JsonProperty("reward_group_master_id")]
        [ProtoMember(3)]
        public long RewardGroupMasterId { get; set; }

        /// <summary>
        /// Int weight, while every id field here is long.
        /// </summary>
        [JsonProperty("weight")]
        [ProtoMember(4)]
        public int Weight { get; set; }
    }
}
