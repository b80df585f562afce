/*
 * Holds master-data record shapes for event serial rewards, event training windows, gacha settings
 * and initial kaiju, and has no logic of its own: every class is only auto-properties. Each class
 * is a ProtoBuf contract whose members carry a fixed numeric tag and a Newtonsoft JSON snake_case
 * name, so the same object can be filled from protobuf binary or from JSON. Records refer to one
 * another only through id properties such as EventSerialMasterId, GachaMasterId,
 * RewardGroupMasterId and KaijuMasterId, and no class here resolves those ids. GachaMasterId is
 * long in GachaRecommendMaster but int in the other gacha classes, so comparing ids across them
 * widens the int.
 */
namespace Ixvorio.GProject.Client.Models
{
	#region Event
	/// <summary>
	/// イベントシリアル報酬
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public class EventSerialMaster
	{
		/// <summary>
		/// Tag 1 and the name event_serial_master_id are the wire keys, so renaming the C# property
		/// has no effect on data, but changing either key stops existing protobuf or JSON data from
		/// filling it. The same JSON name and id type appear in EventSerialRewardMaster, which is
		/// how reward rows point back to this record. StartTime and EndTime below are nullable. An
		/// absent start_time or end_time leaves null here, whereas the non-nullable DateTime
		/// properties in the other classes fall back to DateTime.MinValue. Code reading these two
		/// properties therefore has to handle the open-ended case.
		/// </summary>
		[ProtoBuf.ProtoMember(1), Newtonsoft.Json.JsonProperty(PropertyName = "event_serial_master_id")]
		public long EventSerialMasterId { get; set; }

		/// <summary>
		/// イベント名
		/// </summary>
		[ProtoBuf.ProtoMember(2), Newtonsoft.Json.JsonProperty(PropertyName = "event_name")]
		public string EventName { get; set; }

		/// <summary>
		/// バナー
		/// </summary>
		[ProtoBuf.ProtoMember(3), Newtonsoft.Json.JsonProperty(PropertyName = "banner")]
		public string Banner { get; set; }

		/// <summary>
		/// 開始日
		/// </summary>
		[ProtoBuf.ProtoMember(4), Newtonsoft.Json.JsonProperty(PropertyName = "start_time")]
		public System.DateTime? StartTime { get; set; }

		/// <summary>
		/// 終了日
		/// </summary>
		[ProtoBuf.ProtoMember(5), Newtonsoft.Json.JsonProperty(PropertyName = "end_time")]
		public System.DateTime? EndTime { get; set; }

	}
	/// <summary>
	/// Each row ties an event id, an event serial id and a reward group id together, with Comment
	/// as free text. Protobuf matches fields by tag, not by order or name, so tags 1 to 4 must stay
	/// unique within the class and keep their numbers. RewardGroupMasterId carries the same
	/// reward_group_master_id key and long type as GachaBonusMaster, so both kinds of row can be
	/// matched against one reward group id.
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public class EventSerialRewardMaster
	{
		/// <summary>
		/// イベントマスタのID
		/// </summary>
		[ProtoBuf.ProtoMember(1), Newtonsoft.Json.JsonProperty(PropertyName = "event_id")]
		public long EventId { get; set; }

		/// <summary>
		/// イベントシリアルマスタのID
		/// </summary>
		[ProtoBuf.ProtoMember(2), Newtonsoft.Json.JsonProperty(PropertyName = "event_serial_master_id")]
		public long EventSerialMasterId { get; set; }

		/// <summary>
		/// 報酬グループマスタのID
		/// </summary>
		[ProtoBuf.ProtoMember(3), Newtonsoft.Json.JsonProperty(PropertyName = "reward_group_master_id")]
		public long RewardGroupMasterId { get; set; }

		/// <summary>
		/// 備考
		/// </summary>
		[ProtoBuf.ProtoMember(4), Newtonsoft.Json.JsonProperty(PropertyName = "comment")]
		public string Comment { get; set; }

	}
	/// <summary>
	/// イベント育成
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public class EventTrainingMaster
	{
		/// <summary>
		/// 育成ポイントマスタID
		/// </summary>
		[ProtoBuf.ProtoMember(1), Newtonsoft.Json.JsonProperty(PropertyName = "event_training_master_id")]
		public long EventTrainingMasterId { get; set; }

		/// <summary>
		/// 種別
		/// </summary>
		[ProtoBuf.ProtoMember(2), Newtonsoft.Json.JsonProperty(PropertyName = "event_type")]
		public int EventType { get; set; }

		/// <summary>
		/// 成功率
		/// </summary>
		[ProtoBuf.ProtoMember(3), Newtonsoft.Json.JsonProperty(PropertyName = "success_rate")]
		public int SuccessRate { get; set; }

		/// <summary>
		/// スーパー成功率
		/// </summary>
		[ProtoBuf.ProtoMember(4), Newtonsoft.Json.JsonProperty(PropertyName = "super_success_rate")]
		public int SuperSuccessRate { get; set; }

		/// <summary>
		/// 経験値上昇
		/// </summary>
		[ProtoBuf.ProtoMember(5), Newtonsoft.Json.JsonProperty(PropertyName = "exp_up_rate")]
		public int ExpUpRate { get; set; }

		/// <summary>
		/// スーパー経験値上昇
		/// </summary>
		[ProtoBuf.ProtoMember(6), Newtonsoft.Json.JsonProperty(PropertyName = "super_exp_up_rate")]
		public int SuperExpUpRate { get; set; }

		/// <summary>
		/// 開始日
		/// </summary>
		[ProtoBuf.ProtoMember(7), Newtonsoft.Json.JsonProperty(PropertyName = "start_time")]
		public System.DateTime StartTime { get; set; }

		/// <summary>
		/// 終了日
		/// </summary>
		[ProtoBuf.ProtoMember(8), Newtonsoft.Json.JsonProperty(PropertyName = "end_time")]
		public System.DateTime EndTime { get; set; }

		/// <summary>
		/// 開始時間
		/// </summary>
		[ProtoBuf.ProtoMember(9), Newtonsoft.Json.JsonProperty(PropertyName = "start_hour")]
		public int StartHour { get; set; }

		/// <summary>
		/// 終了時間
		/// </summary>
		[ProtoBuf.ProtoMember(10), Newtonsoft.Json.JsonProperty(PropertyName = "end_hour")]
		public int EndHour { get; set; }

		/// <summary>
		/// 曜日
		/// </summary>
		[ProtoBuf.ProtoMember(11), Newtonsoft.Json.JsonProperty(PropertyName = "weekday")]
		public int Weekday { get; set; }

	}
	#endregion
}
namespace Ixvorio.GProject.Client.Models.Gacha
{
	/// <summary>
	/// ガチャボーナスマスタ
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public class GachaBonusMaster
	{
		/// <summary>
		///   ガチャマスタ
		/// </summary>
		[ProtoBuf.ProtoMember(1), Newtonsoft.Json.JsonProperty(PropertyName = "gacha_master_id")]
		public int GachaMasterId { get; set; }

		/// <summary>
		///   報酬グループ
		/// </summary>
		[ProtoBuf.ProtoMember(2), Newtonsoft.Json.JsonProperty(PropertyName = "reward_group_master_id")]
		public long RewardGroupMasterId { get; set; }
	}
	/// <summary>
	/// ガチャ抽出制限マスタ
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public class GachaLimitDayMaster
	{
		/// <summary>
		///   ガチャマスタ
		/// </summary>
		[ProtoBuf.ProtoMember(1), Newtonsoft.Json.JsonProperty(PropertyName = "gacha_master_id")]
		public int GachaMasterId { get; set; }

		/// <summary>
		///   ガチャ抽出上限
		/// </summary>
		[ProtoBuf.ProtoMember(2), Newtonsoft.Json.JsonProperty(PropertyName = "limit_day_count")]
		public int LimitDayCount { get; set; }
	}
	/// <summary>
	/// 期間限定OPENマスタ
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public class GachaLimitedOpenMaster
	{
		/// <summary>
		///   ガチャマスタ
		/// </summary>
		[ProtoBuf.ProtoMember(1), Newtonsoft.Json.JsonProperty(PropertyName = "gacha_master_id")]
		public int GachaMasterId { get; set; }

		/// <summary>
		///   理由
		/// </summary>
		[ProtoBuf.ProtoMember(2), Newtonsoft.Json.JsonProperty(PropertyName = "reason")]
		public string Reason { get; set; }

		/// <summary>
		///   開放日数
		/// </summary>
		[ProtoBuf.ProtoMember(3), Newtonsoft.Json.JsonProperty(PropertyName = "open_day")]
		public int OpenDay { get; set; }
	}
	/// <summary>
	/// ガチャ抽出制限マスタ
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public class GachaLimitMaster
	{
		/// <summary>
		///   ガチャマスタ
		/// </summary>
		[ProtoBuf.ProtoMember(1), Newtonsoft.Json.JsonProperty(PropertyName = "gacha_master_id")]
		public int GachaMasterId { get; set; }

		/// <summary>
		///   ガチャ抽出上限
		/// </summary>
		[ProtoBuf.ProtoMember(2), Newtonsoft.Json.JsonProperty(PropertyName = "limit_count")]
		public int LimitCount { get; set; }
	}
	/// <summary>
	/// ガチャ排出カウントマスタ
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public class GachaLockMaster
	{
		/// <summary>
		///   ガチャマスタ
		/// </summary>
		[ProtoBuf.ProtoMember(1), Newtonsoft.Json.JsonProperty(PropertyName = "gacha_master_id")]
		public int GachaMasterId { get; set; }

		/// <summary>
		///   ガチャ排出数上限
		/// </summary>
		[ProtoBuf.ProtoMember(2), Newtonsoft.Json.JsonProperty(PropertyName = "lock_count")]
		public int LockCount { get; set; }
	}
	/// <summary>
	/// ガチャロックマスタ
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public class GachaLockMonsterMaster
	{
		/// <summary>
		///   ガチャロックモンスターマスタID
		/// </summary>
		[ProtoBuf.ProtoMember(1), Newtonsoft.Json.JsonProperty(PropertyName = "gacha_lock_monster_master_id")]
		public int GachaLockMonsterMasterId { get; set; }

		/// <summary>
		///   ガチャマスタ
		/// </summary>
		[ProtoBuf.ProtoMember(2), Newtonsoft.Json.JsonProperty(PropertyName = "gacha_master_id")]
		public int GachaMasterId { get; set; }

		/// <summary>
		///   怪獣マスタ
		/// </summary>
		[ProtoBuf.ProtoMember(3), Newtonsoft.Json.JsonProperty(PropertyName = "kaiju_master_id")]
		public long KaijuMasterId { get; set; }

		/// <summary>
		///   提供割合係数
		/// </summary>
		[ProtoBuf.ProtoMember(4), Newtonsoft.Json.JsonProperty(PropertyName = "weight")]
		public int Weight { get; set; }

		/// <summary>
		///   開始日時
		/// </summary>
		[ProtoBuf.ProtoMember(5), Newtonsoft.Json.JsonProperty(PropertyName = "start_time")]
		public System.DateTime StartTime { get; set; }

		/// <summary>
		///   終了日時
		/// </summary>
		[ProtoBuf.ProtoMember(6), Newtonsoft.Json.JsonProperty(PropertyName = "end_time")]
		public System.DateTime EndTime { get; set; }
	}
	/// <summary>
	/// ガチャマスタ
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public class GachaMaster
	{
		/// <summary>
		///   ガチャマスタID
		/// </summary>
		[ProtoBuf.ProtoMember(1), Newtonsoft.Json.JsonProperty(PropertyName = "gacha_master_id")]
		public int GachaMasterId { get; set; }

		/// <summary>
		///   ガチャ種別
		/// </summary>
		[ProtoBuf.ProtoMember(2), Newtonsoft.Json.JsonProperty(PropertyName = "gacha_type")]
		public int GachaType { get; set; }

		/// <summary>
		///   ガチャ タブ
		/// </summary>
		[ProtoBuf.ProtoMember(3), Newtonsoft.Json.JsonProperty(PropertyName = "gacha_tab_type")]
		public int GachaTabType { get; set; }

		/// <summary>
		///   apiメソッド名
		/// </summary>
		[ProtoBuf.ProtoMember(4), Newtonsoft.Json.JsonProperty(PropertyName = "api_method")]
		public string ApiMethod { get; set; }

		/// <summary>
		///   ガチャ名
		/// </summary>
		[ProtoBuf.ProtoMember(5), Newtonsoft.Json.JsonProperty(PropertyName = "gacha_name")]
		public string GachaName { get; set; }

		/// <summary>
		///   開始日時
		/// </summary>
		[ProtoBuf.ProtoMember(6), Newtonsoft.Json.JsonProperty(PropertyName = "start_time")]
		public System.DateTime StartTime { get; set; }

		/// <summary>
		///   終了日時
		/// </summary>
		[ProtoBuf.ProtoMember(7), Newtonsoft.Json.JsonProperty(PropertyName = "end_time")]
		public System.DateTime EndTime { get; set; }

		/// <summary>
		///   魔石マスタID
		/// </summary>
		[ProtoBuf.ProtoMember(8), Newtonsoft.Json.JsonProperty(PropertyName = "item_master_id")]
		public long ItemMasterId { get; set; }

		/// <summary>
		///   金額
		/// </summary>
		[ProtoBuf.ProtoMember(9), Newtonsoft.Json.JsonProperty(PropertyName = "price")]
		public int Price { get; set; }

		/// <summary>
		///   可変フラグ
		/// </summary>
		[ProtoBuf.ProtoMember(10), Newtonsoft.Json.JsonProperty(PropertyName = "is_variable")]
		public int IsVariable { get; set; }

		/// <summary>
		///   ガチャ排出数
		/// </summary>
		[ProtoBuf.ProtoMember(11), Newtonsoft.Json.JsonProperty(PropertyName = "roll_count")]
		public int RollCount { get; set; }

		/// <summary>
		///   画像パス１
		/// </summary>
		[ProtoBuf.ProtoMember(12), Newtonsoft.Json.JsonProperty(PropertyName = "img_path_01")]
		public string ImgPath01 { get; set; }

		/// <summary>
		///   画像パス２
		/// </summary>
		[ProtoBuf.ProtoMember(13), Newtonsoft.Json.JsonProperty(PropertyName = "img_path_02")]
		public string ImgPath02 { get; set; }

		/// <summary>
		///   ガチャテキスト短文
		/// </summary>
		[ProtoBuf.ProtoMember(14), Newtonsoft.Json.JsonProperty(PropertyName = "text_short")]
		public string TextShort { get; set; }

		/// <summary>
		///   ガチャテキスト長文
		/// </summary>
		[ProtoBuf.ProtoMember(15), Newtonsoft.Json.JsonProperty(PropertyName = "text_long")]
		public string TextLong { get; set; }

		/// <summary>
		///   ソートID
		/// </summary>
		[ProtoBuf.ProtoMember(16), Newtonsoft.Json.JsonProperty(PropertyName = "sort_id")]
		public int SortId { get; set; }

		/// <summary>
		///   演出タイプ
		/// </summary>
		[ProtoBuf.ProtoMember(17), Newtonsoft.Json.JsonProperty(PropertyName = "effect_type")]
		public int EffectType { get; set; }

		/// <summary>
		///   画像パス３
		/// </summary>
		[ProtoBuf.ProtoMember(18), Newtonsoft.Json.JsonProperty(PropertyName = "img_path_03")]
		public string ImgPath03 { get; set; }
	}
	/// <summary>
	/// ガチャ抽出上限マスタ
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public class GachaMonsterMaster
	{
		/// <summary>
		///   ガチャ抽出マスタID
		/// </summary>
		[ProtoBuf.ProtoMember(1), Newtonsoft.Json.JsonProperty(PropertyName = "gacha_monster_master_id")]
		public int GachaMonsterMasterId { get; set; }

		/// <summary>
		///   ガチャマスタ
		/// </summary>
		[ProtoBuf.ProtoMember(2), Newtonsoft.Json.JsonProperty(PropertyName = "gacha_master_id")]
		public int GachaMasterId { get; set; }

		/// <summary>
		///   怪獣マスタ
		/// </summary>
		[ProtoBuf.ProtoMember(3), Newtonsoft.Json.JsonProperty(PropertyName = "kaiju_master_id")]
		public long KaijuMasterId { get; set; }

		/// <summary>
		///   提供割合係数
		/// </summary>
		[ProtoBuf.ProtoMember(4), Newtonsoft.Json.JsonProperty(PropertyName = "weight")]
		public int Weight { get; set; }

		/// <summary>
		///   開始日時
		/// </summary>
		[ProtoBuf.ProtoMember(5), Newtonsoft.Json.JsonProperty(PropertyName = "start_time")]
		public System.DateTime StartTime { get; set; }

		/// <summary>
		///   終了日時
		/// </summary>
		[ProtoBuf.ProtoMember(6), Newtonsoft.Json.JsonProperty(PropertyName = "end_time")]
		public System.DateTime EndTime { get; set; }
	}
	/// <summary>
	/// ガチャ対象モンスター
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public class GachaRecommendMaster
	{
		/// <summary>
		///   ガチャ抽出マスタID
		/// </summary>
		[ProtoBuf.ProtoMember(1), Newtonsoft.Json.JsonProperty(PropertyName = "gacha_recommend_master_id")]
		public long GachaRecommendMasterId { get; set; }

		/// <summary>
		///   レコメンド種別
		/// </summary>
		[ProtoBuf.ProtoMember(2), Newtonsoft.Json.JsonProperty(PropertyName = "recommend_type")]
		public int RecommendType { get; set; }

		/// <summary>
		///   ガチャマスタ
		/// </summary>
		[ProtoBuf.ProtoMember(3), Newtonsoft.Json.JsonProperty(PropertyName = "gacha_master_id")]
		public long GachaMasterId { get; set; }

		/// <summary>
		///   怪獣マスタ
		/// </summary>
		[ProtoBuf.ProtoMember(4), Newtonsoft.Json.JsonProperty(PropertyName = "kaiju_master_id")]
		public long KaijuMasterId { get; set; }
	}
}
namespace Ixvorio.GProject.Client.Models
{
	/// <summary>
	/// 初期怪獣マスタ
	/// </summary>
	[ProtoBuf.ProtoContract()]
	public class InitialKaijuMaster
	{
		/// <summary>
		/// 怪獣マスタID
		/// </summary>
		[ProtoBuf.ProtoMember(1), Newtonsoft.Json.JsonProperty(PropertyName = "kaiju_master_id")]
		public long KaijuMasterId { get; set; }

	}
}
