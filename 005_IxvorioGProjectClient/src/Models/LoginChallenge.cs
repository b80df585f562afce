/*
 * Record pairing a device id with a challenge string and an optional expiry time, via JSON or
 * protobuf.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class LoginChallenge
    {
        [ProtoMember(1)]
        [JsonProperty("device_id")]
        public long DeviceId { get; set; }

        [ProtoMember(2)]
        [JsonProperty("challenge")]
        public string Challenge { get; set; }

        /// <summary>
        /// Null when no expiry is sent.
        /// </summary>
        [ProtoMember(3)]
        [JsonProperty("expires")]
        public DateTime? Expires { get; set; }
    }
}
