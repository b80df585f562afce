/*
 * Holds the fixed data for one kaiju enemy: its identity, element and attribute, rank and level
 * caps, base combat stats, skill ids, and material and evolution cost factors. Every property is
 * mapped twice, once to a JSON key for Newtonsoft.Json and once to a protobuf-net field number.
 * The two mappings are independent, so renaming a key leaves the binary format untouched, and the
 * reverse also holds.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// Field numbers run from 1 to 26 with no gaps, so a new member needs a fresh number. The order
    /// of the two attributes on a property has no effect.
    /// </summary>
    [ProtoContract]
    public class KaijuEnemyMaster
    {
        /// <summary>
        /// A key that is absent from the input leaves a number at 0 and a string at null, so a zero
        /// id may mean the value was never sent.
        /// </summary>
        [JsonProperty("kaiju_enemy_master_id")]
        [ProtoMember(1)]
        public long KaijuEnemyMasterId { get; set; }

        [JsonProperty("character_master_id")]
        [ProtoMember(2)]
        public long CharacterMasterId { get; set; }

        [JsonProperty("variation_id")]
        [ProtoMember(3)]
        public long VariationId { get; set; }

        [JsonProperty("element_id")]
        [ProtoMember(4)]
        public int ElementId { get; set; }

        [JsonProperty("element_effect_id")]
        [ProtoMember(5)]
        public long ElementEffectId { get; set; }

        [JsonProperty("attribute_id")]
        [ProtoMember(6)]
        public int AttributeId { get; set; }

        [JsonProperty("name")]
        [ProtoMember(7)]
        public string Name { get; set; }

        [JsonProperty("rank")]
        [ProtoMember(8)]
        public int Rank { get; set; }

        [ProtoMember(9)]
        [JsonProperty("max_rank")]
        public int MaxRank { get; set; }

        [ProtoMember(10)]
        [JsonProperty("max_level")]
        public int MaxLevel { get; set; }

        [JsonProperty("hp")]
        [ProtoMember(11)]
        public int Hp { get; set; }

        [JsonProperty("attack")]
        [ProtoMember(12)]
        public int Attack { get; set; }

        [ProtoMember(13)]
        [JsonProperty("defense")]
        public int Defense { get; set; }

        [JsonProperty("speed")]
        [ProtoMember(14)]
        public int Speed { get; set; }

        [ProtoMember(15)]
        [JsonProperty("critical")]
        public int Critical { get; set; }

        [JsonProperty("avoid")]
        [ProtoMember(16)]
        public int Avoid { get; set; }

        [JsonProperty("skill_list_id")]
        [ProtoMember(17)]
        public long SkillListId { get; set; }

        [ProtoMember(18)]
        [JsonProperty("awake_max")]
        public int AwakeMax { get; set; }

        [ProtoMember(19)]
        [JsonProperty("kaiju_gwave_master_id")]
        public long KaijuGwaveMasterId { get; set; }

        [JsonProperty("size")]
        [ProtoMember(20)]
        public int Size { get; set; }

        [ProtoMember(21)]
        [JsonProperty("material_exp_base")]
        public int MaterialExpBase { get; set; }

        [ProtoMember(22)]
        [JsonProperty("material_exp_rate")]
        public int MaterialExpRate { get; set; }

        [ProtoMember(23)]
        [JsonProperty("material_cost_base")]
        public int MaterialCostBase { get; set; }

        [ProtoMember(24)]
        [JsonProperty("evolution_cost_rate")]
        public int EvolutionCostRate { get; set; }

        /// <summary>
        /// This is the only nullable member. When the key is absent or null it stays null instead
        /// of becoming 0, and protobuf-net writes no field for a null value.
        /// </summary>
        [JsonProperty("sp_skill_list_master_id")]
        [ProtoMember(25)]
        public long? SpSkillListMasterId { get; set; }

        [ProtoMember(26)]
        [JsonProperty("kaiju_book_flag")]
        public int KaijuBookFlag { get; set; }
    }
}
