/*
 * Describes one row with a group key, two ranking ints and two further int values, each mapped to
 * a snake_case JSON key and a protobuf tag from 1 to 5. The class stores the values as received
 * and does not compare StartRanking with EndRanking.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class PvpMatchingMaster
    {
        private long _pvpMatchingGroup;
        private int _startRanking;
        private int _endRanking;
        private int _partyPoint;
        private int _expUser;

        /// <summary>
        /// The pvp_matching_group key has the same name and long type as
        /// PvpBonusMaster.PvpMatchingGroup, so values from the two records can be compared
        /// directly.
        /// </summary>
        [ProtoMember(1), JsonProperty(PropertyName = "pvp_matching_group")]
        public long PvpMatchingGroup {
            get { return _pvpMatchingGroup; }
            set { _pvpMatchingGroup = value; }
        }

        [ProtoMember(2), JsonProperty(PropertyName = "start_ranking")]
        public int StartRanking {
            get { return _startRanking; }
            set { _startRanking = value; }
        }

        [ProtoMember(3), JsonProperty(PropertyName = "end_ranking")]
        public int EndRanking {
            get { return _endRanking; }
            set { _endRanking = value; }
        }

        [ProtoMember(4), JsonProperty(PropertyName = "party_point")]
        public int PartyPoint {
            get { return _partyPoint; }
            set { _partyPoint = value; }
        }

        [ProtoMember(5), JsonProperty(PropertyName = "exp_user")]
        public int ExpUser {
            get { return _expUser; }
            set { _expUser = value; }
        }
    }
}
