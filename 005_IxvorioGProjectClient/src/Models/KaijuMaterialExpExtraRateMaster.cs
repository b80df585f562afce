/*
 * Record pairing a kaiju master id with a material experience extra rate, serializable as JSON or
 * protobuf.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class KaijuMaterialExpExtraRateMaster
    {
        [JsonProperty("kaiju_master_id")]
        [ProtoMember(1)]
        public long KaijuMasterId { get; set; }

        [ProtoMember(2)]
        [JsonProperty("material_exp_extra_rate")]
        public long MaterialExpExtraRate { get; set; }
    }
}
