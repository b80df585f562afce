/*
 * Gathers one user's payment figures: first and last payment dates, a count, a total, a first-day
 * amount and the user's creation time. Each is bound to a snake_case JSON key and a protobuf tag
 * from 1 to 7.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract()]
	public class UserOgbPaymentStatus 
	{
	
		[ProtoMember(1)]
		[JsonProperty(PropertyName = "user_id")]
		public long UserId {get; set; }
		
		[ProtoMember(2)]
		[JsonProperty(PropertyName = "payment_first_date")]
		public DateTime PaymentFirstDate {get; set; }
		
		[ProtoMember(3)]
		[JsonProperty(PropertyName = "payment_last_date")]
		public DateTime PaymentLastDate {get; set; }
		
		[ProtoMember(4)]
		[JsonProperty(PropertyName = "payment_count")]
		public int PaymentCount {get; set; }
		
		/// <summary>
		/// Both price amounts are int, so they hold whole numbers no larger than int.MaxValue.
		/// </summary>
		[ProtoMember(5)]
		[JsonProperty(PropertyName = "payment_total_price")]
		public int PaymentTotalPrice {get; set; }
		
		[JsonProperty(PropertyName = "payment_first_day_price")]
		[ProtoMember(6)]
		public int PaymentFirstDayPrice {get; set; }
		
		[JsonProperty(PropertyName = "user_created")]
		[ProtoMember(7)]
		public DateTime UserCreated {get; set; }
		
	}
	
}
