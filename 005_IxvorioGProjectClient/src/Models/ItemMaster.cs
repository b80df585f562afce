/*
 * Plain item record that is filled from JSON by snake_case key or from protobuf by field number,
 * with each property declaring both mappings.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// Protobuf data is matched by the numbers 1 to 6, so renumbering a member breaks reading of
    /// data that was already encoded.
    /// </summary>
    [ProtoContract]
    public class ItemMaster
    {
        [JsonProperty("item_master_id")]
        [ProtoMember(1)]
        public long ItemMasterId { get; set; }

        [JsonProperty("item_keep_type")]
        [ProtoMember(2)]
        public int ItemKeepType { get; set; }

        [ProtoMember(3)]
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        [ProtoMember(4)]
        public string Description { get; set; }

        [JsonProperty("image_name")]
        [ProtoMember(5)]
        public string ImageName { get; set; }

        [ProtoMember(6)]
        [JsonProperty("max_item_num")]
        public int MaxItemNum { get; set; }
    }
}
