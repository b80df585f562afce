/*
 * Records that a user has a destroy mode tutorial entry together with its creation time,
 * serialized through protobuf tags 1 and 2 and the JSON keys user_id and created.
 */
using System;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models {
    [ProtoContract]
    public class UserDestroyModeTutorial {
        private long _UserId;

        private DateTime _Created;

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

        [global::ProtoBuf.ProtoMember(2)]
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
