/*
 * Carries a friend search reply: a result string, the found user and, read from the key
 * KaijuFavoriteData, that user's kaiju.
 */
using Ixvorio.GProject.Client.Models;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Messages
{
	public class FriendSearchResult
	{
		[JsonProperty( PropertyName = "Result" )]
		public string Result { get; set; }

		[JsonProperty( PropertyName = "FriendUser" )]
		public User FriendUser { get; set; }

		[JsonProperty( PropertyName = "KaijuFavoriteData" )]
		public UserKaiju FriendKaiju { get; set; }
	}
}
