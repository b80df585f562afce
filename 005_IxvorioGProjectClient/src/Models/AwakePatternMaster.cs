namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// 超解マスター.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class AwakePatternMaster
    {
        /// <summary>
        /// 原種テーブルID
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        [global::Newtonsoft.Json.JsonProperty("base_kaiju_id")]
        public long BaseKaijuId { get; set; }

        /// <summary>
        /// 必要なカイジュー強化パーツ1のマスターID
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        [global::Newtonsoft.Json.JsonProperty("material_item_id1")]
        public long MaterialItemId1 { get; set; }

        /// <summary>
        /// 必要なカイジュー強化パーツ2のマスターID
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        [global::Newtonsoft.Json.JsonProperty("material_item_id2")]
        public long MaterialItemId2 { get; set; }

        /// <summary>
        /// 必要なカイジュー強化パーツ3のマスターID
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        [global::Newtonsoft.Json.JsonProperty("material_item_id3")]
        public long MaterialItemId3 { get; set; }

        /// <summary>
        /// 必要なカイジュー強化パーツ4のマスターID
        /// </summary>
        [global::ProtoBuf.ProtoMember(5)]
        [global::Newtonsoft.Json.JsonProperty("material_item_id4")]
        public long MaterialItemId4 { get; set; }

        /// <summary>
        /// 必要なカイジュー強化パーツ5のマスターID
        /// </summary>
        [global::ProtoBuf.ProtoMember(6)]
        [global::Newtonsoft.Json.JsonProperty("material_item_id5")]
        public long MaterialItemId5 { get; set; }

        /// <summary>
        /// カイジュー強化パーツ1のマスターの必要個数
        /// </summary>
        [global::ProtoBuf.ProtoMember(7)]
        [global::Newtonsoft.Json.JsonProperty("material_item_num1")]
        public int MaterialItemNum1 { get; set; }

        /// <summary>
        /// カイジュー強化パーツ2のマスターの必要個数
        /// </summary>
        [global::ProtoBuf.ProtoMember(8)]
        [global::Newtonsoft.Json.JsonProperty("material_item_num2")]
        public int MaterialItemNum2 { get; set; }

        /// <summary>
        /// カイジュー強化パーツ3のマスターの必要個数
        /// </summary>
        [global::ProtoBuf.ProtoMember(9)]
        [global::Newtonsoft.Json.JsonProperty("material_item_num3")]
        public int MaterialItemNum3 { get; set; }

        /// <summary>
        /// カイジュー強化パーツ4のマスターの必要個数
        /// </summary>
        [global::ProtoBuf.ProtoMember(10)]
        [global::Newtonsoft.Json.JsonProperty("material_item_num4")]
        public int MaterialItemNum4 { get; set; }

        /// <summary>
        /// カイジュー強化パーツ5のマスターの必要個数
        /// </summary>
        [global::ProtoBuf.ProtoMember(11)]
        [global::Newtonsoft.Json.JsonProperty("material_item_num5")]
        public int MaterialItemNum5 { get; set; }

    }
}
