/*
 * Record mapping a comeback day number to a reward group id, read from JSON or protobuf.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class LoginComebackMaster
    {
        [JsonProperty("comeback_day")]
        [ProtoMember(1)]
        public long ComebackDay { get; set; }

        [JsonProperty("reward_group_master_id")]
        [ProtoMember(2)]
        public long RewardGroupMasterId { get; set; }
    }
}
