using System.Collections;
using Ixvorio.GProject.Client.Messages;
using UnityEngine;

/// <summary>
/// Fetches the user's whole mission list (areas, points, user missions, navigation comments)
/// from the server for one use, bypassing CommunicationManager's cache.
/// </summary>
public class MissionService
{
	/// <summary>The list read by GetAllMissions; null before, or when the request failed.</summary>
	public AllMissionList MissionsData { get; private set; }

	/// <summary>Runs until the server has answered.</summary>
	public IEnumerator GetAllMissions()
	{
		bool done = false;
		SceneManager.ComManager.GameApi.GetAllMission(
			(AllMissionList list) => {
				MissionsData = list;
				done = true;
			},
			(ErrorResult error) => {
				Debug.LogError("GetAllMission failed: " + (error != null ? error.ErrorMessage : string.Empty));
				done = true;
			});
		while (!done) {
			yield return null;
		}
	}
}
