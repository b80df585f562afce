/*
 * Holds one record of twenty-six values, each exposed as a get/set property over a private field,
 * so the same object can be filled from JSON through Newtonsoft.Json or from a protobuf stream
 * through protobuf-net. Each property carries a snake_case JSON key and a protobuf tag from 1 to
 * 26. Those two labels, not the C# names, decide which input value lands in which field. The
 * properties do no checking or conversion, so whatever the source holds is stored as is, and a
 * value missing from the input leaves its field at zero or null.
 */
using Newtonsoft.Json;
using ProtoBuf;
namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// ProtoContract makes protobuf-net serialize only members marked with ProtoMember, so a new
    /// property without a tag is skipped on the protobuf path, while Newtonsoft.Json still reads
    /// and writes it as a public property.
    /// </summary>
    [ProtoContract]
    public class KaijuMaster
    {
        /// <summary>
        /// Backing fields start at zero, or null for the name, and keep those values for any key
        /// the input lacks.
        /// </summary>
        private long kaijuMasterId;
        private long characterMasterId;
        private long variationId;
        private int elementId;
        private long elementEffectId;
        private int attributeId;
        /// <summary>
        /// name is the only reference-typed field, so it is the one value that can be null after
        /// loading.
        /// </summary>
        private string name;
        private int rank;
        private int maxRank;
        private int maxLevel;
        private int hp;
        private int attack;
        private int defense;
        private int speed;
        private int critical;
        private int avoid;
        private long skillListId;
        private int awakeMax;
        private long kaijuGwaveMasterId;
        private int size;
        private int materialExpBase;
        private int materialExpRate;
        private int materialCostBase;
        private int evolutionCostRate;
        private long spSkillListMasterId;
        private int kaijuBookFlag;
        /// <summary>
        /// Tag numbers identify fields on the wire, so changing or reusing one breaks reading of
        /// data written with the old number; renaming the property is harmless as long as both
        /// attributes stay the same.
        /// </summary>
        [ProtoMember(1)]
        [JsonProperty(PropertyName = "kaiju_master_id")]
        public long KaijuMasterId
        {
            get
            {
                return this.kaijuMasterId;
            }
            set
            {
                this.kaijuMasterId = value;
            }
        }

        /// <summary>
        /// The order of the two attributes on a property has no effect: some properties list
        /// JsonProperty first and others list ProtoMember first, with the same result.
        /// </summary>
        [JsonProperty(PropertyName = "character_master_id")]
        [ProtoMember(2)]
        public long CharacterMasterId
        {
            get
            {
                return this.characterMasterId;
            }
            set
            {
                this.characterMasterId = value;
            }
        }

        [ProtoMember(3)]
        [JsonProperty(PropertyName = "variation_id")]
        public long VariationId
        {
            get
            {
                return this.variationId;
            }
            set
            {
                this.variationId = value;
            }
        }

        /// <summary>
        /// ElementId is an int while the neighbouring ids are long, so a JSON number beyond the
        /// 32-bit range fails to load into it rather than being cut down.
        /// </summary>
        [JsonProperty(PropertyName = "element_id")]
        [ProtoMember(4)]
        public int ElementId
        {
            get
            {
                return this.elementId;
            }
            set
            {
                this.elementId = value;
            }
        }

        [JsonProperty(PropertyName = "element_effect_id")]
        [ProtoMember(5)]
        public long ElementEffectId
        {
            get
            {
                return this.elementEffectId;
            }
            set
            {
                this.elementEffectId = value;
            }
        }

        [ProtoMember(6)]
        [JsonProperty(PropertyName = "attribute_id")]
        public int AttributeId
        {
            get
            {
                return this.attributeId;
            }
            set
            {
                this.attributeId = value;
            }
        }

        /// <summary>
        /// The setter stores a null or empty name unchanged, and nothing here substitutes a
        /// default.
        /// </summary>
        [ProtoMember(7)]
        [JsonProperty(PropertyName = "name")]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        [JsonProperty(PropertyName = "rank")]
        [ProtoMember(8)]
        public int Rank
        {
            get
            {
                return this.rank;
            }
            set
            {
                this.rank = value;
            }
        }

        /// <summary>
        /// MaxRank and Rank are separate stored values, and no setter keeps Rank at or below
        /// MaxRank, so any such limit has to be kept by the data or by callers.
        /// </summary>
        [ProtoMember(9)]
        [JsonProperty(PropertyName = "max_rank")]
        public int MaxRank
        {
            get
            {
                return this.maxRank;
            }
            set
            {
                this.maxRank = value;
            }
        }

        [ProtoMember(10)]
        [JsonProperty(PropertyName = "max_level")]
        public int MaxLevel
        {
            get
            {
                return this.maxLevel;
            }
            set
            {
                this.maxLevel = value;
            }
        }

        /// <summary>
        /// The stat properties from Hp to Avoid are plain ints with no range checks, so negative or
        /// very large values load as given.
        /// </summary>
        [JsonProperty(PropertyName = "hp")]
        [ProtoMember(11)]
        public int Hp
        {
            get
            {
                return this.hp;
            }
            set
            {
                this.hp = value;
            }
        }

        [JsonProperty(PropertyName = "attack")]
        [ProtoMember(12)]
        public int Attack
        {
            get
            {
                return this.attack;
            }
            set
            {
                this.attack = value;
            }
        }

        [ProtoMember(13)]
        [JsonProperty(PropertyName = "defense")]
        public int Defense
        {
            get
            {
                return this.defense;
            }
            set
            {
                this.defense = value;
            }
        }

        [ProtoMember(14)]
        [JsonProperty(PropertyName = "speed")]
        public int Speed
        {
            get
            {
                return this.speed;
            }
            set
            {
                this.speed = value;
            }
        }

        [JsonProperty(PropertyName = "critical")]
        [ProtoMember(15)]
        public int Critical
        {
            get
            {
                return this.critical;
            }
            set
            {
                this.critical = value;
            }
        }

        [ProtoMember(16)]
        [JsonProperty(PropertyName = "avoid")]
        public int Avoid
        {
            get
            {
                return this.avoid;
            }
            set
            {
                this.avoid = value;
            }
        }

        [JsonProperty(PropertyName = "skill_list_id")]
        [ProtoMember(17)]
        public long SkillListId
        {
            get
            {
                return this.skillListId;
            }
            set
            {
                this.skillListId = value;
            }
        }

        [ProtoMember(18)]
        [JsonProperty(PropertyName = "awake_max")]
        public int AwakeMax
        {
            get
            {
                return this.awakeMax;
            }
            set
            {
                this.awakeMax = value;
            }
        }

        [JsonProperty(PropertyName = "kaiju_gwave_master_id")]
        [ProtoMember(19)]
        public long KaijuGwaveMasterId
        {
            get
            {
                return this.kaijuGwaveMasterId;
            }
            set
            {
                this.kaijuGwaveMasterId = value;
            }
        }

        [JsonProperty(PropertyName = "size")]
        [ProtoMember(20)]
        public int Size
        {
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
            }
        }

        /// <summary>
        /// MaterialExpBase through EvolutionCostRate are stored exactly as received, and this class
        /// performs no arithmetic on them.
        /// </summary>
        [ProtoMember(21)]
        [JsonProperty(PropertyName = "material_exp_base")]
        public int MaterialExpBase
        {
            get
            {
                return this.materialExpBase;
            }
            set
            {
                this.materialExpBase = value;
            }
        }

        [JsonProperty(PropertyName = "material_exp_rate")]
        [ProtoMember(22)]
        public int MaterialExpRate
        {
            get
            {
                return this.materialExpRate;
            }
            set
            {
                this.materialExpRate = value;
            }
        }

        [JsonProperty(PropertyName = "material_cost_base")]
        [ProtoMember(23)]
        public int MaterialCostBase
        {
            get
            {
                return this.materialCostBase;
            }
            set
            {
                this.materialCostBase = value;
            }
        }

        [JsonProperty(PropertyName = "evolution_cost_rate")]
        [ProtoMember(24)]
        public int EvolutionCostRate
        {
            get
            {
                return this.evolutionCostRate;
            }
            set
            {
                this.evolutionCostRate = value;
            }
        }

        [ProtoMember(25)]
        [JsonProperty(PropertyName = "sp_skill_list_master_id")]
        public long SpSkillListMasterId
        {
            get
            {
                return this.spSkillListMasterId;
            }
            set
            {
                this.spSkillListMasterId = value;
            }
        }

        /// <summary>
        /// KaijuBookFlag is an int rather than a bool, so values other than 0 and 1 load without
        /// complaint.
        /// </summary>
        [JsonProperty(PropertyName = "kaiju_book_flag")]
        [ProtoMember(26)]
        public int KaijuBookFlag
        {
            get
            {
                return this.kaijuBookFlag;
            }
            set
            {
                this.kaijuBookFlag = value;
            }
        }

        /// <summary>
        /// Both serializers call this public parameterless constructor to create an empty instance
        /// before setting properties one by one. Removing it while adding another constructor would
        /// leave them without the constructor they call by default.
        /// </summary>
        public KaijuMaster()
        {
        }
    }

}
