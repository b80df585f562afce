/*
 * Describes one item entry with seven properties, each mapped to a snake_case JSON key and a
 * protobuf tag from 1 to 7, and holds no logic. RewardGroupMasterId has the same JSON name and
 * long type as in PvpBonusMaster and ShopBonusDetailMaster.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class RewardItemMaster
    {
        private long _rewardGroupMasterId;
        private long _rewardItemId;
        private long _itemMasterId;
        private int _itemNum;
        private long _param1;
        private long _param2;
        private string _imageName;

        [ProtoMember(1), JsonProperty(PropertyName = "reward_group_master_id")]
        public long RewardGroupMasterId {
            get { return _rewardGroupMasterId; }
            set { _rewardGroupMasterId = value; }
        }

        [ProtoMember(2), JsonProperty(PropertyName = "reward_item_id")]
        public long RewardItemId {
            get { return _rewardItemId; }
            set { _rewardItemId = value; }
        }

        [ProtoMember(3), JsonProperty(PropertyName = "item_master_id")]
        public long ItemMasterId {
            get { return _itemMasterId; }
            set { _itemMasterId = value; }
        }

        /// <summary>
        /// ItemNum is a 32-bit int while the id fields are long, so Newtonsoft throws on a JSON
        /// number outside int range instead of truncating it.
        /// </summary>
        [ProtoMember(4), JsonProperty(PropertyName = "item_num")]
        public int ItemNum {
            get { return _itemNum; }
            set { _itemNum = value; }
        }

        /// <summary>
        /// Param1 and Param2 are carried as raw long values; this class gives them no meaning of
        /// its own.
        /// </summary>
        [ProtoMember(5), JsonProperty(PropertyName = "param1")]
        public long Param1 {
            get { return _param1; }
            set { _param1 = value; }
        }

        [ProtoMember(6), JsonProperty(PropertyName = "param2")]
        public long Param2 {
            get { return _param2; }
            set { _param2 = value; }
        }

        /// <summary>
        /// ImageName is the only reference-type property, so it stays null when the incoming JSON
        /// or protobuf data lacks it.
        /// </summary>
        [ProtoMember(7), JsonProperty(PropertyName = "image_name")]
        public string ImageName {
            get { return _imageName; }
            set { _imageName = value; }
        }
    }
}
