/*
 * Record for one login bonus entry: its own id, a schedule id, a day count, a reward group id and
 * a day comment, as JSON or protobuf.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class LoginBonusMaster
    {
        [ProtoMember(1)]
        [JsonProperty("login_bonus_master_id")]
        public long LoginBonusMasterId { get; set; }

        [JsonProperty("login_bonus_schedule_master_id")]
        [ProtoMember(2)]
        public long LoginBonusScheduleMasterId { get; set; }

        /// <summary>
        /// Int, unlike the long id fields beside it; the JSON key is plural.
        /// </summary>
        [ProtoMember(3)]
        [JsonProperty("days")]
        public int Days { get; set; }

        [ProtoMember(4)]
        [JsonProperty("reward_group_master_id")]
        public long RewardGroupMasterId { get; set; }

        [ProtoMember(5)]
        [JsonProperty("day_comment")]
        public string DayComment { get; set; }
    }
}
