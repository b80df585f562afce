/*
 * Holds one row of per-level player settings: a level number paired with its experience value,
 * plus the caps and starting stamina that apply at that level. It is a plain data carrier read
 * through protobuf-net tags 1 to 8 or Newtonsoft JSON keys, and every setter stores its value
 * without validation.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
	///<summary>
	///プレイヤー経験値マスター
	///</summary>
	[ProtoContract()]
	public class PlayerLevelMaster
	{
		
		private int _level;
		///<summary>
		///レベル
		///</summary>
		[ProtoMember(1)]
		[JsonProperty("level")]
		public int Level { get { return _level; } set {
			_level = value;
		}}

		/// <summary>
		/// Experience is a 64-bit long while the other numbers here are int, so experience values
		/// beyond the int range round-trip intact.
		/// </summary>
		private long _exp;
		///<summary>
		///経験値
		///</summary>
		[ProtoMember(2)]
		[JsonProperty("exp")]
		public long Exp { get { return _exp; } set {
			_exp = value;
		}}

		private int _friend_limit;
		///<summary>
		///フレンド所持上限
		///</summary>
		[ProtoMember(3)]
		[JsonProperty("friend_limit")]
		public int FriendLimit { get { return _friend_limit; } set {
			_friend_limit = value;
		}}

		private int _st;
		///<summary>
		///初期スタミナ
		///</summary>
		[ProtoMember(4)]
		[JsonProperty("st")]
		public int St { get { return _st; } set {
			_st = value;
		}}

		private int _pvp_st;
		///<summary>
		///初期PVPスタミナ
		///</summary>
		[ProtoMember(5)]
		[JsonProperty("pvp_st")]
		public int PvpSt { get { return _pvp_st; } set {
			_pvp_st = value;
		}}

		private int _monster_limit;
		///<summary>
		///通常最大モンスターボックス（メインモンスター枠）
		///</summary>
		[ProtoMember(6)]
		[JsonProperty("monster_limit")]
		public int MonsterLimit { get { return _monster_limit; } set {
			_monster_limit = value;
		}}

		private int _mission_monster_limit;
		///<summary>
		///ミッション最大モンスターボックス（メインモンスター枠）
		///</summary>
		[ProtoMember(7)]
		[JsonProperty("mission_monster_limit")]
		public int MissionMonsterLimit { get { return _mission_monster_limit; } set {
			_mission_monster_limit = value;
		}}

		private int _exp_add;
		/// <summary>
		/// Tag 8 is the highest tag in use, so a new member needs a fresh tag above 8 for existing
		/// data to keep decoding.
		/// </summary>
		[ProtoMember(8)]
		[JsonProperty("exp_add")]
		public int ExpAdd { get { return _exp_add; } set {
			_exp_add = value;
		}}
	}
}
