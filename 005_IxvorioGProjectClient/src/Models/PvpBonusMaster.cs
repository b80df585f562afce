/*
 * Holds one record that can be read from or written to JSON and protobuf, with four plain
 * properties backed by private fields and no logic. The snake_case JSON names and the protobuf
 * tags 1 to 4 together fix its wire layout.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class PvpBonusMaster
    {
        private long _pvpBonusMasterId;
        private long _pvpMatchingGroup;
        private long _rewardGroupMasterId;
        private int _bonusWeight;

        /// <summary>
        /// Protobuf data identifies fields by tag number, not by property order, so renumbering a
        /// tag breaks reading of data already encoded.
        /// </summary>
        [ProtoMember(1), JsonProperty(PropertyName = "pvp_bonus_master_id")]
        public long PvpBonusMasterId {
            get { return _pvpBonusMasterId; }
            set { _pvpBonusMasterId = value; }
        }

        [ProtoMember(2), JsonProperty(PropertyName = "pvp_matching_group")]
        public long PvpMatchingGroup {
            get { return _pvpMatchingGroup; }
            set { _pvpMatchingGroup = value; }
        }

        [ProtoMember(3), JsonProperty(PropertyName = "reward_group_master_id")]
        public long RewardGroupMasterId {
            get { return _rewardGroupMasterId; }
            set { _rewardGroupMasterId = value; }
        }

        [ProtoMember(4), JsonProperty(PropertyName = "bonus_weight")]
        public int BonusWeight {
            get { return _bonusWeight; }
            set { _bonusWeight = value; }
        }
    }
}
