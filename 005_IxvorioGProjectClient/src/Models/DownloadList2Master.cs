/*
 * Holds one entry of a download list, which Json.NET fills from snake_case keys and protobuf-net
 * reads or writes by numeric tag. Each property only wraps its private field without checks, so
 * any value either serializer supplies is stored as is.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class DownloadList2Master
    {
        /// <summary>
        /// The tag numbers 1 to 4 fix the protobuf wire layout, so renumbering a member breaks
        /// reading data that is already encoded.
        /// </summary>
        [JsonProperty("dlc_id"), ProtoMember(1)]
        public string DlcId {
            get {
                return dlcId;
            }
            set {
                dlcId = value;
            }
        }
        private string dlcId;

        [JsonProperty("file_type"), ProtoMember(2)]
        public string FileType {
            get {
                return fileType;
            }
            set {
                fileType = value;
            }
        }
        private string fileType;

        [ProtoMember(3), JsonProperty("dlc_version")]
        public int DlcVersion {
            get {
                return dlcVersion;
            }
            set {
                dlcVersion = value;
            }
        }
        private int dlcVersion;

        [ProtoMember(4), JsonProperty("required")]
        public int Required {
            get {
                return required;
            }
            set {
                required = value;
            }
        }
        private int required;
    }
}
