/*
 * Records a user's event serial entry: its own id, the event id and the user id as longs, and a
 * received time as an int. These are mapped to snake_case JSON keys and protobuf tags 1 to 4.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class EventSerial
    {
        [JsonProperty("user_event_serial_id"), ProtoMember(1)]
        public long UserEventSerialId {
            get {
                return userEventSerialId;
            }
            set {
                userEventSerialId = value;
            }
        }
        private long userEventSerialId;

        [JsonProperty("event_id"), ProtoMember(2)]
        public long EventId {
            get {
                return eventId;
            }
            set {
                eventId = value;
            }
        }
        private long eventId;

        [ProtoMember(3), JsonProperty("user_id")]
        public long UserId {
            get {
                return userId;
            }
            set {
                userId = value;
            }
        }
        private long userId;

        /// <summary>
        /// ReceivedTime is a 32-bit int, unlike the long ids above, and it defaults to 0 when the
        /// key is absent.
        /// </summary>
        [JsonProperty("received_time"), ProtoMember(4)]
        public int ReceivedTime {
            get {
                return receivedTime;
            }
            set {
                receivedTime = value;
            }
        }
        private int receivedTime;
    }
}
