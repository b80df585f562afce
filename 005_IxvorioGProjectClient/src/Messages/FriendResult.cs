/*
 * Describes one friend entry: the friendship record, the friend's user data, a mission limit time,
 * the chosen favorite kaiju with its skill levels, a greeting-button flag and that friend's power
 * cores. Newtonsoft.Json fills each property from its named key, and keys absent from the reply
 * leave defaults such as null arrays, zero or DateTime.MinValue.
 */
using Ixvorio.GProject.Client.Models;
using Newtonsoft.Json;
using System;

namespace Ixvorio.GProject.Client.Messages
{
	public class FriendResult
	{
		[JsonProperty( PropertyName = "Friend" )]
		public UserFriend friend { get; set; }
		[JsonProperty( PropertyName = "User" )]
		public User user { get; set; }

		[JsonProperty(PropertyName = "MissionLimitTime")]
		public DateTime missionLimitTime { get; set; }

		[JsonProperty(PropertyName = "KaijuFavoriteId")]
		public long kaijuFavoriteId { get; set; }
		/// <summary>
		/// 好きな獣として選んでくれた獣の情報
		/// </summary>
		[JsonProperty(PropertyName = "KaijuFavoriteData")]
		public UserKaiju kaijuFavoriteData { get; set; }
		/// <summary>
		/// 好きな獣のスキルレベル情報
		/// </summary>
		[JsonProperty(PropertyName = "KaijuSkillLevel")]
		public UserKaijuSkillLevel[] kaijuSkillLevel { get; set; }

		/// <summary>
		/// 挨拶ボタンを活性化状態にすべきか。
		/// </summary>
		[JsonProperty(PropertyName = "HelloButtonActive")]
		public bool HelloButtonActive { get; set; }

		/// <summary>
		/// Reuses the UserPowerCoreList message, so this nested object is read with that type's
		/// keys, UserPowerCore and PowerCoreParam.
		/// </summary>
		[JsonProperty(PropertyName = "FriendPowerCoreList")]
		public UserPowerCoreList FriendPowerCoreList { get; set; }

	}
}
