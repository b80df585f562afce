/*
 * Carries one user shop record, serialized both by protobuf-net under field numbers 1 to 4 and by
 * Json.NET under snake_case keys; each property only reads and writes its own backing field, with
 * no checks or conversion.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class UserShopHistory
    {
		public UserShopHistory ()
		{
		}
		
		
		long _user_id;
		/// <summary>
		/// Changing these tag numbers breaks reading of data already encoded with the old numbers.
		/// </summary>
		[ProtoMember(1)]
		[JsonProperty("user_id")]
		public long UserId
		{
			get {return _user_id;}
			set {_user_id = value;}
		}

		
		long _shop_display_master_id;
		[ProtoMember(2)]
		[JsonProperty("shop_display_master_id")]
		public long ShopDisplayMasterId
		{
			get {return _shop_display_master_id;}
			set {_shop_display_master_id = value;}
		}

		/// <summary>
		/// 購入日時
		/// </summary>
		DateTime _buy_date;
		/// <summary>
		/// 購入日時
		/// </summary>
		[ProtoMember(3)]
		[JsonProperty("buy_date")]
		public DateTime BuyDate
		{
			get {return _buy_date;}
			set {_buy_date = value;}
		}

		
		int _count;
		[ProtoMember(4)]
		[JsonProperty("count")]
		public int Count
		{
			get {return _count;}
			set {_count = value;}
		}
	}
}
