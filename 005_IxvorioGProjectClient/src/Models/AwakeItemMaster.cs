/*
 * Holds a minimal record that pairs an id with a name, mapped to JSON keys and to protobuf tags 1
 * and 2.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract()]
    public class AwakeItemMaster
    {
        [ProtoMember(1), JsonProperty("awake_item_master_id")] public long AwakeItemMasterId { get; set; }
        [ProtoMember(2), JsonProperty("name")] public string Name { get; set; }
    }
}
