/*
 * Pairs a user's power core rows with the power core master parameters, and FriendResult embeds it
 * once for each friend.
 */
using Ixvorio.GProject.Client.Models;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Messages
{
	public class UserPowerCoreList
	{
		[JsonProperty( PropertyName = "UserPowerCore" )]
		public UserPowerCore[] UserPowerCoreData { get; set; }
		[JsonProperty( PropertyName = "PowerCoreParam" )]
		public PowerCoreMaster[] PowerCoreParam { get; set; }
	}
}
