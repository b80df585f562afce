using System;

namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// バナーマスター.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class BannerMaster
    {
        /// <summary>
        /// バナーマスターテーブルのID
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        [global::Newtonsoft.Json.JsonProperty("banner_master_id")]
        public int BannerMasterId { get; set; }

        /// <summary>
        /// バナー種別(0:TOPのみ 1:ショップ画面限定 2:特設ページ限定)
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        [global::Newtonsoft.Json.JsonProperty("banner_type")]
        public int BannerType { get; set; }

        /// <summary>
        /// 表示タイプ（未使用）
        /// </summary>
        [global::ProtoBuf.ProtoMember(7)]
        [global::Newtonsoft.Json.JsonProperty("display_type")]
        public int DisplayType { get; set; }

        /// <summary>
        /// 画像パス
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        [global::Newtonsoft.Json.JsonProperty("img_path")]
        public string ImgPath { get; set; }

        /// <summary>
        /// 特設ページ画面のdata属性値
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        [global::Newtonsoft.Json.JsonProperty("scene")]
        public string Scene { get; set; }

        /// <summary>
        /// 開始日時
        /// </summary>
        [global::ProtoBuf.ProtoMember(5)]
        [global::Newtonsoft.Json.JsonProperty("start_time")]
        public System.DateTime StartTime { get; set; }

        /// <summary>
        /// 終了日時
        /// </summary>
        [global::ProtoBuf.ProtoMember(6)]
        [global::Newtonsoft.Json.JsonProperty("end_time")]
        public System.DateTime EndTime { get; set; }
    }
}
