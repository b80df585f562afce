namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// 討伐ルート討伐オブジェクトのマスター.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class DestroyObjectMaster
    {
        /// <summary>
        /// 討伐ルートマスターID.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        [global::Newtonsoft.Json.JsonProperty("destroy_object_master_id")]
        public long DestroyObjectMasterId { get; set; }

        /// <summary>
        /// イメージ名.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        [global::Newtonsoft.Json.JsonProperty("image_name")]
        public string ImageName { get; set; }

        /// <summary>
        /// 討伐基本HP.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        [global::Newtonsoft.Json.JsonProperty("hp")]
        public int Hp { get; set; }

        /// <summary>
        /// 防御力.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        [global::Newtonsoft.Json.JsonProperty("defense")]
        public int Defense { get; set; }

        /// <summary>
        /// タイム増加率(回転).
        /// </summary>
        [global::ProtoBuf.ProtoMember(5)]
        [global::Newtonsoft.Json.JsonProperty("time_weight1")]
        public int TimeWeight1 { get; set; }

        /// <summary>
        /// タイム増加率(ミス).
        /// </summary>
        [global::ProtoBuf.ProtoMember(6)]
        [global::Newtonsoft.Json.JsonProperty("time_weight2")]
        public int TimeWeight2 { get; set; }

        /// <summary>
        /// タイム増加率(探索失敗).
        /// </summary>
        [global::ProtoBuf.ProtoMember(7)]
        [global::Newtonsoft.Json.JsonProperty("time_weight3")]
        public int TimeWeight3 { get; set; }

        /// <summary>
        /// ドロップグループID.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8)]
        [global::Newtonsoft.Json.JsonProperty("drop_group_id")]
        public long DropGroupId { get; set; }

        /// <summary>
        /// 討伐ルートランクグループIｄ.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9)]
        [global::Newtonsoft.Json.JsonProperty("destroy_mode_rank_group_id")]
        public int DestroyModeRankGroupId { get; set; }
    }
}
