/*
 * Record linking a keyword and its pattern to a reward group id, mapped to snake_case JSON keys
 * and protobuf fields 1 to 4.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class KeyWordItemMaster
    {
        /// <summary>
        /// Declared int, while RewardGroupMasterId is long.
        /// </summary>
        [ProtoMember(1)]
        [JsonProperty("key_word_item_master_id")]
        public int KeyWordItemMasterId { get; set; }

        [JsonProperty("reward_group_master_id")]
        [ProtoMember(2)]
        public long RewardGroupMasterId { get; set; }

        [JsonProperty("key_word")]
        [ProtoMember(3)]
        public string KeyWord { get; set; }

        [ProtoMember(4)]
        [JsonProperty("key_word_pattern")]
        public string KeyWordPattern { get; set; }
    }
}
