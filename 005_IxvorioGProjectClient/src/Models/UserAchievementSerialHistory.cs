/*
 * Holds one user's record of an achievement serial as a plain data object that can be read and
 * written both as protobuf, through ProtoMember tags 1 to 5, and as JSON, through snake_case keys
 * such as achievement_serial. Each property only reads or writes its own backing field, so nothing
 * is validated and no state is shared between properties.
 */
using System;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models {
    [ProtoContract]
    public class UserAchievementSerialHistory {
        private long _UserId;

        private long _AchievementSerialMasterId;

        private string _AchievementSerial;

        private int _IsRead;

        private DateTime _Created;

        /// <summary>
        /// Tag numbers, not property names, identify fields in protobuf data, so changing tag 1
        /// here would stop data that is already encoded from filling UserId.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName="user_id")]
        public long UserId {
            get {
                return this._UserId;
            }
            set {
                this._UserId = value;
            }
        }

        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName="achievement_serial_master_id")]
        [global::ProtoBuf.ProtoMember(2)]
        public long AchievementSerialMasterId {
            get {
                return this._AchievementSerialMasterId;
            }
            set {
                this._AchievementSerialMasterId = value;
            }
        }

        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName="achievement_serial")]
        [global::ProtoBuf.ProtoMember(3)]
        public string AchievementSerial {
            get {
                return this._AchievementSerial;
            }
            set {
                this._AchievementSerial = value;
            }
        }

        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName="is_read")]
        [global::ProtoBuf.ProtoMember(4)]
        public int IsRead {
            get {
                return this._IsRead;
            }
            set {
                this._IsRead = value;
            }
        }

        [global::ProtoBuf.ProtoMember(5)]
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName="created")]
        public DateTime Created {
            get {
                return this._Created;
            }
            set {
                this._Created = value;
            }
        }
    }
}
