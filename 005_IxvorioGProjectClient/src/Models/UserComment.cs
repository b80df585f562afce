/*
 * Carries one comment record, serializable as JSON through Newtonsoft.Json and as protobuf through
 * protobuf-net. It holds two user ids, the comment id, the body text and the creation time, each
 * with a fixed JSON key and field tag.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class UserComment
    {
        [JsonProperty(PropertyName = "user_id")]
        [ProtoMember(1)]
        public long UserId { get; set; }

        [JsonProperty(PropertyName = "comment_id")]
        [ProtoMember(2)]
        public long CommentId { get; set; }

        [ProtoMember(3)]
        [JsonProperty(PropertyName = "comment_user_id")]
        public long CommentUserId { get; set; }

        [ProtoMember(4)]
        [JsonProperty(PropertyName = "body")]
        public string Body { get; set; }

        [ProtoMember(5)]
        [JsonProperty(PropertyName = "created")]
        public DateTime Created { get; set; }
    }
}
