/*
 * Holds one shop bonus record as an id and a time window. It is read and written both as protobuf,
 * through protobuf-net by tag number, and as JSON, through Newtonsoft.Json by snake_case key.
 */
using System;
using ProtoBuf;
using Newtonsoft.Json;
namespace Ixvorio.GProject.Client.Models
{
        [ProtoContract()]
        public class ShopBonusMaster
        {
                        long _ShopBonusMasterId;
                        [ProtoMember(1),JsonProperty(PropertyName = "shop_bonus_master_id")]
            public long ShopBonusMasterId
            {
                get { return _ShopBonusMasterId; }
                set { _ShopBonusMasterId = value; }
            }
            DateTime _StartTime;
            [ProtoMember(2)]            [JsonProperty(PropertyName = "start_time")]
            public DateTime StartTime
            {
                get { return _StartTime; }
                set { _StartTime = value; }
            }
            /// <summary>
            /// No setter compares the two times, so an EndTime earlier than StartTime is kept as
            /// given.
            /// </summary>
            DateTime _EndTime;
            [ProtoMember(3)]            [JsonProperty(PropertyName = "end_time")]
            public DateTime EndTime
            {
                get { return _EndTime; }
                set { _EndTime = value; }
            }
    }
}
