/*
 * Carries a user's int counters for help, comments, requests, hellos, and pvp wins and losses,
 * together with the user id, for transfer as protobuf or JSON. Each counter maps to its own tag
 * from 2 to 7 and to its own snake_case JSON key. The properties only pass values to and from
 * their fields, so the counts are neither checked nor kept in step with one another.
 */
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models {
    [ProtoContract]
    public class UserCounter {
        private long _UserId;

        private int _HelpCount;

        private int _CommentCount;

        private int _RequestCount;

        private int _HelloCount;

        private int _PvpWinCount;

        private int _PvpLoseCount;

        /// <summary>
        /// The JSON and ProtoBuf attributes appear in a different order on different properties,
        /// but attribute order has no effect, because only the tag number and the key name matter.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName="user_id")]
        [global::ProtoBuf.ProtoMember(1)]
        public long UserId {
            get {
                return this._UserId;
            }
            set {
                this._UserId = value;
            }
        }

        [global::ProtoBuf.ProtoMember(2)]
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName="help_count")]
        public int HelpCount {
            get {
                return this._HelpCount;
            }
            set {
                this._HelpCount = value;
            }
        }

        [global::ProtoBuf.ProtoMember(3)]
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName="comment_count")]
        public int CommentCount {
            get {
                return this._CommentCount;
            }
            set {
                this._CommentCount = value;
            }
        }

        [global::ProtoBuf.ProtoMember(4)]
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName="request_count")]
        public int RequestCount {
            get {
                return this._RequestCount;
            }
            set {
                this._RequestCount = value;
            }
        }

        [global::ProtoBuf.ProtoMember(5)]
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName="hello_count")]
        public int HelloCount {
            get {
                return this._HelloCount;
            }
            set {
                this._HelloCount = value;
            }
        }

        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName="pvp_win_count")]
        [global::ProtoBuf.ProtoMember(6)]
        public int PvpWinCount {
            get {
                return this._PvpWinCount;
            }
            set {
                this._PvpWinCount = value;
            }
        }

        [global::ProtoBuf.ProtoMember(7)]
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName="pvp_lose_count")]
        public int PvpLoseCount {
            get {
                return this._PvpLoseCount;
            }
            set {
                this._PvpLoseCount = value;
            }
        }
    }
}
