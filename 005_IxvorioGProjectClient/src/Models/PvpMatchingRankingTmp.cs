/*
 * Pairs a long user id with an int point value for JSON and protobuf exchange under tags 1 and 2;
 * the class has only these two fields and no logic.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class PvpMatchingRankingTmp
    {
        private long _userId;
        private int _dummyPartyPoint;

        [ProtoMember(1), JsonProperty(PropertyName = "user_id")]
        public long UserId {
            get { return _userId; }
            set { _userId = value; }
        }

        [ProtoMember(2), JsonProperty(PropertyName = "dummy_party_point")]
        public int DummyPartyPoint {
            get { return _dummyPartyPoint; }
            set { _dummyPartyPoint = value; }
        }
    }
}
