/*
 * Pairs a master name with an integer version, mapped to the JSON keys master_name and version and
 * to protobuf tags 1 and 2. A missing version reads as 0 and a missing name as null.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Ixvorio.GProject.Client.Models;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class DownloadMastersMaster
    {
        [JsonProperty("master_name"), ProtoMember(1)]
        public string MasterName {
            get {
                return masterName;
            }
            set {
                masterName = value;
            }
        }
        private string masterName;

        [JsonProperty("version"), ProtoMember(2)]
        public int Version {
            get {
                return version;
            }
            set {
                version = value;
            }
        }
        private int version;
    }
}
