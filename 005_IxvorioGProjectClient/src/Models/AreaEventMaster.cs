/*
 * Holds one area event row that can be read from JSON by snake_case keys or from protobuf by the
 * numbered ProtoMember tags. The class has only settable properties and no logic, so it checks no
 * values and ties no fields together.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System;


namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract()]
    public class AreaEventMaster
    {
        /// <summary>
        /// Protobuf matches fields by tag number, not by name, so these tags must stay fixed once
        /// data has been written.
        /// </summary>
        [ProtoMember(1), JsonProperty("area_event_master_id")] public long AreaEventMasterId { get; set; }
        [ProtoMember(2), JsonProperty("area_master_id")] public long AreaMasterId { get; set; }
        [ProtoMember(3), JsonProperty("start_date")] public DateTime StartDate { get; set; }
        [ProtoMember(4), JsonProperty("end_date")] public DateTime EndDate { get; set; }
        [ProtoMember(5), JsonProperty("start_hour")] public int StartHour { get; set; }
        [ProtoMember(6), JsonProperty("end_hour")] public int EndHour { get; set; }
        [ProtoMember(7), JsonProperty("weekday")] public int Weekday { get; set; }
        [ProtoMember(8), JsonProperty("type")] public int Type { get; set; }
        /// <summary>
        /// The JSON key is set by JsonProperty, so renaming the C# property changes neither the key
        /// nor the tag.
        /// </summary>
        [ProtoMember(9), JsonProperty("image_name")] public string ImageName { get; set; }
    }
}
