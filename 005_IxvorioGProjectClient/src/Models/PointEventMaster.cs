/*
 * Describes when a point event runs and what it does. It links to a point record by id and bounds
 * the event by start and end dates plus start and end hours. It also carries a weekday, an event
 * type and one integer parameter. Values arrive through protobuf-net tags or Newtonsoft JSON keys
 * and are stored unchecked.
 */
using System;
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
	///<summary>
	///ポイントイベントマスター
	///</summary>
	[ProtoContract()]
	public class PointEventMaster
	{
		
		private long _point_event_master_id;
		///<summary>
		///ポイントイベントマスターID
		///</summary>
		[ProtoMember(1)]
		[JsonProperty("point_event_master_id")]
		public long PointEventMasterId { get { return _point_event_master_id; } set {
			_point_event_master_id = value;
		}}

		private long _point_master_id;
		///<summary>
		///ポイントマスターID
		///</summary>
		[ProtoMember(2)]
		[JsonProperty("point_master_id")]
		public long PointMasterId { get { return _point_master_id; } set {
			_point_master_id = value;
		}}

		/// <summary>
		/// A start or end date missing from the input stays at DateTime.MinValue, since no
		/// constructor or initializer sets it.
		/// </summary>
		private DateTime _start_date;
		///<summary>
		///開始日付
		///</summary>
		[ProtoMember(3)]
		[JsonProperty("start_date")]
		public DateTime StartDate { get { return _start_date; } set {
			_start_date = value;
		}}

		private DateTime _end_date;
		///<summary>
		///終了日付
		///</summary>
		[ProtoMember(4)]
		[JsonProperty("end_date")]
		public DateTime EndDate { get { return _end_date; } set {
			_end_date = value;
		}}

		/// <summary>
		/// The hours are plain ints, and nothing here ties them to the dates or checks their range.
		/// </summary>
		private int _start_hour;
		///<summary>
		///開始時間
		///</summary>
		[ProtoMember(5)]
		[JsonProperty("start_hour")]
		public int StartHour { get { return _start_hour; } set {
			_start_hour = value;
		}}

		private int _end_hour;
		///<summary>
		///終了時間
		///</summary>
		[ProtoMember(6)]
		[JsonProperty("end_hour")]
		public int EndHour { get { return _end_hour; } set {
			_end_hour = value;
		}}

		/// <summary>
		/// The 0 to 6, Sunday-to-Saturday numbering matches System.DayOfWeek, so a Wednesday gives
		/// (int)DayOfWeek.Wednesday == 3 and can be compared directly. The setter does not reject
		/// values outside 0 to 6.
		/// </summary>
		private int _weekday;
		///<summary>
		///曜日（0～6：日～土）
		///</summary>
		[ProtoMember(7)]
		[JsonProperty("weekday")]
		public int Weekday { get { return _weekday; } set {
			_weekday = value;
		}}

		private int _event_type;
		///<summary>
		///イベントタイプ
		///</summary>
		[ProtoMember(8)]
		[JsonProperty("event_type")]
		public int EventType { get { return _event_type; } set {
			_event_type = value;
		}}

		private int _param;
		///<summary>
		///パラメータ
		///</summary>
		[ProtoMember(9)]
		[JsonProperty("param")]
		public int Param { get { return _param; } set {
			_param = value;
		}}
	}
}
