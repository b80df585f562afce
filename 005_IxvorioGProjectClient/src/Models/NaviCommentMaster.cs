/*
 * Holds one record of nine values behind get/set properties, so the same object serves both
 * Newtonsoft.Json and protobuf-net. Each property maps to a snake_case JSON key and to a protobuf
 * tag from 1 to 9. Nothing here sorts or groups records, and the fields only carry the ids and the
 * text as the source supplies them.
 */
using Newtonsoft.Json;
using ProtoBuf;
namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class NaviCommentMaster
    {
        /// <summary>
        /// Unset fields stay at zero, or null for serif, when the input omits them.
        /// </summary>
        private long naviId;
        private long commentGroupId;
        private int orderId;
        private int navicharaId;
        private int cutinType;
        private int emotionType;
        private string serif;
        private int position;
        private long pointMasterId;
        /// <summary>
        /// Keep tag numbers fixed, because stored or sent protobuf data is matched by number, not
        /// by property name.
        /// </summary>
        [ProtoMember(1)]
        [JsonProperty(PropertyName = "navi_id")]
        public long NaviId
        {
            get
            {
                return this.naviId;
            }
            set
            {
                this.naviId = value;
            }
        }

        [JsonProperty(PropertyName = "comment_group_id")]
        [ProtoMember(2)]
        public long CommentGroupId
        {
            get
            {
                return this.commentGroupId;
            }
            set
            {
                this.commentGroupId = value;
            }
        }

        /// <summary>
        /// OrderId is a plain int with no uniqueness check, so two records in one comment group can
        /// carry the same value.
        /// </summary>
        [JsonProperty(PropertyName = "order_id")]
        [ProtoMember(3)]
        public int OrderId
        {
            get
            {
                return this.orderId;
            }
            set
            {
                this.orderId = value;
            }
        }

        [ProtoMember(4)]
        [JsonProperty(PropertyName = "navichara_id")]
        public int NavicharaId
        {
            get
            {
                return this.navicharaId;
            }
            set
            {
                this.navicharaId = value;
            }
        }

        [JsonProperty(PropertyName = "cutin_type")]
        [ProtoMember(5)]
        public int CutinType
        {
            get
            {
                return this.cutinType;
            }
            set
            {
                this.cutinType = value;
            }
        }

        [JsonProperty(PropertyName = "emotion_type")]
        [ProtoMember(6)]
        public int EmotionType
        {
            get
            {
                return this.emotionType;
            }
            set
            {
                this.emotionType = value;
            }
        }

        /// <summary>
        /// Serif is the only string and may be null, and the text is stored without trimming or
        /// length limits.
        /// </summary>
        [JsonProperty(PropertyName = "serif")]
        [ProtoMember(7)]
        public string Serif
        {
            get
            {
                return this.serif;
            }
            set
            {
                this.serif = value;
            }
        }

        [JsonProperty(PropertyName = "position")]
        [ProtoMember(8)]
        public int Position
        {
            get
            {
                return this.position;
            }
            set
            {
                this.position = value;
            }
        }

        [JsonProperty(PropertyName = "point_master_id")]
        [ProtoMember(9)]
        public long PointMasterId
        {
            get
            {
                return this.pointMasterId;
            }
            set
            {
                this.pointMasterId = value;
            }
        }

        /// <summary>
        /// Both serializers build the object through this public parameterless constructor and then
        /// fill it through the setters.
        /// </summary>
        public NaviCommentMaster()
        {
        }
    }

}
