/*
 * Holds one skill calculation record: an id and four int settings, each a bare get/set over a
 * private field. They map to protobuf-net tags 1 to 5 and to snake_case JSON keys.
 */
using ProtoBuf;
using Newtonsoft.Json;
namespace Ixvorio.GProject.Client.Models
{
        [ProtoContract()]
        public class SkillCalcMaster
        {
                        long _SkillCalcMasterId;
                        [ProtoMember(1),JsonProperty(PropertyName = "skill_calc_master_id")]
            public long SkillCalcMasterId
            {
                get { return _SkillCalcMasterId; }
                set { _SkillCalcMasterId = value; }
            }
            int _IsMultiple;
            /// <summary>
            /// IsMultiple is an int, not a bool, so any integer is kept as given, not only 0 and 1.
            /// </summary>
            [ProtoMember(2)]            [JsonProperty(PropertyName = "is_multiple")]
            public int IsMultiple
            {
                get { return _IsMultiple; }
                set { _IsMultiple = value; }
            }
            int _TargetSelectType;
            /// <summary>
            /// The target fields are plain ints with no list of allowed values here.
            /// </summary>
            [ProtoMember(3)]            [JsonProperty(PropertyName = "target_select_type")]
            public int TargetSelectType
            {
                get { return _TargetSelectType; }
                set { _TargetSelectType = value; }
            }
            int _TargetScale;
            /// <summary>
            /// TargetScale and EffectParam are stored without range checks, so zero or negative
            /// values pass through unchanged.
            /// </summary>
            [ProtoMember(4)]            [JsonProperty(PropertyName = "target_scale")]
            public int TargetScale
            {
                get { return _TargetScale; }
                set { _TargetScale = value; }
            }
            int _EffectParam;
            [ProtoMember(5)]            [JsonProperty(PropertyName = "effect_param")]
            public int EffectParam
            {
                get { return _EffectParam; }
                set { _EffectParam = value; }
            }
    }
}
