/*
 * Holds one area row in the same two-way form: JSON snake_case keys for text input and ProtoMember
 * tags for protobuf. Like the other records, it has public get/set properties and no logic.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System;


namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract()]
    public class AreaMaster
    {
        [ProtoMember(1), JsonProperty("area_master_id")] public long AreaMasterId { get; set; }
        [ProtoMember(2), JsonProperty("name")] public string Name { get; set; }
        [ProtoMember(3), JsonProperty("block_master_id")] public long BlockMasterId { get; set; }
        /// <summary>
        /// Tags are numbered per class, so tag 4 here has nothing to do with tag 4 in
        /// AreaEventMaster. Changing a number breaks data that has already been serialized.
        /// </summary>
        [ProtoMember(4), JsonProperty("start_time")] public DateTime StartTime { get; set; }
        [ProtoMember(5), JsonProperty("end_time")] public DateTime EndTime { get; set; }
        [ProtoMember(6), JsonProperty("weekday")] public int Weekday { get; set; }
        [ProtoMember(7), JsonProperty("event_type")] public int EventType { get; set; }
        [ProtoMember(8), JsonProperty("param")] public int Param { get; set; }
        [ProtoMember(9), JsonProperty("image_name")] public string ImageName { get; set; }
    }
}
