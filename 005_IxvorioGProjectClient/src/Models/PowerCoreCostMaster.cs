/*
 * Data contract for one cost row, read as protobuf by tags 1 to 6 or as JSON by the snake_case
 * keys, with no logic in its accessors.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// The costs, success rate and sell price of a power core of one Rank at one Level.
    /// </summary>
    [ProtoContract]
    public class PowerCoreCostMaster
    {
        /// <summary>
        /// Level and Rank are not nullable, so a row missing either one reads it as 0.
        /// </summary>
        private int _level;
        private int _rank;
        /// <summary>
        /// Cost and ReleaseCost are long while SellPrice is int, so a sell price above int.MaxValue
        /// (2,147,483,647) does not fit.
        /// </summary>
        private long _cost;
        /// <summary>
        /// SuccessRate is a plain int; a row without success_rate reads as 0.
        /// </summary>
        private int _successRate;
        private long _releaseCost;
        private int _sellPrice;

        [ProtoMember(1), JsonProperty(PropertyName = "level")]
        public int Level {
            get { return _level; }
            set { _level = value; }
        }

        [ProtoMember(2), JsonProperty(PropertyName = "rank")]
        public int Rank {
            get { return _rank; }
            set { _rank = value; }
        }

        [ProtoMember(3), JsonProperty(PropertyName = "cost")]
        public long Cost {
            get { return _cost; }
            set { _cost = value; }
        }

        [ProtoMember(4), JsonProperty(PropertyName = "success_rate")]
        public int SuccessRate {
            get { return _successRate; }
            set { _successRate = value; }
        }

        [ProtoMember(5), JsonProperty(PropertyName = "release_cost")]
        public long ReleaseCost {
            get { return _releaseCost; }
            set { _releaseCost = value; }
        }

        [ProtoMember(6), JsonProperty(PropertyName = "sell_price")]
        public int SellPrice {
            get { return _sellPrice; }
            set { _sellPrice = value; }
        }
    }
}
