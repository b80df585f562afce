/*
 * Plain data records for achievement definitions, a weekly point link and serial-code entries.
 * Each record can be read from JSON through Newtonsoft's snake_case property names, and from
 * protobuf through protobuf-net member numbers. No type calls another or holds logic: every
 * property only reads or writes its private backing field, so whatever a deserializer supplies is
 * stored as it comes. The normal and PvP masters carry the same condition, text, reward and
 * time-window fields. The serial master keeps only the condition, text and window, and
 * AchievementSerial holds just an id and a code string.
 */
using ProtoBuf;
using System;

namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// Protobuf member numbers here do not follow declaration order: reward group, start and end
    /// are 8 to 10, the text body is 11 and the sort order is 12. A new member therefore needs a
    /// number above 12. Existing numbers must stay as they are, or data already encoded would land
    /// in the wrong properties.
    /// </summary>
    [ProtoContract]
    public class AchievementNewMaster
    {
        /// <summary>
        /// The backing fields carry no serializer attributes, so both serializers reach them only
        /// through the attributed properties below. Renaming a field changes nothing on the wire,
        /// but changing a JSON key or a proto number does.
        /// </summary>
        private long achievementMasterId;
        private int achievementTabType;
        private int achievementType;
        /// <summary>
        /// This is stored as an int, not a bool, so a value other than 0 or 1 from the payload is
        /// kept as it is, with no check.
        /// </summary>
        private int achievementIsDay;
        /// <summary>
        /// It is nullable, so an absent or JSON null option id stays null rather than becoming 0,
        /// and protobuf-net writes nothing for it while it has no value.
        /// </summary>
        private long? achievementOptionId;
        /// <summary>
        /// It is held as a 32-bit int, so a JSON number outside the int range makes Newtonsoft
        /// deserialization throw rather than being clipped.
        /// </summary>
        private int achievementCount;
        private string achievementText;
        private string achievementTextBody;
        private long rewardGroupMasterId;
        /// <summary>
        /// When a payload omits start_time or end_time, these fields stay at the default DateTime
        /// value, the minimum date, because nothing in the class sets them.
        /// </summary>
        private System.DateTime startTime;
        private System.DateTime endTime;
        /// <summary>
        /// This defaults to 0 when sort_id is missing, so every row lacking it ends up with the
        /// same sort value.
        /// </summary>
        private int sortId;

        /// <summary>
        /// 実績ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("achievement_master_id")]
        [ProtoBuf.ProtoMember(1)]
        public long AchievementMasterId
        {
            get { return achievementMasterId; }
            set { achievementMasterId = value; }
        }

        /// <summary>
        /// 実績各タグ表示種別
        /// </summary>
        [Newtonsoft.Json.JsonProperty("achievement_tab_type")]
        [ProtoBuf.ProtoMember(2)]
        public int AchievementTabType
        {
            get { return achievementTabType; }
            set { achievementTabType = value; }
        }

        /// <summary>
        /// 実績条件種別
        ///  wait::強化武器レベル
        ///  1:魔装武器レベル
        ///  2:キルスト認知件数
        ///  3:マジックストーン認知件数
        ///  4:PvP勝利回数
        ///  5:ミッションクリア回数
        ///  6:クエストクリア回数
        ///  7:フレンド数
        ///  8:シリアルコード登録
        ///  9:編成リスト登録数
        ///  10:優待ポイント
        ///  11:フォロワー数
        ///  12:プレイヤーLv
        ///  13:タイムアタックステージクリア回数
        ///  14:高難度クエストクリア回数
        /// </summary>
        [Newtonsoft.Json.JsonProperty("achievement_type")]
        [ProtoBuf.ProtoMember(3)]
        public int AchievementType
        {
            get { return achievementType; }
            set { achievementType = value; }
        }

        /// <summary>
        /// 累計/その日のみ0:累計 1:その日のみ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("achievement_is_day")]
        [ProtoBuf.ProtoMember(4)]
        public int AchievementIsDay
        {
            get { return achievementIsDay; }
            set { achievementIsDay = value; }            
        }

        /// <summary>
        /// アイテムID
        /// 武器に関しては装備スキルIdとなる
        /// </summary>
        [Newtonsoft.Json.JsonProperty("achievement_option_id")]
        [ProtoBuf.ProtoMember(5)]
        public long? AchievementOptionId
        {
            get { return achievementOptionId; }
            set { achievementOptionId = value; }
        }

        /// <summary>
        /// 回数
        /// </summary>
        [Newtonsoft.Json.JsonProperty("achievement_count")]
        [ProtoBuf.ProtoMember(6)]
        public int AchievementCount
        {
            get { return achievementCount; }
            set { achievementCount = value; }
        }

        /// <summary>
        /// コメント見出し
        /// {0}は吹き出し、{1}は数値で置き換え
        /// </summary>
        [Newtonsoft.Json.JsonProperty("achievement_text")]
        [ProtoBuf.ProtoMember(7)]
        public string AchievementText
        {
            // Only the raw template is stored; no placeholder replacement happens in this class.
            get { return achievementText; }
            set { achievementText = value; }
        }

        /// <summary>
        /// コメント本文
        /// {1}は数値で置き換わる
        /// </summary>
        [Newtonsoft.Json.JsonProperty("achievement_text_body")]
        [ProtoBuf.ProtoMember(11)]
        public string AchievementTextBody
        {
            get { return achievementTextBody; }
            set { achievementTextBody = value; }
        }

        /// <summary>
        /// 報酬グループマスタID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("reward_group_master_id")]
        [ProtoBuf.ProtoMember(8)]
        public long RewardGroupMasterId
        {
            get { return rewardGroupMasterId; }
            set { rewardGroupMasterId = value; }
        }

        /// <summary>
        /// 開始日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("start_time")]
        [ProtoBuf.ProtoMember(9)]
        public DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        /// <summary>
        /// 終了日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("end_time")]
        [ProtoBuf.ProtoMember(10)]
        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        /// <summary>
        /// ソート順
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sort_id")]
        [ProtoBuf.ProtoMember(12)]
        public int SortId
        {
            get { return sortId; }
            set { sortId = value; }
        }
    }

    /// <summary>
    /// A two-value link row that ties an achievement master id, under the same JSON key and proto
    /// number 1 as AchievementNewMaster's id, to a point master id.
    /// </summary>
    [ProtoContract]
    public class AchievementOptPointWeekMaster
    {
        private long achievementMasterId;
        private long pointMasterId;

        /// <summary>
        /// achievnentMasterId
        /// </summary>
        [Newtonsoft.Json.JsonProperty("achievement_master_id")]
        [ProtoBuf.ProtoMember(1)]
        public long AchievementMasterId
        {
            get { return achievementMasterId; }
            set { achievementMasterId = value; }
        }

        /// <summary>
        /// ポイント大項目ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("point_master_id")]
        [ProtoBuf.ProtoMember(2)]
        public long PointMasterId
        {
            get { return pointMasterId; }
            set { pointMasterId = value; }
        }
    }

    /// <summary>
    /// This type has the fields of AchievementNewMaster minus SortId, numbered 1 to 11 in
    /// declaration order. Its text body is therefore member 8 here but 11 there, and reward group,
    /// start and end move by one. Bytes encoded as one type would fill the wrong properties from
    /// member 8 on if decoded as the other.
    /// </summary>
    [ProtoContract]
    public class AchievementPvpMaster
    {
        private long achievementPvpMasterId;
        private int achievementTabType;
        private int achievementType;
        private int achievementIsDay;
        private long? achievementOptionId;
        private int achievementCount;
        private string achievementText;
        private string achievementTextBody;
        private long rewardGroupMasterId;
        private System.DateTime startTime;
        private System.DateTime endTime;

        /// <summary>
        /// This id uses a different JSON key from AchievementNewMaster's id. JSON written for one
        /// type leaves the other type's id at 0, while every other key matches.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("achievement_pvp_master_id")]
        [ProtoBuf.ProtoMember(1)]
        public long AchievementPvpMasterId
        {
            get { return achievementPvpMasterId; }
            set { achievementPvpMasterId = value; }
        }

        [Newtonsoft.Json.JsonProperty("achievement_tab_type")]
        [ProtoBuf.ProtoMember(2)]
        public int AchievementTabType
        {
            get { return achievementTabType; }
            set { achievementTabType = value; }
        }

        [Newtonsoft.Json.JsonProperty("achievement_type")]
        [ProtoBuf.ProtoMember(3)]
        public int AchievementType
        {
            get { return achievementType; }
            set { achievementType = value; }
        }

        /// <summary>
        /// 累計/その日のみ0:累計 1:その日のみ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("achievement_is_day")]
        [ProtoBuf.ProtoMember(4)]
        public int AchievementIsDay
        {
            get { return achievementIsDay; }
            set { achievementIsDay = value; }
        }

        /// <summary>
        /// As in AchievementNewMaster, null here means the payload gave no option id, which is
        /// distinct from an explicit 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("achievement_option_id")]
        [ProtoBuf.ProtoMember(5)]
        public long? AchievementOptionId
        {
            get { return achievementOptionId; }
            set { achievementOptionId = value; }
        }

        [Newtonsoft.Json.JsonProperty("achievement_count")]
        [ProtoBuf.ProtoMember(6)]
        public int AchievementCount
        {
            get { return achievementCount; }
            set { achievementCount = value; }
        }

        [Newtonsoft.Json.JsonProperty("achievement_text")]
        [ProtoBuf.ProtoMember(7)]
        public string AchievementText
        {
            get { return achievementText; }
            set { achievementText = value; }
        }

        [Newtonsoft.Json.JsonProperty("achievement_text_body")]
        [ProtoBuf.ProtoMember(8)]
        public string AchievementTextBody
        {
            get { return achievementTextBody; }
            set { achievementTextBody = value; }
        }

        [Newtonsoft.Json.JsonProperty("reward_group_master_id")]
        [ProtoBuf.ProtoMember(9)]
        public long RewardGroupMasterId
        {
            get { return rewardGroupMasterId; }
            set { rewardGroupMasterId = value; }
        }

        [Newtonsoft.Json.JsonProperty("start_time")]
        [ProtoBuf.ProtoMember(10)]
        public System.DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        [Newtonsoft.Json.JsonProperty("end_time")]
        [ProtoBuf.ProtoMember(11)]
        public System.DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }
    }

    /// <summary>
    /// Its id property uses the same JSON key and proto number 1 as AchievementSerialMaster's id,
    /// so either record's id can be compared against the other's.
    /// </summary>
    [ProtoContract]
    public class AchievementSerial
    {
        private long achievementSerialMasterId;
        private string achievementSerialVal;

        [Newtonsoft.Json.JsonProperty("achievement_serial_master_id")]
        [ProtoBuf.ProtoMember(1)]
        public long AchievementSerialMasterId
        {
            get { return achievementSerialMasterId; }
            set { achievementSerialMasterId = value; }
        }

        /// <summary>
        /// The code string is read from the JSON key achievement_serial even though the property is
        /// named AchievementSerialVal. Renaming the property leaves the wire name unchanged, but
        /// editing the attribute breaks reading of existing payloads.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("achievement_serial")]
        [ProtoBuf.ProtoMember(2)]
        public string AchievementSerialVal
        {
            get { return achievementSerialVal; }
            set { achievementSerialVal = value; }
        }
    }

    /// <summary>
    /// Keeps the condition, option, count, text and time window of an achievement, but has no tab
    /// type, daily flag, reward group or sort order. Its members are numbered 1 to 8 in declaration
    /// order, unlike AchievementNewMaster.
    /// </summary>
    [ProtoContract]
    public class AchievementSerialMaster
    {
        private long achievementSerialMasterId;
        private int achievementType;
        /// <summary>
        /// It is nullable for the same reason as in the other masters: a missing option id stays
        /// null instead of turning into 0.
        /// </summary>
        private long? achievementOptionId;
        private int achievementCount;
        private string achievementText;
        private string achievementTextBody;
        private System.DateTime startTime;
        private System.DateTime endTime;

        [Newtonsoft.Json.JsonProperty("achievement_serial_master_id")]
        [ProtoBuf.ProtoMember(1)]
        public long AchievementSerialMasterId
        {
            get { return achievementSerialMasterId; }
            set { achievementSerialMasterId = value; }
        }

        [Newtonsoft.Json.JsonProperty("achievement_type")]
        [ProtoBuf.ProtoMember(2)]
        public int AchievementType
        {
            get { return achievementType; }
            set { achievementType = value; }
        }

        [Newtonsoft.Json.JsonProperty("achievement_option_id")]
        [ProtoBuf.ProtoMember(3)]
        public long? AchievementOptionId
        {
            get { return achievementOptionId; }
            set { achievementOptionId = value; }
        }

        [Newtonsoft.Json.JsonProperty("achievement_count")]
        [ProtoBuf.ProtoMember(4)]
        public int AchievementCount
        {
            get { return achievementCount; }
            set { achievementCount = value; }
        }

        [Newtonsoft.Json.JsonProperty("achievement_text")]
        [ProtoBuf.ProtoMember(5)]
        public string AchievementText
        {
            get { return achievementText; }
            set { achievementText = value; }
        }

        [Newtonsoft.Json.JsonProperty("achievement_text_body")]
        [ProtoBuf.ProtoMember(6)]
        public string AchievementTextBody
        {
            get { return achievementTextBody; }
            set { achievementTextBody = value; }
        }

        [Newtonsoft.Json.JsonProperty("start_time")]
        [ProtoBuf.ProtoMember(7)]
        public System.DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        /// <summary>
        /// Nothing here relates EndTime to StartTime; the serializer that fills the object sets
        /// each one on its own, and each keeps the default minimum date when its key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("end_time")]
        [ProtoBuf.ProtoMember(8)]
        public System.DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }
    }
}
