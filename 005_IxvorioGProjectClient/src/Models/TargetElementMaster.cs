namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// ターゲットエレメントマスタ
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class TargetElementMaster
    {
        /// <summary>
        /// ターゲットエレメントマスタID
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "target_element_master_id")]
        public long TargetElementMasterId { get; set; }

        /// <summary>
        /// 狂戦士の盾
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "berserk")]
        public sbyte Berserk { get; set; }

        /// <summary>
        /// 策略の矛
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "cunning")]
        public sbyte Cunning { get; set; }

        /// <summary>
        /// 慎重の盾
        /// </summary>
        [ProtoBuf.ProtoMember(4)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "carefully")]
        public sbyte Carefully { get; set; }

        /// <summary>
        /// 野生の矛
        /// </summary>
        [ProtoBuf.ProtoMember(5)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "wild")]
        public sbyte Wild { get; set; }

        /// <summary>
        /// 高潔の盾
        /// </summary>
        [ProtoBuf.ProtoMember(6)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "noble")]
        public sbyte Noble { get; set; }
    }
}
