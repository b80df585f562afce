/*
 * Shows a "!" badge on a footer icon while the static friend-request count, which other components
 * also read, is above zero. Update applies the count once the icon's prefab exists, and SetIcon
 * re-arms that retry while the prefab is still null.
 */
using UnityEngine;

public class NotificationFooterLoader : MonoBehaviour
{
	public PrefabResourceComponent FriendNotificarionIcon;
	[HideInInspector]
	public static int FriendRequestCount = 0;

	bool isFirst = true;

	// Use this for initialization
	void Start ()
	{
		if (FriendRequestCount > 0) {
			FriendNotificarionIcon.gameObject.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isFirst && FriendNotificarionIcon.EngineerPrefab != null) {
			SetIcon (FriendRequestCount);
			isFirst = false;
		}
	}

	public void SetIcon (int count)
	{
		FriendRequestCount = count;
		count = count > 99 ? 99 : count;
		if (count > 0) {
			FriendNotificarionIcon.gameObject.SetActive (true);
			if (FriendNotificarionIcon.EngineerPrefab != null) {
				FriendNotificarionIcon.EngineerPrefab.GetComponent<NotificationIcon> ().SetString ("!");
			} else {
				isFirst = true;
			}
		} else {
			FriendNotificarionIcon.gameObject.SetActive (false);
		}
	}

	public void SubCount (int sub)
	{
		// If the total drops to zero or below, SetIcon hides the icon, because it treats any value
		// that is not positive as no requests.
		FriendRequestCount -= sub;
		SetIcon (FriendRequestCount);
	}
}
