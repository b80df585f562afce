/*
 * Carries one shop display entry: tab, sort and name fields, a key of the same name and type as
 * ShopItemGroupMaster's key, normal and special prices in two currencies, a sale type, a count and
 * a time window. Every property is a bare get/set over a private field, so the class keeps no
 * rules of its own. Any checking falls to whatever reads it. Serialization goes through
 * protobuf-net by tags 1 to 13 and through Newtonsoft.Json by snake_case key.
 */
using System;
using ProtoBuf;
using Newtonsoft.Json;
namespace Ixvorio.GProject.Client.Models
{
        [ProtoContract()]
        public class ShopDisplayMaster
        {
                        long _ShopDisplayMasterId;
                        /// <summary>
                        /// The ProtoMember numbers are the binary field numbers. Renumbering or
                        /// reusing one makes data written under the old numbers load into the wrong
                        /// property or be skipped.
                        /// </summary>
                        [ProtoMember(1),JsonProperty(PropertyName = "shop_display_master_id")]
            public long ShopDisplayMasterId
            {
                get { return _ShopDisplayMasterId; }
                set { _ShopDisplayMasterId = value; }
            }
            int _TabType;
            [ProtoMember(2)]            [JsonProperty(PropertyName = "tab_type")]
            public int TabType
            {
                get { return _TabType; }
                set { _TabType = value; }
            }
            int _ItemSortId;
            /// <summary>
            /// An int, not a long, so a sort value outside the 32-bit range cannot be held here.
            /// </summary>
            [ProtoMember(3)]            [JsonProperty(PropertyName = "item_sort_id")]
            public int ItemSortId
            {
                get { return _ItemSortId; }
                set { _ItemSortId = value; }
            }
            string _ItemName;
            [ProtoMember(4)]            [JsonProperty(PropertyName = "item_name")]
            public string ItemName
            {
                get { return _ItemName; }
                set { _ItemName = value; }
            }
            long _ShopItemGroupMasterId;
            /// <summary>
            /// Nothing here checks that a ShopItemGroupMaster with this key exists.
            /// </summary>
            [ProtoMember(5)]            [JsonProperty(PropertyName = "shop_item_group_master_id")]
            public long ShopItemGroupMasterId
            {
                get { return _ShopItemGroupMasterId; }
                set { _ShopItemGroupMasterId = value; }
            }
            int _OpalPrice;
            /// <summary>
            /// The opal prices are int while the coin prices are long, so the two currencies accept
            /// different ranges. Widening or narrowing either one changes which incoming values can
            /// be stored.
            /// </summary>
            [ProtoMember(6)]            [JsonProperty(PropertyName = "opal_price")]
            public int OpalPrice
            {
                get { return _OpalPrice; }
                set { _OpalPrice = value; }
            }
            long _CoinPrice;
            [ProtoMember(7)]            [JsonProperty(PropertyName = "coin_price")]
            public long CoinPrice
            {
                get { return _CoinPrice; }
                set { _CoinPrice = value; }
            }
            int _OpalSpecialPrice;
            /// <summary>
            /// The special prices sit beside the normal ones with no rule tying them together, and
            /// this class picks neither. A special price of 0 is stored like any other value.
            /// </summary>
            [ProtoMember(8)]            [JsonProperty(PropertyName = "opal_special_price")]
            public int OpalSpecialPrice
            {
                get { return _OpalSpecialPrice; }
                set { _OpalSpecialPrice = value; }
            }
            long _CoinSpecialPrice;
            [ProtoMember(9)]            [JsonProperty(PropertyName = "coin_special_price")]
            public long CoinSpecialPrice
            {
                get { return _CoinSpecialPrice; }
                set { _CoinSpecialPrice = value; }
            }
            int _SaleType;
            [ProtoMember(10)]            [JsonProperty(PropertyName = "sale_type")]
            public int SaleType
            {
                get { return _SaleType; }
                set { _SaleType = value; }
            }
            int _SellNum;
            /// <summary>
            /// Left at 0 when the key is missing from the input, since an int field starts at its
            /// default.
            /// </summary>
            [ProtoMember(11)]            [JsonProperty(PropertyName = "sell_num")]
            public int SellNum
            {
                get { return _SellNum; }
                set { _SellNum = value; }
            }
            DateTime _StartTime;
            [ProtoMember(12)]            [JsonProperty(PropertyName = "start_time")]
            public DateTime StartTime
            {
                get { return _StartTime; }
                set { _StartTime = value; }
            }
            DateTime _EndTime;
            /// <summary>
            /// Like StartTime, this stays DateTime.MinValue when absent from the input, and it is
            /// not checked against StartTime.
            /// </summary>
            [ProtoMember(13)]            [JsonProperty(PropertyName = "end_time")]
            public DateTime EndTime
            {
                get { return _EndTime; }
                set { _EndTime = value; }
            }
    }
}
