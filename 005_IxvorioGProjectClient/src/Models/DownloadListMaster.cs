/*
 * Holds a download list entry with the same four keys, types and tags as DownloadList2Master, so
 * JSON or protobuf data written from one type reads back into the other. Properties wrap private
 * fields without validation.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class DownloadListMaster
    {
        [ProtoMember(1), JsonProperty("dlc_id")]
        public string DlcId {
            get {
                return dlcId;
            }
            set {
                dlcId = value;
            }
        }
        private string dlcId;

        [ProtoMember(2), JsonProperty("file_type")]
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

        /// <summary>
        /// Required is a plain int, so a missing key leaves it at 0, the same as an explicit zero,
        /// and the two cannot be told apart.
        /// </summary>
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
