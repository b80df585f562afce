/*
 * Data contract for one reward group row, read as protobuf by tags 1 to 5 or as JSON by the
 * snake_case keys, with plain accessors and no checks.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// A reward group's title, text and picture; its items are the RewardItemMaster rows that
    /// share RewardGroupMasterId.
    /// </summary>
    [ProtoContract]
    public class RewardGroupMaster
    {
        private long _rewardGroupMasterId;
        private string _rewardTitle;
        private string _description;
        /// <summary>
        /// Limit is a non-nullable int, so a row without limit reads as 0.
        /// </summary>
        private int _limit;
        /// <summary>
        /// ImageName and the other strings stay null when their key or tag is absent, so code that
        /// shows them has to allow for null.
        /// </summary>
        private string _imageName;

        [ProtoMember(1), JsonProperty(PropertyName = "reward_group_master_id")]
        public long RewardGroupMasterId {
            get { return _rewardGroupMasterId; }
            set { _rewardGroupMasterId = value; }
        }

        [ProtoMember(2), JsonProperty(PropertyName = "reward_title")]
        public string RewardTitle {
            get { return _rewardTitle; }
            set { _rewardTitle = value; }
        }

        [ProtoMember(3), JsonProperty(PropertyName = "description")]
        public string Description {
            get { return _description; }
            set { _description = value; }
        }

        [ProtoMember(4), JsonProperty(PropertyName = "limit")]
        public int Limit {
            get { return _limit; }
            set { _limit = value; }
        }

        [ProtoMember(5), JsonProperty(PropertyName = "image_name")]
        public string ImageName {
            get { return _imageName; }
            set { _imageName = value; }
        }
    }
}
