/*
 * Pairs a skill detail id with one detail string, mapped to protobuf-net tags 1 and 2 and to
 * snake_case JSON keys. The string stays null when absent from the input.
 */
using ProtoBuf;
using Newtonsoft.Json;
namespace Ixvorio.GProject.Client.Models
{
        [ProtoContract()]
        public class SkillDetailMaster
        {
                        long _SkillDetailMasterId;
                        [ProtoMember(1),JsonProperty(PropertyName = "skill_detail_master_id")]
            public long SkillDetailMasterId
            {
                get { return _SkillDetailMasterId; }
                set { _SkillDetailMasterId = value; }
            }
            string _SkillDetail;
            [ProtoMember(2)]            [JsonProperty(PropertyName = "skill_detail")]
            public string SkillDetail
            {
                get { return _SkillDetail; }
                set { _SkillDetail = value; }
            }
    }
}
