namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// 討伐ルートランクマスター.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class DestroyModeRankMaster
    {
        /// <summary>
        /// 討伐ルートランクマスターID.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        [global::Newtonsoft.Json.JsonProperty("destroy_mode_rank_master_id")]
        public int DestroyModeRankMasterId { get; set; }

        /// <summary>
        /// 討伐ルートランクグループID.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        [global::Newtonsoft.Json.JsonProperty("destroy_mode_rank_group_id")]
        public int DestroyModeRankGroupId { get; set; }

        /// <summary>
        /// ランク名.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        [global::Newtonsoft.Json.JsonProperty("rank_name")]
        public string RankName { get; set; }

        /// <summary>
        /// 抹ポイント.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        [global::Newtonsoft.Json.JsonProperty("money_point")]
        public int MoneyPoint { get; set; }

        /// <summary>
        /// タイム倍率.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5)]
        [global::Newtonsoft.Json.JsonProperty("time_rate")]
        public int TimeRate { get; set; }

        /// <summary>
        /// HP倍率.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6)]
        [global::Newtonsoft.Json.JsonProperty("hp_rate")]
        public int HpRate { get; set; }
    }
}
