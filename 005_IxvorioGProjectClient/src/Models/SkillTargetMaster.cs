namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// スキル対象マスタ情報
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class SkillTargetMaster
    {
        /// <summary>
        /// スキル対象マスタID
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "skill_target_master_id")]
        public long SkillTargetMasterId { get; set; }

        /// <summary>
        /// 対象パラメータ種類・射程
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "target_param_type")]
        public int TargetParamType { get; set; }

        /// <summary>
        /// ターゲットエレメントマスタID
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "target_element_master_id")]
        [ProtoBuf.ProtoMember(3)]
        public int TargetElementMasterId { get; set; }

    }
}
