/*
 * Describes one point on a map: its name, area, difficulty and stamina cost, and five affinity
 * rates. It links to wave, destroy-object and reward groups by long ids and holds chances and caps
 * for gold and recovery drops. Like the other master records it is a data carrier with no logic.
 * protobuf-net reads it by tags 1 to 23, Newtonsoft JSON reads it by the attribute keys, and every
 * setter stores what it is given.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
	///<summary>
	///ポイントマスター
	///</summary>
	[ProtoContract()]
	public class PointMaster
	{
		
		private long _point_master_id;
		///<summary>
		///ポイントマスターID
		///</summary>
		[ProtoMember(1)]
		[JsonProperty("point_master_id")]
		public long PointMasterId { get { return _point_master_id; } set {
			_point_master_id = value;
		}}

		/// <summary>
		/// The next-point choices are kept as one raw string; nothing here splits it into
		/// individual choices, so callers have to parse it themselves.
		/// </summary>
		private string _next_point;
		///<summary>
		///次のポイントの選択肢/のあとに続けて書いてとか
		///</summary>
		[ProtoMember(2)]
		[JsonProperty("next_point")]
		public string NextPoint { get { return _next_point; } set {
			_next_point = value;
		}}

		private string _name;
		///<summary>
		///ポイント名（1階層、2階層）
		///</summary>
		[ProtoMember(3)]
		[JsonProperty("name")]
		public string Name { get { return _name; } set {
			_name = value;
		}}

		private long _area_master_id;
		///<summary>
		///エリアマスターID
		///</summary>
		[ProtoMember(4)]
		[JsonProperty("area_master_id")]
		public long AreaMasterId { get { return _area_master_id; } set {
			_area_master_id = value;
		}}

		/// <summary>
		/// Lower numbers mean harder, so an ascending sort on this value puts HARD (1) first and
		/// EASY (3) last. Values outside 1 to 3 are accepted unchanged.
		/// </summary>
		private int _difficult;
		///<summary>
		///難易度( 1:HARD｜2:NOORMAL｜3:EASY )
		///</summary>
		[ProtoMember(5)]
		[JsonProperty("difficult")]
		public int Difficult { get { return _difficult; } set {
			_difficult = value;
		}}

		private long _wave_group_id;
		///<summary>
		///舞台セット番号
		///</summary>
		[ProtoMember(6)]
		[JsonProperty("wave_group_id")]
		public long WaveGroupId { get { return _wave_group_id; } set {
			_wave_group_id = value;
		}}

		private int _st;
		///<summary>
		///スタミナ
		///</summary>
		[ProtoMember(7)]
		[JsonProperty("st")]
		public int St { get { return _st; } set {
			_st = value;
		}}

		private int _friend_num;
		///<summary>
		///参加できるフレンド助っ人の数
		///</summary>
		[ProtoMember(8)]
		[JsonProperty("friend_num")]
		public int FriendNum { get { return _friend_num; } set {
			_friend_num = value;
		}}

		/// <summary>
		/// This rate and the four after it share one form, a separate int per affinity, and nothing
		/// checks that they add up to any total.
		/// </summary>
		private int _berserk;
		///<summary>
		///狂暴相性率
		///</summary>
		[ProtoMember(9)]
		[JsonProperty("berserk")]
		public int Berserk { get { return _berserk; } set {
			_berserk = value;
		}}

		private int _cunning;
		///<summary>
		///狡猾相性率
		///</summary>
		[ProtoMember(10)]
		[JsonProperty("cunning")]
		public int Cunning { get { return _cunning; } set {
			_cunning = value;
		}}

		private int _carefully;
		///<summary>
		///丁寧相性率
		///</summary>
		[ProtoMember(11)]
		[JsonProperty("carefully")]
		public int Carefully { get { return _carefully; } set {
			_carefully = value;
		}}

		private int _wild;
		///<summary>
		///荒々相性率
		///</summary>
		[ProtoMember(12)]
		[JsonProperty("wild")]
		public int Wild { get { return _wild; } set {
			_wild = value;
		}}

		private int _noble;
		///<summary>
		///高貴相性率
		///</summary>
		[ProtoMember(13)]
		[JsonProperty("noble")]
		public int Noble { get { return _noble; } set {
			_noble = value;
		}}

		private int _exp_user;
		///<summary>
		///経験値の獲得量/ユーザー
		///</summary>
		[ProtoMember(14)]
		[JsonProperty("exp_user")]
		public int ExpUser { get { return _exp_user; } set {
			_exp_user = value;
		}}

		/// <summary>
		/// The rate is a whole percent, so 25 means a one-in-four chance, and the setter does not
		/// clamp it to the range 0 to 100.
		/// </summary>
		private int _destroy_mode_rate;
		///<summary>
		///破壊モードになる確率（%）
		///</summary>
		[ProtoMember(15)]
		[JsonProperty("destroy_mode_rate")]
		public int DestroyModeRate { get { return _destroy_mode_rate; } set {
			_destroy_mode_rate = value;
		}}

		private long _destroy_object_group_id;
		///<summary>
		///破壊オブジェクトセット番号
		///</summary>
		[ProtoMember(16)]
		[JsonProperty("destroy_object_group_id")]
		public long DestroyObjectGroupId { get { return _destroy_object_group_id; } set {
			_destroy_object_group_id = value;
		}}

		private long _drop_group_id;
		///<summary>
		///報酬セット番号（宝箱）
		///</summary>
		[ProtoMember(17)]
		[JsonProperty("drop_group_id")]
		public long DropGroupId { get { return _drop_group_id; } set {
			_drop_group_id = value;
		}}

		/// <summary>
		/// This field pairs with DropGoldPointMax below: one holds a percent chance and the other a
		/// maximum count. The two drop-st fields follow the same pattern, and neither pair is
		/// checked here.
		/// </summary>
		private int _drop_gold_point_rate;
		///<summary>
		///ゴールドポイントの出現率（％）
		///</summary>
		[ProtoMember(18)]
		[JsonProperty("drop_gold_point_rate")]
		public int DropGoldPointRate { get { return _drop_gold_point_rate; } set {
			_drop_gold_point_rate = value;
		}}

		private int _drop_gold_point_max;
		///<summary>
		///ゴールドポイントの出現数（最大数）
		///</summary>
		[ProtoMember(19)]
		[JsonProperty("drop_gold_point_max")]
		public int DropGoldPointMax { get { return _drop_gold_point_max; } set {
			_drop_gold_point_max = value;
		}}

		private int _drop_st_rate;
		///<summary>
		///ドロップ(回復)出現の確率（％）
		///</summary>
		[ProtoMember(20)]
		[JsonProperty("drop_st_rate")]
		public int DropStRate { get { return _drop_st_rate; } set {
			_drop_st_rate = value;
		}}

		private int _drop_st_max;
		///<summary>
		///ドロップ(回復)出現数（最大数）
		///</summary>
		[ProtoMember(21)]
		[JsonProperty("drop_st_max")]
		public int DropStMax { get { return _drop_st_max; } set {
			_drop_st_max = value;
		}}

		/// <summary>
		/// The flag is an int rather than a bool, so any value reaches callers as is and the
		/// meaning of each value rests with them.
		/// </summary>
		private int _is_challenge_check;
		///<summary>
		///ボスバトルエリア判定
		///</summary>
		[ProtoMember(22)]
		[JsonProperty("is_challenge_check")]
		public int IsChallengeCheck { get { return _is_challenge_check; } set {
			_is_challenge_check = value;
		}}

		/// <summary>
		/// The file name stays null when the key is absent from the input, as no initializer sets
		/// it.
		/// </summary>
		private string _bg_file_name;
		///<summary>
		///背景ファイル名（インバルドなど）
		///</summary>
		[ProtoMember(23)]
		[JsonProperty("bg_file_name")]
		public string BgFileName { get { return _bg_file_name; } set {
			_bg_file_name = value;
		}}
	}
}
