/*
 * Record mapping a beginner login bonus day number to a reward group id, for JSON or protobuf.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class LoginBonusBeginnerMaster
    {
        [ProtoMember(1)]
        [JsonProperty("day")]
        public long Day { get; set; }

        [JsonProperty("reward_group_master_id")]
        [ProtoMember(2)]
        public long RewardGroupMasterId { get; set; }
    }
}
