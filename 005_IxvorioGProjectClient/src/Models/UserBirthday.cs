/*
 * Pairs a user id with an optional birthday integer, mapped to protobuf tags 1 and 2 and to the
 * JSON keys user_id and birthday.
 */
using System;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models {
    [ProtoContract]
    public class UserBirthday {
        private long _UserId;

        private Nullable<int> _Birthday;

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
        [global::Newtonsoft.Json.JsonPropertyAttribute(PropertyName="birthday")]
        public Nullable<int> Birthday {
            get {
                return this._Birthday;
            }
            set {
                this._Birthday = value;
            }
        }
    }
}
