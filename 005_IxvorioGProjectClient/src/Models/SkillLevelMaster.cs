/*
 * Holds one skill-level record that can be read from JSON through snake_case keys or from protobuf
 * through field numbers 1 to 5.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// スキルレベルマスタ
    /// </summary>
    [ProtoContract]
    public class SkillLevelMaster
    {
        /// <summary>
        /// Data already serialized with these protobuf numbers decodes only while each number stays
        /// on the same property.
        /// </summary>
        [JsonProperty(PropertyName = "skill_attribute_id")] [ProtoMember(1)] public long SkillAttributeId { get; set; }

        [JsonProperty(PropertyName = "skill_level")] [ProtoMember(2)] public int SkillLevel { get; set; }
        
        /// <summary>
        /// The JSON key must match the incoming data exactly, spelling included.
        /// </summary>
        [JsonProperty(PropertyName = "stanby_turn")] [ProtoMember(3)] public int StanbyTurn { get; set; }
        
        [JsonProperty(PropertyName = "command_rate_param")] [ProtoMember(4)] public int CommandRateParam { get; set; }
        
        [JsonProperty(PropertyName = "duration")] [ProtoMember(5)] public int Duration { get; set; }
    }
}
