namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// スキル名前マスタ
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class SkillNameMaster
    {
        /// <summary>
        /// スキル名前マスターID
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "skill_name_master_id")]
        [ProtoBuf.ProtoMember(1)]
        public long SkillNameMasterId { get; set; }

        /// <summary>
        /// スキル名前
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "skill_name")]
        [ProtoBuf.ProtoMember(2, IsRequired = false)]
        public string SkillName { get; set; }
    }
}
