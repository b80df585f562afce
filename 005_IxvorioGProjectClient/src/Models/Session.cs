/*
 * Pairs a long user id with a session id string for JSON and protobuf exchange under tags 1 and 2,
 * with no logic.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class Session
    {
        private long _userId;
        private string _sessionId;

        [ProtoMember(1), JsonProperty(PropertyName = "user_id")]
        public long UserId {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// SessionId stays null when the incoming data omits it.
        /// </summary>
        [ProtoMember(2), JsonProperty(PropertyName = "session_id")]
        public string SessionId {
            get { return _sessionId; }
            set { _sessionId = value; }
        }
    }
}
