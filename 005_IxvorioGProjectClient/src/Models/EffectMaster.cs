/*
 * Describes an effect record keyed by a long id. It has up to three slots, each holding a file
 * name, a point name and a nullable timing, followed by a character animation name and the
 * SeFileName string. Json.NET maps the snake_case keys, and protobuf-net uses tags 1 to 12 laid
 * out three per slot in slot order, so slot n takes tags 3n+2 to 3n+4. Properties only wrap
 * private fields.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class EffectMaster
    {
        [ProtoMember(1), JsonProperty("effect_master_id")]
        public long EffectMasterId {
            get {
                return effectMasterId;
            }
            set {
                effectMasterId = value;
            }
        }
        private long effectMasterId;

        [ProtoMember(2), JsonProperty("effect_file_name_0")]
        public string EffectFileName0 {
            get {
                return effectFileName0;
            }
            set {
                effectFileName0 = value;
            }
        }
        private string effectFileName0;

        [ProtoMember(3), JsonProperty("effect_point_name_0")]
        public string EffectPointName0 {
            get {
                return effectPointName0;
            }
            set {
                effectPointName0 = value;
            }
        }
        private string effectPointName0;

        /// <summary>
        /// The timing is int?, so a slot with no timing stays null instead of collapsing to 0, and
        /// readers must check HasValue before using it. The JSON key is spelled effect_timming_0,
        /// and the payload's spelling must match it.
        /// </summary>
        [JsonProperty("effect_timming_0"), ProtoMember(4)]
        public int? EffectTimming0 {
            get {
                return effectTimming0;
            }
            set {
                effectTimming0 = value;
            }
        }
        private int? effectTimming0;

        /// <summary>
        /// Slot 1 repeats slot 0's three fields at tags 5 to 7. A slot whose strings and timing are
        /// all null carries no effect data.
        /// </summary>
        [ProtoMember(5), JsonProperty("effect_file_name_1")]
        public string EffectFileName1 {
            get {
                return effectFileName1;
            }
            set {
                effectFileName1 = value;
            }
        }
        private string effectFileName1;

        [ProtoMember(6), JsonProperty("effect_point_name_1")]
        public string EffectPointName1 {
            get {
                return effectPointName1;
            }
            set {
                effectPointName1 = value;
            }
        }
        private string effectPointName1;

        [ProtoMember(7), JsonProperty("effect_timming_1")]
        public int? EffectTimming1 {
            get {
                return effectTimming1;
            }
            set {
                effectTimming1 = value;
            }
        }
        private int? effectTimming1;

        [JsonProperty("effect_file_name_2"), ProtoMember(8)]
        public string EffectFileName2 {
            get {
                return effectFileName2;
            }
            set {
                effectFileName2 = value;
            }
        }
        private string effectFileName2;

        [JsonProperty("effect_point_name_2"), ProtoMember(9)]
        public string EffectPointName2 {
            get {
                return effectPointName2;
            }
            set {
                effectPointName2 = value;
            }
        }
        private string effectPointName2;

        /// <summary>
        /// Tag 10 closes the third slot and tags 11 and 12 follow for the remaining strings, so any
        /// added slot would need tags above 12 to keep existing data readable.
        /// </summary>
        [ProtoMember(10), JsonProperty("effect_timming_2")]
        public int? EffectTimming2 {
            get {
                return effectTimming2;
            }
            set {
                effectTimming2 = value;
            }
        }
        private int? effectTimming2;

        /// <summary>
        /// This string and SeFileName belong to the record as a whole, not to any of the three
        /// slots.
        /// </summary>
        [JsonProperty("character_animation_name"), ProtoMember(11)]
        public string CharacterAnimationName {
            get {
                return characterAnimationName;
            }
            set {
                characterAnimationName = value;
            }
        }
        private string characterAnimationName;

        [JsonProperty("se_file_name"), ProtoMember(12)]
        public string SeFileName {
            get {
                return seFileName;
            }
            set {
                seFileName = value;
            }
        }
        private string seFileName;
    }
}
