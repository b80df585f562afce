/*
 * Holds one logged user action: the user id, the page name, the level, the action and its
 * parameter as free-form strings, and the time of the action. It can be serialized as JSON with
 * snake_case keys and as protobuf with tags 1 to 7.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class UserActionLog
    {
        [ProtoMember(1)]
        [JsonProperty(PropertyName = "user_action_log_id")]
        public int UserActionLogId { get; set; }

        [ProtoMember(2)]
        [JsonProperty(PropertyName = "user_id")]
        public long UserId { get; set; }

        [JsonProperty(PropertyName = "page_name")]
        [ProtoMember(3)]
        public string PageName { get; set; }

        /// <summary>
        /// Held as a string, unlike the int Level on User.
        /// </summary>
        [ProtoMember(4)]
        [JsonProperty(PropertyName = "level")]
        public string Level { get; set; }

        [JsonProperty(PropertyName = "action")]
        [ProtoMember(5)]
        public string Action { get; set; }

        [ProtoMember(6)]
        [JsonProperty(PropertyName = "param")]
        public string Param { get; set; }

        [JsonProperty(PropertyName = "timestamp")]
        [ProtoMember(7)]
        public DateTime Timestamp { get; set; }
    }
}
