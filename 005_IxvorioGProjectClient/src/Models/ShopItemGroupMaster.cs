/*
 * Describes one item inside a shop item group: the group key, a sequence number, an item key with
 * a count, two generic long parameters and an image name. Each property only wraps a private
 * field. Protobuf-net reads and writes them by tags 1 to 7, and Newtonsoft.Json by snake_case key.
 */
using ProtoBuf;
using Newtonsoft.Json;
namespace Ixvorio.GProject.Client.Models
{
        [ProtoContract()]
        public class ShopItemGroupMaster
        {
                        long _ShopItemGroupMasterId;
                        [ProtoMember(1),JsonProperty(PropertyName = "shop_item_group_master_id")]
            public long ShopItemGroupMasterId
            {
                get { return _ShopItemGroupMasterId; }
                set { _ShopItemGroupMasterId = value; }
            }
            long _Seq;
            /// <summary>
            /// Seq is a field separate from the group key. Nothing here enforces that the pair of
            /// ShopItemGroupMasterId and Seq is unique.
            /// </summary>
            [ProtoMember(2)]            [JsonProperty(PropertyName = "seq")]
            public long Seq
            {
                get { return _Seq; }
                set { _Seq = value; }
            }
            long _ItemMasterId;
            [ProtoMember(3)]            [JsonProperty(PropertyName = "item_master_id")]
            public long ItemMasterId
            {
                get { return _ItemMasterId; }
                set { _ItemMasterId = value; }
            }
            int _ItemNum;
            /// <summary>
            /// ItemNum is int while the keys and parameters are long, so a count beyond the 32-bit
            /// range cannot be held.
            /// </summary>
            [ProtoMember(4)]            [JsonProperty(PropertyName = "item_num")]
            public int ItemNum
            {
                get { return _ItemNum; }
                set { _ItemNum = value; }
            }
            long _Param1;
            [ProtoMember(5)]            [JsonProperty(PropertyName = "param1")]
            public long Param1
            {
                get { return _Param1; }
                set { _Param1 = value; }
            }
            long _Param2;
            [ProtoMember(6)]            [JsonProperty(PropertyName = "param2")]
            public long Param2
            {
                get { return _Param2; }
                set { _Param2 = value; }
            }
            string _ImageName;
            /// <summary>
            /// A null ImageName stays null. Protobuf-net writes no field for it, and a missing
            /// field reads back as null.
            /// </summary>
            [ProtoMember(7)]            [JsonProperty(PropertyName = "image_name")]
            public string ImageName
            {
                get { return _ImageName; }
                set { _ImageName = value; }
            }
    }
}
