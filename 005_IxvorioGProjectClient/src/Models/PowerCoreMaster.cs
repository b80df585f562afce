/*
 * Data contract for one power core at one level, read as protobuf by tags 1 to 14 or as JSON by
 * the snake_case keys. The accessors only pass values to and from the backing fields. Changing a
 * tag or key stops existing data from filling that property, while renaming a property is
 * harmless.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// One power core at one level. The *Param bonuses are nullable: null leaves a stat alone.
    /// </summary>
    [ProtoContract]
    public class PowerCoreMaster
    {
        private long _powerCoreMasterId;
        private int _level;
        private string _name;
        /// <summary>
        /// CoreType is a plain int, the kind of value held by PowerCoreBonusPatternMaster's
        /// nullable Core1..Core6 slots. In C#, comparing it with a null slot gives false, never a
        /// match.
        /// </summary>
        private int _coreType;
        /// <summary>
        /// ParamType and Rank are not nullable, so a row lacking them reads as 0.
        /// </summary>
        private int _paramType;
        private int _rank;
        /// <summary>
        /// The eight stat bonuses are nullable: one missing from the data stays null rather than 0,
        /// so a reader can tell an absent bonus from a zero one.
        /// </summary>
        private int? _hpParam;
        private int? _attackParam;
        private int? _defenseParam;
        private int? _speedParam;
        private int? _criticalParam;
        private int? _avoidParam;
        private int? _gwaveParam;
        private int? _skillParam;

        [ProtoMember(1), JsonProperty(PropertyName = "power_core_master_id")]
        public long PowerCoreMasterId {
            get { return _powerCoreMasterId; }
            set { _powerCoreMasterId = value; }
        }

        [ProtoMember(2), JsonProperty(PropertyName = "level")]
        public int Level {
            get { return _level; }
            set { _level = value; }
        }

        [ProtoMember(3), JsonProperty(PropertyName = "name")]
        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(4), JsonProperty(PropertyName = "core_type")]
        public int CoreType {
            get { return _coreType; }
            set { _coreType = value; }
        }

        [ProtoMember(5), JsonProperty(PropertyName = "param_type")]
        public int ParamType {
            get { return _paramType; }
            set { _paramType = value; }
        }

        [ProtoMember(6), JsonProperty(PropertyName = "rank")]
        public int Rank {
            get { return _rank; }
            set { _rank = value; }
        }

        /// <summary>
        /// These bonus tags run 7 to 14, three below the same stats in PowerCoreBonusPatternMaster
        /// (10 to 17). A field moved between the classes takes the tag of its new class.
        /// </summary>
        [ProtoMember(7), JsonProperty(PropertyName = "hp_param")]
        public int? HpParam {
            get { return _hpParam; }
            set { _hpParam = value; }
        }

        [ProtoMember(8), JsonProperty(PropertyName = "attack_param")]
        public int? AttackParam {
            get { return _attackParam; }
            set { _attackParam = value; }
        }

        [ProtoMember(9), JsonProperty(PropertyName = "defense_param")]
        public int? DefenseParam {
            get { return _defenseParam; }
            set { _defenseParam = value; }
        }

        [ProtoMember(10), JsonProperty(PropertyName = "speed_param")]
        public int? SpeedParam {
            get { return _speedParam; }
            set { _speedParam = value; }
        }

        [ProtoMember(11), JsonProperty(PropertyName = "critical_param")]
        public int? CriticalParam {
            get { return _criticalParam; }
            set { _criticalParam = value; }
        }

        [ProtoMember(12), JsonProperty(PropertyName = "avoid_param")]
        public int? AvoidParam {
            get { return _avoidParam; }
            set { _avoidParam = value; }
        }

        [ProtoMember(13), JsonProperty(PropertyName = "gwave_param")]
        public int? GwaveParam {
            get { return _gwaveParam; }
            set { _gwaveParam = value; }
        }

        [ProtoMember(14), JsonProperty(PropertyName = "skill_param")]
        public int? SkillParam {
            get { return _skillParam; }
            set { _skillParam = value; }
        }
    }
}
