/*
 * Carries one item-change record with no behaviour of its own; Json.NET fills it from snake_case
 * keys and protobuf-net from numbered fields, so each property has two separate wire names that
 * must both stay stable.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
	public class ItemChangeMaster
	{
		[JsonProperty(PropertyName = "item_change_master_id")]
        [ProtoMember(1)]
        public long ItemChangeMasterId { get; set; }
        
		[JsonProperty(PropertyName = "item_master_id")]
        [ProtoMember(2)]
        public long ItemMasterId { get; set; }
        
		[JsonProperty(PropertyName = "after_item_master_id")]
        [ProtoMember(3)]
        public long AfterItemMasterId { get; set; }
        
		[JsonProperty(PropertyName = "use_count")]
        [ProtoMember(4)]
        public int UseCount { get; set; }
        
		[JsonProperty(PropertyName = "after_count")]
        [ProtoMember(5)]
        public int AfterCount { get; set; }
        
		[JsonProperty(PropertyName = "money_point")]
        [ProtoMember(6)]
        public int MoneyPoint { get; set; }
        
		[JsonProperty(PropertyName = "start_time")]
        [ProtoMember(7)]
        public DateTime StartTime { get; set; }
        
		[JsonProperty(PropertyName = "end_time")]
        [ProtoMember(8)]
        public DateTime EndTime { get; set; }
    }
}
