/*
 * Returns what a finished mission grants in two parts, one for the mission and one for destroying.
 * Each part has a present record and an array of reward item masters.
 */
using Newtonsoft.Json;
using Ixvorio.GProject.Client.Models;

namespace Ixvorio.GProject.Client.Messages
{
	public class MissionResult
	{
		[JsonProperty( PropertyName = "MissionPresentInfo" )]
		public UserPresent MissionPresent { get; set; }

		[JsonProperty( PropertyName = "DestroyPresentInfo" )]
		public UserPresent DestroyPresent { get; set; }

		[JsonProperty( PropertyName = "MissionReward" )]
		public RewardItemMaster[] MissionReward { get; set; }

		[JsonProperty( PropertyName = "DestroyReward" )]
		public RewardItemMaster[] DestroyReward { get; set; }
	}
}
