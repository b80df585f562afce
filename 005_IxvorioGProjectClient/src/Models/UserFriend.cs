/*
 * Links a user id to a friend user id, with an integer status and the time of the last update,
 * readable from JSON or protobuf.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class UserFriend
    {
        [JsonProperty(PropertyName = "user_id")]
        [ProtoMember(1)]
        public long UserId { get; set; }

        [ProtoMember(2)]
        [JsonProperty(PropertyName = "friend_user_id")]
        public long FriendUserId { get; set; }

        [ProtoMember(3)]
        [JsonProperty(PropertyName = "status")]
        public int Status { get; set; }

        /// <summary>
        /// Non-nullable, so an absent value reads as DateTime.MinValue.
        /// </summary>
        [JsonProperty(PropertyName = "updated")]
        [ProtoMember(4)]
        public DateTime Updated { get; set; }
    }
}
