using Newtonsoft.Json;
using Ixvorio.GProject.Client.Models;
namespace Ixvorio.GProject.Client.Messages
{
    /// <summary>
    /// Several JSON keys ("Name", "Level", "Favorite") differ from the property names, so a
    /// property can be renamed freely but changing a key stops it binding. Any key the server omits
    /// stays 0 or null.
    /// </summary>
    public class UserProfile
    {

		/// <summary>
		/// ユーザー名
		/// </summary>
		[JsonProperty(PropertyName = "Name")]
		public string UserName { get; set; }

		/// <summary>
		/// ユーザーレベル
		/// </summary>
		[JsonProperty(PropertyName = "Level")]
		public long UserLevel { get; set; }

		/// <summary>
		/// お気に入りの怪獣
		/// </summary>
		[JsonProperty(PropertyName = "Favorite")]
		public UserKaiju FavoriteUserKaiju { get; set; }

		/// <summary>
		/// ユーザーが外部参照する際に使用するID
		/// </summary>
		[JsonProperty(PropertyName = "UserViewId")]
		public long UserViewId { get; set; }

		/// <summary>
		/// フレンドの人数
		/// </summary>
		[JsonProperty(PropertyName = "FriendCount")]
		public long FriendCount { get; set; }

		/// <summary>
		/// 図鑑に登録されている数
		/// </summary>
		[JsonProperty("KaijuBookCount")]
		public long KaijuBookCount { get; set; }

    }
}
