namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// 討伐ルートドロップマスター.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class DestroyModeDropMaster
    {
        /// <summary>
        /// 討伐ルートドロップマスターID.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        [global::Newtonsoft.Json.JsonProperty("destroy_mode_drop_master_id")]
        public long DestroyModeDropMasterId { get; set; }

        /// <summary>
        /// ドロップグループID.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        [global::Newtonsoft.Json.JsonProperty("drop_group_id")]
        public long DropGroupId { get; set; }

        /// <summary>
        /// 討伐ルートランクマスターID.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        [global::Newtonsoft.Json.JsonProperty("destroy_mode_rank_master_id")]
        public int DestroyModeRankMasterId { get; set; }

        /// <summary>
        /// 報酬グループマスターID.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        [global::Newtonsoft.Json.JsonProperty("reward_group_master_id")]
        public long RewardGroupMasterId { get; set; }

        /// <summary>
        /// 重み.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5)]
        [global::Newtonsoft.Json.JsonProperty("weight")]
        public int Weight { get; set; }

    }
}
