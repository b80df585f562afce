/*
 * Holds one skill master record so it can be read from snake_case JSON through Newtonsoft.Json and
 * from protobuf-net messages by field numbers 1 to 17. Each property carries both a JSON key and a
 * protobuf number, so a new member needs both attributes and an unused number. Existing numbers
 * must not change, or data written earlier decodes into the wrong members. Nullable properties let
 * a record leave a value out, while non-nullable ones read as 0 when their key or field is absent.
 */
namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// スキルマスタ情報
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class SkillMaster
    {
        /// <summary>
        /// スキルマスタID
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "skill_master_id")]
        [ProtoBuf.ProtoMember(1)]
        public long SkillMasterId { get; set; }

        /// <summary>
        /// 対象選択パラメータ種類・射程
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = false)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "target_param_type")]
        public int? TargetParamType { get; set; }

        /// <summary>
        /// 複数対象（0:単体 1:複数）
        /// </summary>
        //jsonにnullが入っていたので修正
        [Newtonsoft.Json.JsonProperty(PropertyName = "is_multiple")]
        [ProtoBuf.ProtoMember(3, IsRequired = false)]
        public sbyte? IsMultiple { get; set; }

        /// <summary>
        ///エフェクトパラメータ
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "effect_param")]
        [ProtoBuf.ProtoMember(4, IsRequired = false)]
        public int? EffectParam { get; set; }

        /// <summary>
        /// 対象選択範囲
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "target_scale")]
        [ProtoBuf.ProtoMember(5, IsRequired = false)]
        public int? TargetScale { get; set; }

        /// <summary>
        /// 対象選択種類
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "target_select_type")]
        [ProtoBuf.ProtoMember(6, IsRequired = false)]
        public int? TargetSelectType { get; set; }

        /// <summary>
        /// 効果持続ターン数
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "duration")]
        [ProtoBuf.ProtoMember(7, IsRequired = false)]
        public int? Duration { get; set; }

        /// <summary>
        /// 指令率上昇割合
        /// 指令率上昇units分
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "command_rate_param")]
        [ProtoBuf.ProtoMember(8, IsRequired = false)]
        public int? CommandRateParam { get; set; }

        /// <summary>
        /// 発動可能タイプ
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "trigger_type")]
        [ProtoBuf.ProtoMember(9, IsRequired = false)]
        public int? TriggerType { get; set; }

        /// <summary>
        /// 発動時パラメータ
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "trigger_param")]
        [ProtoBuf.ProtoMember(10, IsRequired = false)]
        public int? TriggerParam { get; set; }

        /// <summary>
        /// 指令リソース消費タイプ
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "cost_type")]
        [ProtoBuf.ProtoMember(11, IsRequired = false)]
        public int? CostType { get; set; }

        /// <summary>
        /// 指令リソース消費パラメータ
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "cost_param")]
        [ProtoBuf.ProtoMember(12, IsRequired = false)]
        public int? CostParam { get; set; }

        /// <summary>
        /// 指令リソース消費時効果持続ターン数
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "cost_duration")]
        [ProtoBuf.ProtoMember(13, IsRequired = false)]
        public int? CostDuration { get; set; }
        /// <summary>
        /// Unlike the nullable fields above, a missing key or protobuf field leaves this at 0 and
        /// cannot be told apart from an explicit 0. A JSON null here makes Newtonsoft.Json throw,
        /// because null cannot convert to int.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "standby_turn")]
        [ProtoBuf.ProtoMember(14, IsRequired = false)]
        public int StandbyTurn { get; set; }

        /// <summary>
        /// Same non-nullable handling as StandbyTurn, so a record without a maximum level reads as
        /// 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "max_level")]
        [ProtoBuf.ProtoMember(15, IsRequired = false)]
        public int MaxLevel { get; set; }

        /// <summary>
        /// Uses the same JSON key as TargetElementMaster's id, and null means the record names no
        /// target element.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "target_element_master_id")]
        [ProtoBuf.ProtoMember(16, IsRequired = false)]
        public long? TargetElementMasterId { get; set; }

        /// <summary>
        /// Non-nullable long, so an absent attribute reads as 0 and a JSON null fails
        /// deserialization.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "skill_attribute_id")]
        [ProtoBuf.ProtoMember(17, IsRequired = false)]
        public long SkillAttributeId { get; set; }
    }
}
