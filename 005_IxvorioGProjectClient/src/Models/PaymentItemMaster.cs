/*
 * Holds one purchasable item record as plain data, filled from either a protobuf-net binary stream
 * or Newtonsoft JSON. Each property only reads or writes its private backing field with no checks,
 * so a value absent from the input stays zero or null.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
	///<summary>
	///課金アイテムマスター
	///</summary>
	[ProtoContract()]
	public class PaymentItemMaster
	{
		
		/// <summary>
		/// Newtonsoft maps this property by the key in its JsonProperty attribute, not by the
		/// property name, so that key must match the payload letter for letter.
		/// </summary>
		private int _payment_item_master_id;
		///<summary>
		///課金アイテムマスターID
		///</summary>
		[ProtoMember(1)]
		[JsonProperty("pyment_item_master_id")]
		public int PymentItemMasterId { get { return _payment_item_master_id; } set {
			_payment_item_master_id = value;
		}}

		/// <summary>
		/// Its protobuf tag is 6 although it is declared second. The binary layout follows the tag
		/// numbers, not the declaration order, so renumbering any tag stops data written with the
		/// old numbers from reading back correctly.
		/// </summary>
		private int _sort_id;
		///<summary>
		///ソートID
		///</summary>
		[ProtoMember(6)]
		[JsonProperty("sort_id")]
		public int SortId { get { return _sort_id; } set {
			_sort_id = value;
		}}

		private string _name;
		///<summary>
		///課金アイテム名
		///</summary>
		[ProtoMember(2)]
		[JsonProperty("name")]
		public string Name { get { return _name; } set {
			_name = value;
		}}

		private int _price;
		///<summary>
		///金額（円）
		///</summary>
		[ProtoMember(3)]
		[JsonProperty("price")]
		public int Price { get { return _price; } set {
			_price = value;
		}}

		private string _product_id;
		///<summary>
		///プロダクトID
		///</summary>
		[ProtoMember(4)]
		[JsonProperty("product_id")]
		public string ProductId { get { return _product_id; } set {
			_product_id = value;
		}}

		private int _num;
		///<summary>
		///加算されるパール
		///</summary>
		[ProtoMember(5)]
		[JsonProperty("num")]
		public int Num { get { return _num; } set {
			_num = value;
		}}
	}
}
