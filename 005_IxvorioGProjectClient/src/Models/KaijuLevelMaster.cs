/*
 * Holds the stats, experience figures, training cost factor and sell price for one level of one
 * attribute. Each property is mapped to a JSON key and a protobuf field number in the same way as
 * the other records.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class KaijuLevelMaster
    {
        [JsonProperty("attribute_id")]
        [ProtoMember(1)]
        public int AttributeId { get; set; }

        [JsonProperty("level")]
        [ProtoMember(2)]
        public int Level { get; set; }

        [JsonProperty("hp")]
        [ProtoMember(3)]
        public int Hp { get; set; }

        [JsonProperty("attack")]
        [ProtoMember(4)]
        public int Attack { get; set; }

        [JsonProperty("defense")]
        [ProtoMember(5)]
        public int Defense { get; set; }

        /// <summary>
        /// Exp and ExpAdd are 32-bit ints, so they cannot hold values above 2,147,483,647, and
        /// Newtonsoft.Json fails on a larger JSON number.
        /// </summary>
        [ProtoMember(6)]
        [JsonProperty("exp")]
        public int Exp { get; set; }

        [ProtoMember(7)]
        [JsonProperty("exp_add")]
        public int ExpAdd { get; set; }

        [JsonProperty("training_cost_rate")]
        [ProtoMember(8)]
        public int TrainingCostRate { get; set; }

        [ProtoMember(9)]
        [JsonProperty("sell_price")]
        public int SellPrice { get; set; }
    }
}
