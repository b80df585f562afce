/*
 * Describes one block record that can be read either from JSON under snake_case keys or from
 * protobuf-net binary by tags 1 to 3.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract()]
    public class BlockMaster
    {
        [JsonProperty(PropertyName = "block_master_id")]
        [ProtoMember(1)]
        public long BlockMasterId { get; set; }

        [JsonProperty(PropertyName = "name")]
        [ProtoMember(2)]
        public string Name { get; set; }

        /// <summary>
        /// Links the block to its owning world record by id.
        /// </summary>
        [JsonProperty(PropertyName = "world_master_id")]
        [ProtoMember(3)]
        public long WorldMasterId { get; set; }
    }
}
