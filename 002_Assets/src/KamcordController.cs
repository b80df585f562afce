// The game's wrapper of the Kamcord gameplay recorder. The recorder SDK can't be had here, so nothing is
// recorded: each call is logged.
using Ixvorio.GProject.Client.Models;
using UnityEngine;

public class KamcordController : MonoBehaviour
{
	public void StartRecording() { Debug.Log("Kamcord: StartRecording"); }

	public void StopRecording() { Debug.Log("Kamcord: StopRecording"); }

	public void StopRecording(PointMaster point, AreaMaster area) { Debug.Log("Kamcord: StopRecording " + point.PointMasterId + " " + area.AreaMasterId); }
}
