/*
 * Data contract for one set-bonus row, read either as protobuf or as JSON. Each property simply
 * passes its backing field through, with no checks. The ProtoMember numbers fix the binary field
 * tags and the JsonProperty names fix the JSON keys. A property may be renamed freely, but
 * changing a number or key stops existing data from filling it.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// A set bonus that applies when a kaiju's cores include every core type Core1..Core6 names
    /// (a null slot asks for nothing). The *Param bonuses are nullable: null leaves a stat alone.
    /// </summary>
    [ProtoContract]
    public class PowerCoreBonusPatternMaster
    {
        private long _powerCoreBonusId;
        private string _name;
        private int _paramType;
        /// <summary>
        /// The core slots are nullable so a pattern can ask for fewer than six cores; a slot absent
        /// from the data stays null.
        /// </summary>
        private int? _core1;
        private int? _core2;
        private int? _core3;
        private int? _core4;
        private int? _core5;
        private int? _core6;
        /// <summary>
        /// The bonus values are nullable as well: a field missing from the data stays null instead
        /// of becoming 0, so "no bonus" can be told apart from "a bonus of 0".
        /// </summary>
        private int? _hpParam;
        private int? _attackParam;
        private int? _defenseParam;
        private int? _speedParam;
        private int? _criticalParam;
        private int? _avoidParam;
        private int? _gwaveParam;
        private int? _skillParam;

        [ProtoMember(1), JsonProperty(PropertyName = "power_core_bonus_id")]
        public long PowerCoreBonusId {
            get { return _powerCoreBonusId; }
            set { _powerCoreBonusId = value; }
        }

        [ProtoMember(2), JsonProperty(PropertyName = "name")]
        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// ParamType is not nullable, so a row without param_type reads as 0.
        /// </summary>
        [ProtoMember(3), JsonProperty(PropertyName = "param_type")]
        public int ParamType {
            get { return _paramType; }
            set { _paramType = value; }
        }

        /// <summary>
        /// Core1 to Core6 take tags 4 to 9 in order, so a new slot needs an unused tag rather than
        /// a renumbering of these.
        /// </summary>
        [ProtoMember(4), JsonProperty(PropertyName = "core1")]
        public int? Core1 {
            get { return _core1; }
            set { _core1 = value; }
        }

        [ProtoMember(5), JsonProperty(PropertyName = "core2")]
        public int? Core2 {
            get { return _core2; }
            set { _core2 = value; }
        }

        [ProtoMember(6), JsonProperty(PropertyName = "core3")]
        public int? Core3 {
            get { return _core3; }
            set { _core3 = value; }
        }

        [ProtoMember(7), JsonProperty(PropertyName = "core4")]
        public int? Core4 {
            get { return _core4; }
            set { _core4 = value; }
        }

        [ProtoMember(8), JsonProperty(PropertyName = "core5")]
        public int? Core5 {
            get { return _core5; }
            set { _core5 = value; }
        }

        [ProtoMember(9), JsonProperty(PropertyName = "core6")]
        public int? Core6 {
            get { return _core6; }
            set { _core6 = value; }
        }

        /// <summary>
        /// The bonus tags here run 10 to 17, while PowerCoreMaster numbers the same stats 7 to 14.
        /// A field copied from one class to the other must take the tag of the class it lands in.
        /// </summary>
        [ProtoMember(10), JsonProperty(PropertyName = "hp_param")]
        public int? HpParam {
            get { return _hpParam; }
            set { _hpParam = value; }
        }

        [ProtoMember(11), JsonProperty(PropertyName = "attack_param")]
        public int? AttackParam {
            get { return _attackParam; }
            set { _attackParam = value; }
        }

        [ProtoMember(12), JsonProperty(PropertyName = "defense_param")]
        public int? DefenseParam {
            get { return _defenseParam; }
            set { _defenseParam = value; }
        }

        [ProtoMember(13), JsonProperty(PropertyName = "speed_param")]
        public int? SpeedParam {
            get { return _speedParam; }
            set { _speedParam = value; }
        }

        [ProtoMember(14), JsonProperty(PropertyName = "critical_param")]
        public int? CriticalParam {
            get { return _criticalParam; }
            set { _criticalParam = value; }
        }

        [ProtoMember(15), JsonProperty(PropertyName = "avoid_param")]
        public int? AvoidParam {
            get { return _avoidParam; }
            set { _avoidParam = value; }
        }

        [ProtoMember(16), JsonProperty(PropertyName = "gwave_param")]
        public int? GwaveParam {
            get { return _gwaveParam; }
            set { _gwaveParam = value; }
        }

        [ProtoMember(17), JsonProperty(PropertyName = "skill_param")]
        public int? SkillParam {
            get { return _skillParam; }
            set { _skillParam = value; }
        }
    }
}
