/*
 * Pairs a user id and a gacha master id with an int count, keyed for both JSON and protobuf.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class UserGachaLimit
    {
        [ProtoMember(1)]
        [JsonProperty(PropertyName = "user_id")]
        public long UserId { get; set; }

        [JsonProperty(PropertyName = "gacha_master_id")]
        [ProtoMember(2)]
        public int GachaMasterId { get; set; }

        /// <summary>
        /// Reads as 0 when the field is absent in either format.
        /// </summary>
        [JsonProperty(PropertyName = "count")]
        [ProtoMember(3)]
        public int Count { get; set; }
    }
}
