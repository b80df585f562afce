/*
 * Record naming a database and table with an optional lock order, as JSON or protobuf.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class LockOrderMaster
    {
        [JsonProperty("db")]
        [ProtoMember(1)]
        public string Db { get; set; }

        [JsonProperty("table")]
        [ProtoMember(2)]
        public string Table { get; set; }

        /// <summary>
        /// Nullable, so an absent value stays null, not 0.
        /// </summary>
        [ProtoMember(3)]
        [JsonProperty("lock_order")]
        public int? LockOrder { get; set; }
    }
}
