/*
 * Holds one skill status master record as ten plain values. protobuf-net reads and writes them by
 * field numbers 1 to 10, and Newtonsoft.Json by snake_case key names. Each property only wraps its
 * private field, so values pass through without checks or conversion. The public parameterless
 * constructor lets either serializer create an empty instance and then set the properties one by
 * one.
 */
using System;

namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// SkillStatusMasterModelのクラス
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class SkillStatusMaster 
    {
        /// <summary>
        /// skill_status_master_id格納用変数
        /// </summary>
        private Int64 skillStatusMasterId;
        /// <summary>
        /// skill_status_master_id 取得／設定プロパティ
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]      
        [Newtonsoft.Json.JsonProperty(PropertyName = "skill_status_master_id")]
        public Int64 SkillStatusMasterId
        {
            // The id is the only 64-bit value here, so an id such as 3000000000 fits, while every
            // other property is a 32-bit int.
            get { return this.skillStatusMasterId; }
            // Changing a ProtoMember number or a JsonProperty name here or below breaks reading of
            // data written under the current mapping.
            set { this.skillStatusMasterId = value; }
        }

        /// <summary>
        /// max_level格納用変数
        /// </summary>
        private int maxLevel;
        /// <summary>
        /// max_level 取得／設定プロパティ
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "max_level")]
        public int MaxLevel
        {
            // When "max_level" or field 2 is absent from the input, the setter is never called and
            // the value stays at the int default of 0.
            get { return this.maxLevel; }
            set { this.maxLevel = value; }
        }

        /// <summary>
        /// standby_turn格納用変数
        /// </summary>
        private int standbyTurn;
        /// <summary>
        /// standby_turn 取得／設定プロパティ
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]      
        [Newtonsoft.Json.JsonProperty(PropertyName = "standby_turn")]
        public int StandbyTurn
        {
            // There is no range check, so a negative or zero value is stored exactly as received.
            get { return this.standbyTurn; }
            set { this.standbyTurn = value; }
        }

        /// <summary>
        /// duration格納用変数
        /// </summary>
        private int duration;
        /// <summary>
        /// duration 取得／設定プロパティ
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "duration")]
        public int Duration
        {
            // Returns the stored value unchanged; any unit or meaning of the number is left to the
            // code that reads it.
            get { return this.duration; }
            set { this.duration = value; }
        }

        /// <summary>
        /// skill_attribute_id格納用変数
        /// </summary>
        private int skillAttributeId;
        /// <summary>
        /// skill_attribute_id 取得／設定プロパティ
        /// </summary>
        [global::ProtoBuf.ProtoMember(5)]      
        [Newtonsoft.Json.JsonProperty(PropertyName = "skill_attribute_id")]
        public int SkillAttributeId
        {
            // The JsonProperty attribute links the underscore key to this PascalCase property, so
            // default Json naming is not relied on.
            get { return this.skillAttributeId; }
            set { this.skillAttributeId = value; }
        }

        /// <summary>
        /// command_rate格納用変数
        /// </summary>
        private int commandRate;
        /// <summary>
        /// command_rate 取得／設定プロパティ
        /// </summary>
        [global::ProtoBuf.ProtoMember(6)]      
        [Newtonsoft.Json.JsonProperty(PropertyName = "command_rate")]
        public int CommandRate
        {
            // Holds whatever integer arrives; nothing here scales or clamps it.
            get { return this.commandRate; }
            set { this.commandRate = value; }
        }

        /// <summary>
        /// trigger_type格納用変数
        /// </summary>
        private int triggerType;
        /// <summary>
        /// trigger_type 取得／設定プロパティ
        /// </summary>
        [global::ProtoBuf.ProtoMember(7)]      
        [Newtonsoft.Json.JsonProperty(PropertyName = "trigger_type")]
        public int TriggerType
        {
            // TriggerType is a raw int rather than an enum, so any value deserializes without
            // error.
            get { return this.triggerType; }
            set { this.triggerType = value; }
        }

        /// <summary>
        /// trigger_param格納用変数
        /// </summary>
        private int triggerParam;
        /// <summary>
        /// trigger_param 取得／設定プロパティ
        /// </summary>
        [global::ProtoBuf.ProtoMember(8)]      
        [Newtonsoft.Json.JsonProperty(PropertyName = "trigger_param")]
        public int TriggerParam
        {
            // Stored independently of TriggerType; nothing here checks that the two agree.
            get { return this.triggerParam; }
            set { this.triggerParam = value; }
        }

        /// <summary>
        /// cost_type格納用変数
        /// </summary>
        private int costType;
        /// <summary>
        /// cost_type 取得／設定プロパティ
        /// </summary>
        [global::ProtoBuf.ProtoMember(9)]      
        [Newtonsoft.Json.JsonProperty(PropertyName = "cost_type")]
        public int CostType
        {
            // Like TriggerType, a raw int that accepts any value.
            get { return this.costType; }
            set { this.costType = value; }
        }

        /// <summary>
        /// cost_param格納用変数
        /// </summary>
        private int costParam;
        /// <summary>
        /// cost_param 取得／設定プロパティ
        /// </summary>
        [global::ProtoBuf.ProtoMember(10)]      
        [Newtonsoft.Json.JsonProperty(PropertyName = "cost_param")]
        public int CostParam
        {
            // CostParam uses field 10, the highest member number. A new property needs an unused
            // number such as 11 so existing payloads still map.
            get { return this.costParam; }
            set { this.costParam = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SkillStatusMaster()
        {
        }
    }
}
