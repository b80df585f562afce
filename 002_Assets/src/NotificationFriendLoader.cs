/*
 * Shows the friend-request count on an icon, capped at 99, by mirroring NotificationFooterLoader's
 * static count. Update checks that count every frame and redraws when it differs from the last
 * value shown. A separate first-time path redraws once the icon's prefab exists.
 */
using UnityEngine;

public class NotificationFriendLoader : MonoBehaviour
{
	public PrefabResourceComponent FriendNotificarionIcon;

	int oldNum;
	bool isFirst = true;

	// Use this for initialization
	void Start ()
	{
		if (NotificationFooterLoader.FriendRequestCount > 0) {
			FriendNotificarionIcon.gameObject.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (oldNum != NotificationFooterLoader.FriendRequestCount) {
			SetIcon (NotificationFooterLoader.FriendRequestCount);
		}

		if (isFirst == false) {
			return;
		}

		if (FriendNotificarionIcon.EngineerPrefab == null) {
			return;
		}

		//初回の次フレームでiconのStartが走るっぽいので、一フレーム後に更新をかける
		SetIcon (NotificationFooterLoader.FriendRequestCount);
		isFirst = false;
	}

	public void SetIcon (int count)
	{
		// The count is stored before clamping, so a count of 150 stores 150 and Update does not
		// redraw every frame while 99 is shown.
		oldNum = count;
		count = count > 99 ? 99 : count;
		if (count > 0) {
			FriendNotificarionIcon.gameObject.SetActive (true);
			if (FriendNotificarionIcon.EngineerPrefab != null) {
				FriendNotificarionIcon.EngineerPrefab.GetComponent<NotificationIcon> ().SetNum (count);
			} else {
				isFirst = true;
			}
		} else {
			FriendNotificarionIcon.gameObject.SetActive (false);
		}
	}
}
