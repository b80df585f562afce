/*
 * Carries one record of five numeric settings with no logic, readable from JSON by snake_case key
 * or from protobuf by field numbers 1 to 5.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
	public class KaijuGwaveMaster
	{
		[JsonProperty(PropertyName = "kaiju_gwave_master_id")]
        [ProtoMember(1)]
        public long KaijuGwaveMasterId { get; set; }
        
		[JsonProperty(PropertyName = "type_id")]
        [ProtoMember(2)]
        public int TypeId { get; set; }
        
		/// <summary>
		/// Nothing checks these values, so a missing JSON key or protobuf field leaves the property
		/// at 0.
		/// </summary>
		[JsonProperty(PropertyName = "time_front")]
        [ProtoMember(3)]
        public int TimeFront { get; set; }
        
		[JsonProperty(PropertyName = "time_loop")]
        [ProtoMember(4)]
        public int TimeLoop { get; set; }
        
		[JsonProperty(PropertyName = "release_num")]
        [ProtoMember(5)]
        public int ReleaseNum { get; set; }
    }
}
