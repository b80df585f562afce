/*
 * Record for a login bonus schedule with a reward group id, optional start and end times, and an
 * over-days comment, as JSON or protobuf.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class LoginBonusScheduleMaster
    {
        [JsonProperty("login_bonus_schedule_master_id")]
        [ProtoMember(1)]
        public long LoginBonusScheduleMasterId { get; set; }

        [JsonProperty("reward_group_master_id")]
        [ProtoMember(2)]
        public long RewardGroupMasterId { get; set; }

        /// <summary>
        /// Nullable: either bound may be absent and then stays null instead of DateTime.MinValue.
        /// </summary>
        [JsonProperty("start_time")]
        [ProtoMember(3)]
        public DateTime? StartTime { get; set; }

        [JsonProperty("end_time")]
        [ProtoMember(4)]
        public DateTime? EndTime { get; set; }

        [ProtoMember(5)]
        [JsonProperty("over_days_comment")]
        public string OverDaysComment { get; set; }
    }
}
