namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// スキルリストマスタ
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class SpSkillListMaster
    {
        /// <summary>
        /// スキルリストマスタID
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "sp_skill_list_master_id")]
        [ProtoBuf.ProtoMember(1)]
        public long SpSkillListMasterId { get; set; }

        /// <summary>
        /// キャラリーダースキルID
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "leader_skill_id")]
        [ProtoBuf.ProtoMember(2, IsRequired = false)]
        public long? LeaderSkillId { get; set; }

        /// <summary>
        /// キャラリーダースキル名称
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "leader_skill_name")]
        [ProtoBuf.ProtoMember(3, IsRequired = false)]
        public string LeaderSkillName { get; set; }

        /// <summary>
        /// キャラリーダースキル詳細
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "leader_skill_detail")]
        [ProtoBuf.ProtoMember(4, IsRequired = false)]
        public string LeaderSkillDetail { get; set; }

        /// <summary>
        /// 連携覚醒スキルID
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "combination_skill_id")]
        [ProtoBuf.ProtoMember(5, IsRequired = false)]
        public long? CombinationSkillId { get; set; }

        /// <summary>
        /// 連携覚醒スキル名称
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "combination_skill_name")]
        [ProtoBuf.ProtoMember(6, IsRequired = false)]
        public string CombinationSkillName { get; set; }

        /// <summary>
        /// 連携覚醒スキル詳細
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "combination_skill_detail")]
        [ProtoBuf.ProtoMember(7, IsRequired = false)]
        public string CombinationSkillDetail { get; set; }

        /// <summary>
        /// 連携覚醒対象キャラ１
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "combination_skill_char_id_1")]
        [ProtoBuf.ProtoMember(8, IsRequired = false)]
        public long? CombinationSkillCharId1 { get; set; }

        /// <summary>
        /// 連携覚醒対象キャラ２
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "combination_skill_char_id_2")]
        [ProtoBuf.ProtoMember(9, IsRequired = false)]
        public long? CombinationSkillCharId2 { get; set; }

        /// <summary>
        /// 対戦スキルID
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "pvp_skill_id")]
        [ProtoBuf.ProtoMember(10, IsRequired = false)]
        public long? PvpSkillId { get; set; }

        /// <summary>
        /// 対戦スキル名
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "pvp_skill_name")]
        [ProtoBuf.ProtoMember(11, IsRequired = false)]
        public string PvpSkillName { get; set; }

        /// <summary>
        /// 対戦スキル詳細
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "pvp_skill_detail")]
        [ProtoBuf.ProtoMember(12, IsRequired = false)]
        public string PvpSkillDetail { get; set; }

    }
}
