using System;

using Newtonsoft.Json;

using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// ユーザ挨拶データ
    /// </summary>
    [ProtoContract]
    public class UserHello
    {
        /// <summary>ユーザID</summary>
        [ProtoMember(1), JsonProperty(PropertyName = "user_id")]
        public long UserId { get; set; }
        /// <summary>挨拶先ユーザID</summary>
        [ProtoMember(2), JsonProperty(PropertyName = "target_id")]
        public long TargetId { get; set; }
        /// <summary>挨拶した日時</summary>
        [ProtoMember(3), JsonProperty(PropertyName = "hello_time")]
        public DateTime HelloTime { get; set; }
    }

    /// <summary>
    /// ユーザ所持アイテムリスト
    /// </summary>
    [ProtoContract]
    public class UserItemList
    {
        /// <summary>ユーザID</summary>
        [ProtoMember(1), JsonProperty(PropertyName = "user_id")]
        public long UserId { get; set; }
        /// <summary>アイテムマスタID</summary>
        [ProtoMember(2), JsonProperty(PropertyName = "item_master_id")]
        public long ItemMasterId { get; set; }
        /// <summary>所持数</summary>
        [ProtoMember(3), JsonProperty(PropertyName = "num")]
        public int Num { get; set; }
    }

    /// <summary>
    /// ユーザ所持怪獣図鑑リスト
    /// </summary>
    [ProtoContract]
    public class UserKaijuBook
    {
        /// <summary>ユーザID</summary>
        [ProtoMember(1), JsonProperty(PropertyName = "user_id")]
        public long UserId { get; set; }
        /// <summary>怪獣マスタID</summary>
        [ProtoMember(2), JsonProperty(PropertyName = "kaiju_master_id")]
        public long KaijuMasterId { get; set; }
        /// <summary>初回に入手した日時</summary>
        [ProtoMember(3), JsonProperty(PropertyName = "created")]
        public DateTime Created { get; set; }
    }

    /// <summary>
    /// ユーザ怪獣お気に入り情報
    /// </summary>
    [ProtoContract]
    public class UserKaijuFavorite
    {
        /// <summary>ユーザID</summary>
        [ProtoMember(1), JsonProperty(PropertyName = "user_id")]
        public long UserId { get; set; }
        /// <summary>ユーザ怪獣ID</summary>
        [ProtoMember(2), JsonProperty(PropertyName = "user_kaiju_id")]
        public long UserKaijuId { get; set; }
    }

    /// <summary>
    /// ユーザ怪獣ロック情報
    /// </summary>
    [ProtoContract]
    public class UserKaijuLock
    {
        /// <summary>ユーザID</summary>
        [ProtoMember(1), JsonProperty(PropertyName = "user_id")]
        public long UserId { get; set; }
        /// <summary>ユーザ怪獣ID</summary>
        [ProtoMember(2), JsonProperty(PropertyName = "user_kaiju_id")]
        public long UserKaijuId { get; set; }
    }

    /// <summary>
    /// ユーザ怪獣スキルレベル情報
    /// </summary>
    [ProtoContract]
    public class UserKaijuSkillLevel
    {
        /// <summary>ユーザID</summary>
        [ProtoMember(1), JsonProperty(PropertyName = "user_id")]
        public long UserId { get; set; }
        /// <summary>ユーザ怪獣ID</summary>
        [ProtoMember(2), JsonProperty(PropertyName = "user_kaiju_id")]
        public long UserKaijuId { get; set; }
        /// <summary>スキル1</summary>
        [ProtoMember(3), JsonProperty(PropertyName = "skill0")]
        public int Skill0 { get; set; }
        /// <summary>スキル2</summary>
        [ProtoMember(4), JsonProperty(PropertyName = "skill1")]
        public int Skill1 { get; set; }
        /// <summary>スキル3</summary>
        [ProtoMember(5), JsonProperty(PropertyName = "skill2")]
        public int Skill2 { get; set; }
        /// <summary>スキル4</summary>
        [ProtoMember(6), JsonProperty(PropertyName = "skill3")]
        public int Skill3 { get; set; }
        /// <summary>スキル5</summary>
        [ProtoMember(7), JsonProperty(PropertyName = "skill4")]
        public int Skill4 { get; set; }
        /// <summary>リーダースキル</summary>
        [ProtoMember(8), JsonProperty(PropertyName = "leader_skill")]
        public int LeaderSkill { get; set; }
        /// <summary>合体スキル</summary>
        [ProtoMember(9), JsonProperty(PropertyName = "combination_skill")]
        public int CombinationSkill { get; set; }
        /// <summary>PVPスキル</summary>
        [ProtoMember(10), JsonProperty(PropertyName = "pvp_skill")]
        public int PvpSkill { get; set; }
    }

    /// <summary>
    /// ユーザ所持アイテムリスト
    /// </summary>
    [ProtoContract]
    public class UserKeyWordItem
    {
        /// <summary>ユーザID</summary>
        [ProtoMember(1), JsonProperty(PropertyName = "user_id")]
        public long UserId { get; set; }
        /// <summary>アイテムマスタID</summary>
        [ProtoMember(2), JsonProperty(PropertyName = "key_word_item_master_id")]
        public int KeyWordItemMasterId { get; set; }
        /// <summary>入手日時</summary>
        [ProtoMember(3), JsonProperty(PropertyName = "created")]
        public DateTime Created { get; set; }
    }

    /// <summary>
    /// ユーザーミッション
    /// </summary>
    [ProtoContract]
    public class UserMission
    {
        /// <summary>ユーザID</summary>
        [ProtoMember(1), JsonProperty(PropertyName = "user_id")]
        public long UserId { get; set; }
        /// <summary>ポイントマスタID</summary>
        [ProtoMember(2), JsonProperty(PropertyName = "point_master_id")]
        public long PointMasterId { get; set; }
        /// <summary>再挑戦可能フラグ.BOOL(1:false/2:true)</summary>
        [ProtoMember(3), JsonProperty(PropertyName = "can_challenge")]
        public int CanChallenge { get; set; }
        /// <summary>挑戦回数</summary>
        [ProtoMember(4), JsonProperty(PropertyName = "challenge_count")]
        public int ChallengeCount { get; set; }
        /// <summary>クリア回数</summary>
        [ProtoMember(5), JsonProperty(PropertyName = "clear_count")]
        public int ClearCount { get; set; }
    }

    /// <summary>
    /// ユーザミッション続行情報
    /// </summary>
    [ProtoContract]
    public class UserMissionContinue
    {
        /// <summary>ユーザID</summary>
        [ProtoMember(1), JsonProperty(PropertyName = "user_id")]
        public long UserId { get; set; }
        /// <summary>ポイントマスタID</summary>
        [ProtoMember(2), JsonProperty(PropertyName = "point_master_id")]
        public long PointMasterId { get; set; }
        /// <summary>ウェーブ数</summary>
        [ProtoMember(3), JsonProperty(PropertyName = "wave")]
        public int Wave { get; set; }
        /// <summary>ミッション続行用データ</summary>
        [ProtoMember(4), JsonProperty(PropertyName = "mission_continue_data")]
        public string MissionContinueData { get; set; }
        /// <summary>最初に挑戦した日時</summary>
        [ProtoMember(5), JsonProperty(PropertyName = "created")]
        public DateTime Created { get; set; }
    }

    /// <summary>
    /// ユーザミッションデータ
    /// </summary>
    [ProtoContract]
    public class UserMissionData
    {
        /// <summary>ユーザID</summary>
        [ProtoMember(1), JsonProperty(PropertyName = "user_id")]
        public long UserId { get; set; }
        /// <summary>ポイントマスタID</summary>
        [ProtoMember(2), JsonProperty(PropertyName = "point_master_id")]
        public long PointMasterId { get; set; }
        /// <summary>ユーザミッションで発生するサーバ送受信データ</summary>
        [ProtoMember(3), JsonProperty(PropertyName = "mission_data")]
        public string MissionData { get; set; }
        /// <summary>ミッションのステータス</summary>
        [ProtoMember(4), JsonProperty(PropertyName = "mission_status")]
        public int MissionStatus { get; set; }
        /// <summary>DB登録時刻</summary>
        [ProtoMember(5), JsonProperty(PropertyName = "created")]
        public DateTime Created { get; set; }
    }
}
