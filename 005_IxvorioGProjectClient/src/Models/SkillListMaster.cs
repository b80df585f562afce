/*
 * Holds up to five skills under one record id, laid out as five numbered slots, 0 to 4, each with
 * an id, name, detail text, icon file name and effect key. The ids and effect keys are long?
 * rather than long, so an empty slot can stay null instead of reading as 0. Protobuf-net writes no
 * field for a null value, and Newtonsoft.Json with default settings writes an explicit null. There
 * is no array or list, so reading the slots takes one named property per field rather than an
 * index, and adding a slot takes five more properties and tags.
 */
using ProtoBuf;
using Newtonsoft.Json;
namespace Ixvorio.GProject.Client.Models
{
        [ProtoContract()]
        public class SkillListMaster
        {
                        long _SkillListMasterId;
                        /// <summary>
                        /// Only the record id is a plain long. It reads as 0 when absent, unlike
                        /// the nullable slot keys below.
                        /// </summary>
                        [ProtoMember(1),JsonProperty(PropertyName = "skill_list_master_id")]
            public long SkillListMasterId
            {
                get { return _SkillListMasterId; }
                set { _SkillListMasterId = value; }
            }
            long? _SkillId0;
            /// <summary>
            /// Slot n uses tags 2+5n through 6+5n, in the order id, name, detail, icon, effect. For
            /// example, slot 0 takes 2 to 6 and slot 3 takes 5*3+2 = 17 to 21. Inserting a field
            /// into one slot would therefore shift every later tag and misread data already
            /// written.
            /// </summary>
            [ProtoMember(2)]            [JsonProperty(PropertyName = "skill_id_0")]
            public long? SkillId0
            {
                get { return _SkillId0; }
                set { _SkillId0 = value; }
            }
            string _SkillName0;
            /// <summary>
            /// The name, detail and icon for a slot are separate strings with no link to SkillId0.
            /// A slot may have a name while its id is null, and nothing here rejects that.
            /// </summary>
            [ProtoMember(3)]            [JsonProperty(PropertyName = "skill_name_0")]
            public string SkillName0
            {
                get { return _SkillName0; }
                set { _SkillName0 = value; }
            }
            string _SkillDetail0;
            /// <summary>
            /// Detail text is stored exactly as received; no length limit or trimming applies.
            /// </summary>
            [ProtoMember(4)]            [JsonProperty(PropertyName = "skill_detail_0")]
            public string SkillDetail0
            {
                get { return _SkillDetail0; }
                set { _SkillDetail0 = value; }
            }
            string _SkillIconFileName0;
            /// <summary>
            /// Only a file name is stored; the class does not check that such a file exists.
            /// </summary>
            [ProtoMember(5)]            [JsonProperty(PropertyName = "skill_icon_file_name_0")]
            public string SkillIconFileName0
            {
                get { return _SkillIconFileName0; }
                set { _SkillIconFileName0 = value; }
            }
            long? _SkillEffectMasterId0;
            /// <summary>
            /// A null effect key means no value was given, which stays distinct from an effect key
            /// of 0.
            /// </summary>
            [ProtoMember(6)]            [JsonProperty(PropertyName = "skill_effect_master_id_0")]
            public long? SkillEffectMasterId0
            {
                get { return _SkillEffectMasterId0; }
                set { _SkillEffectMasterId0 = value; }
            }
            long? _SkillId1;
            /// <summary>
            /// Slot 1 repeats the same five-field pattern at tags 7 to 11, with JSON keys ending in
            /// _1.
            /// </summary>
            [ProtoMember(7)]            [JsonProperty(PropertyName = "skill_id_1")]
            public long? SkillId1
            {
                get { return _SkillId1; }
                set { _SkillId1 = value; }
            }
            string _SkillName1;
            [ProtoMember(8)]            [JsonProperty(PropertyName = "skill_name_1")]
            public string SkillName1
            {
                get { return _SkillName1; }
                set { _SkillName1 = value; }
            }
            string _SkillDetail1;
            [ProtoMember(9)]            [JsonProperty(PropertyName = "skill_detail_1")]
            public string SkillDetail1
            {
                get { return _SkillDetail1; }
                set { _SkillDetail1 = value; }
            }
            string _SkillIconFileName1;
            [ProtoMember(10)]            [JsonProperty(PropertyName = "skill_icon_file_name_1")]
            public string SkillIconFileName1
            {
                get { return _SkillIconFileName1; }
                set { _SkillIconFileName1 = value; }
            }
            long? _SkillEffectMasterId1;
            /// <summary>
            /// With protobuf-net, a slot whose keys and strings are all null adds no bytes to the
            /// message.
            /// </summary>
            [ProtoMember(11)]            [JsonProperty(PropertyName = "skill_effect_master_id_1")]
            public long? SkillEffectMasterId1
            {
                get { return _SkillEffectMasterId1; }
                set { _SkillEffectMasterId1 = value; }
            }
            long? _SkillId2;
            /// <summary>
            /// Slot 2 takes tags 12 to 16, with JSON keys ending in _2.
            /// </summary>
            [ProtoMember(12)]            [JsonProperty(PropertyName = "skill_id_2")]
            public long? SkillId2
            {
                get { return _SkillId2; }
                set { _SkillId2 = value; }
            }
            string _SkillName2;
            [ProtoMember(13)]            [JsonProperty(PropertyName = "skill_name_2")]
            public string SkillName2
            {
                get { return _SkillName2; }
                set { _SkillName2 = value; }
            }
            string _SkillDetail2;
            [ProtoMember(14)]            [JsonProperty(PropertyName = "skill_detail_2")]
            public string SkillDetail2
            {
                get { return _SkillDetail2; }
                set { _SkillDetail2 = value; }
            }
            string _SkillIconFileName2;
            [ProtoMember(15)]            [JsonProperty(PropertyName = "skill_icon_file_name_2")]
            public string SkillIconFileName2
            {
                get { return _SkillIconFileName2; }
                set { _SkillIconFileName2 = value; }
            }
            long? _SkillEffectMasterId2;
            [ProtoMember(16)]            [JsonProperty(PropertyName = "skill_effect_master_id_2")]
            public long? SkillEffectMasterId2
            {
                get { return _SkillEffectMasterId2; }
                set { _SkillEffectMasterId2 = value; }
            }
            long? _SkillId3;
            /// <summary>
            /// Slot 3 takes tags 17 to 21, with JSON keys ending in _3.
            /// </summary>
            [ProtoMember(17)]            [JsonProperty(PropertyName = "skill_id_3")]
            public long? SkillId3
            {
                get { return _SkillId3; }
                set { _SkillId3 = value; }
            }
            string _SkillName3;
            [ProtoMember(18)]            [JsonProperty(PropertyName = "skill_name_3")]
            public string SkillName3
            {
                get { return _SkillName3; }
                set { _SkillName3 = value; }
            }
            string _SkillDetail3;
            [ProtoMember(19)]            [JsonProperty(PropertyName = "skill_detail_3")]
            public string SkillDetail3
            {
                get { return _SkillDetail3; }
                set { _SkillDetail3 = value; }
            }
            string _SkillIconFileName3;
            [ProtoMember(20)]            [JsonProperty(PropertyName = "skill_icon_file_name_3")]
            public string SkillIconFileName3
            {
                get { return _SkillIconFileName3; }
                set { _SkillIconFileName3 = value; }
            }
            long? _SkillEffectMasterId3;
            /// <summary>
            /// When JSON input sets skill_effect_master_id_3 to null, this property becomes null.
            /// With protobuf the same result comes from tag 21 being absent.
            /// </summary>
            [ProtoMember(21)]            [JsonProperty(PropertyName = "skill_effect_master_id_3")]
            public long? SkillEffectMasterId3
            {
                get { return _SkillEffectMasterId3; }
                set { _SkillEffectMasterId3 = value; }
            }
            long? _SkillId4;
            /// <summary>
            /// Slot 4 is the last, at tags 22 to 26, so tag 26 is the highest number the class
            /// uses.
            /// </summary>
            [ProtoMember(22)]            [JsonProperty(PropertyName = "skill_id_4")]
            public long? SkillId4
            {
                get { return _SkillId4; }
                set { _SkillId4 = value; }
            }
            string _SkillName4;
            [ProtoMember(23)]            [JsonProperty(PropertyName = "skill_name_4")]
            public string SkillName4
            {
                get { return _SkillName4; }
                set { _SkillName4 = value; }
            }
            string _SkillDetail4;
            [ProtoMember(24)]            [JsonProperty(PropertyName = "skill_detail_4")]
            public string SkillDetail4
            {
                get { return _SkillDetail4; }
                set { _SkillDetail4 = value; }
            }
            string _SkillIconFileName4;
            [ProtoMember(25)]            [JsonProperty(PropertyName = "skill_icon_file_name_4")]
            public string SkillIconFileName4
            {
                get { return _SkillIconFileName4; }
                set { _SkillIconFileName4 = value; }
            }
            long? _SkillEffectMasterId4;
            [ProtoMember(26)]            [JsonProperty(PropertyName = "skill_effect_master_id_4")]
            public long? SkillEffectMasterId4
            {
                get { return _SkillEffectMasterId4; }
                set { _SkillEffectMasterId4 = value; }
            }
    }
}
