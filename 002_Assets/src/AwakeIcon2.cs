/*
 * Builds an awake item's icon from its master id, where the last two digits pick the background
 * sprite and the full id names the main image; id 1203 gives "awake_bg_3" and "awake_1203".
 */
using Ixvorio.GProject.Client.Models;
using UnityEngine;

public class AwakeIcon2 : Icon
{
	private string FRAME_NAME = "awake_frame";

	public void Init(AwakeItemMaster awakeItemMaster)
	{
		long num = awakeItemMaster.AwakeItemMasterId % 100L;
		string imageName = "awake_bg_" + num;
		string imageName2 = "awake_" + awakeItemMaster.AwakeItemMasterId;
		base.Init(imageName, this.FRAME_NAME, imageName2);
	}

	public void ChangeIcon(AwakeItemMaster awakeItemMaster)
	{
		this.Init(awakeItemMaster);
	}
}
