/*
 * Record mapping a day number to a reward group id for elapse login bonuses, via JSON or protobuf.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class LoginBonusElapseMaster
    {
        [ProtoMember(1)]
        [JsonProperty("day")]
        public long Day { get; set; }

        [ProtoMember(2)]
        [JsonProperty("reward_group_master_id")]
        public long RewardGroupMasterId { get; set; }
    }
}
