namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// 討伐オブジェクト 重み付きマスター.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class DestroyObjectWeightMaster
    {
        /// <summary>
        /// 討伐オブジェクト重み付きマスターID.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        [global::Newtonsoft.Json.JsonProperty("destroy_object_rate_master_id")]
        public long DestroyObjectRateMasterId { get; set; }

        /// <summary>
        /// 討伐オブジェクトマスターID.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        [global::Newtonsoft.Json.JsonProperty("destroy_object_master_id")]
        public long DestroyObjectMasterId { get; set; }

        /// <summary>
        /// 討伐オブジェクトグループID.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        [global::Newtonsoft.Json.JsonProperty("destroy_object_group_id")]
        public long DestroyObjectGroupId { get; set; }

        /// <summary>
        /// 重み.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        [global::Newtonsoft.Json.JsonProperty("weight")]
        public int Weight { get; set; }
    }
}
