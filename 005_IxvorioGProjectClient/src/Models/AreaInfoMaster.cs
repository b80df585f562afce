/*
 * Holds descriptive info for one area, mapped to JSON keys and protobuf tags 1 to 5.
 */
using Newtonsoft.Json;
using ProtoBuf;


namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract()]
    public class AreaInfoMaster
    {
        [ProtoMember(1), JsonProperty("area_master_id")] public long AreaMasterId { get; set; }
        [ProtoMember(2), JsonProperty("description")] public string Description { get; set; }
        /// <summary>
        /// These three fields stay plain strings, and this class does no parsing of them.
        /// </summary>
        [ProtoMember(3), JsonProperty("core_types")] public string CoreTypes { get; set; }
        [ProtoMember(4), JsonProperty("awake_item_master_ids")] public string AwakeItemMasterIds { get; set; }
        [ProtoMember(5), JsonProperty("kaiju_master_ids")] public string KaijuMasterIds { get; set; }
    }
}
