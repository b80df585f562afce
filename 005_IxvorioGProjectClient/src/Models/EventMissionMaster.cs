/*
 * Describes a timed event mission that links its own id to a point master id, with a start time,
 * an end time and three integer settings whose meanings are not defined here. System is imported
 * only for DateTime. Json.NET maps the snake_case keys, and protobuf-net uses tags 1 to 7.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class EventMissionMaster
    {
        [ProtoMember(1), JsonProperty("event_mission_master_id")]
        public long EventMissionMasterId {
            get {
                return eventMissionMasterId;
            }
            set {
                eventMissionMasterId = value;
            }
        }
        private long eventMissionMasterId;

        [ProtoMember(2), JsonProperty("point_master_id")]
        public long PointMasterId {
            get {
                return pointMasterId;
            }
            set {
                pointMasterId = value;
            }
        }
        private long pointMasterId;

        /// <summary>
        /// StartTime and EndTime are non-nullable DateTime, so a missing key leaves
        /// DateTime.MinValue rather than null. Nothing here checks that StartTime comes before
        /// EndTime.
        /// </summary>
        [JsonProperty("start_time"), ProtoMember(3)]
        public DateTime StartTime {
            get {
                return startTime;
            }
            set {
                startTime = value;
            }
        }
        private DateTime startTime;

        [ProtoMember(4), JsonProperty("end_time")]
        public DateTime EndTime {
            get {
                return endTime;
            }
            set {
                endTime = value;
            }
        }
        private DateTime endTime;

        /// <summary>
        /// Weekday, EventType and Param are stored as raw ints with no range check, and a missing
        /// key reads as 0.
        /// </summary>
        [JsonProperty("weekday"), ProtoMember(5)]
        public int Weekday {
            get {
                return weekday;
            }
            set {
                weekday = value;
            }
        }
        private int weekday;

        [ProtoMember(6), JsonProperty("event_type")]
        public int EventType {
            get {
                return eventType;
            }
            set {
                eventType = value;
            }
        }
        private int eventType;

        [JsonProperty("param"), ProtoMember(7)]
        public int Param {
            get {
                return param;
            }
            set {
                param = value;
            }
        }
        private int param;
    }
}
