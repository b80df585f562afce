/*
 * Describes one character record, read either from JSON under snake_case keys through
 * Newtonsoft.Json or from protobuf-net binary through numbered tags. Each instance carries text
 * for display, a move type, up to three attack effect ids, a knockout effect id and several image
 * or file names. Nothing here validates or resolves the ids.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract()]
    public class CharacterMaster
    {
        /// <summary>
        /// The protobuf tags run 1 to 12 in declaration order; changing a tag number stops
        /// previously serialized data from mapping onto the right property.
        /// </summary>
        [JsonProperty(PropertyName = "character_master_id")]
        [ProtoMember(1)]
        public long CharacterMasterId { get; set; }

        [JsonProperty(PropertyName = "variation_id")]
        [ProtoMember(2)]
        public long VariationId { get; set; }

        [JsonProperty(PropertyName = "character_name")]
        [ProtoMember(3)]
        public string CharacterName { get; set; }

        [JsonProperty(PropertyName = "description")]
        [ProtoMember(4)]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "move_type")]
        [ProtoMember(5)]
        public int MoveType { get; set; }

        [JsonProperty(PropertyName = "attack_effect_master_id_0")]
        [ProtoMember(6)]
        public long AttackEffectMasterId0 { get; set; }

        /// <summary>
        /// Unlike slot 0 and the knockout id, slots 1 and 2 are nullable, so a missing effect stays
        /// null rather than becoming 0.
        /// </summary>
        [JsonProperty(PropertyName = "attack_effect_master_id_1")]
        [ProtoMember(7)]
        public long? AttackEffectMasterId1 { get; set; }

        [JsonProperty(PropertyName = "attack_effect_master_id_2")]
        [ProtoMember(8)]
        public long? AttackEffectMasterId2 { get; set; }

        [JsonProperty(PropertyName = "knockout_effect_master_id")]
        [ProtoMember(9)]
        public long KnockoutEffectMasterId { get; set; }

        [JsonProperty(PropertyName = "image_name")]
        [ProtoMember(10)]
        public string ImageName { get; set; }

        [JsonProperty(PropertyName = "cutin_image")]
        [ProtoMember(11)]
        public string CutinImage { get; set; }

        [JsonProperty(PropertyName = "navi_filename")]
        [ProtoMember(12)]
        public string NaviFilename { get; set; }
    }
}
