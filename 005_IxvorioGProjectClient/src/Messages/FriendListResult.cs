/*
 * Holds the array of FriendResult entries that a friend-list reply carries under the key
 * "Friends".
 */
using Ixvorio.GProject.Client.Models;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Messages
{
	public class FriendListResult
	{
		[JsonProperty( PropertyName = "Friends" )]
		public FriendResult[] Friends { get; set; }
	}
}
