/*
 * Carries an id and two DateTime values between JSON and protobuf forms; the class stores both
 * times as given and does not relate them.
 */
using System;
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class PvpMaster
    {
        private long _pvpMasterId;
        private DateTime _startTime;
        private DateTime _endTime;

        [ProtoMember(1), JsonProperty(PropertyName = "pvp_master_id")]
        public long PvpMasterId {
            get { return _pvpMasterId; }
            set { _pvpMasterId = value; }
        }

        /// <summary>
        /// Newtonsoft must be able to convert the start_time JSON value into a DateTime, or reading
        /// the record fails.
        /// </summary>
        [ProtoMember(2), JsonProperty(PropertyName = "start_time")]
        public DateTime StartTime {
            get { return _startTime; }
            set { _startTime = value; }
        }

        [ProtoMember(3), JsonProperty(PropertyName = "end_time")]
        public DateTime EndTime {
            get { return _endTime; }
            set { _endTime = value; }
        }
    }
}
