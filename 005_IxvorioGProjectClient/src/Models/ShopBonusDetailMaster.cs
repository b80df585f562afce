/*
 * Maps a record with two long ids and a string product id to JSON keys and protobuf tags 1 to 3;
 * the class has no logic of its own.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class ShopBonusDetailMaster
    {
        private long _shopBonusMasterId;
        private string _productId;
        private long _rewardGroupMasterId;

        [ProtoMember(1), JsonProperty(PropertyName = "shop_bonus_master_id")]
        public long ShopBonusMasterId {
            get { return _shopBonusMasterId; }
            set { _shopBonusMasterId = value; }
        }

        /// <summary>
        /// Unlike the two long keys, ProductId is a string, so it stays null rather than zero when
        /// the source data omits it.
        /// </summary>
        [ProtoMember(2), JsonProperty(PropertyName = "product_id")]
        public string ProductId {
            get { return _productId; }
            set { _productId = value; }
        }

        [ProtoMember(3), JsonProperty(PropertyName = "reward_group_master_id")]
        public long RewardGroupMasterId {
            get { return _rewardGroupMasterId; }
            set { _rewardGroupMasterId = value; }
        }
    }
}
