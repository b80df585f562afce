/*
 * Shows a point value as "+N" text, with the invite icon visible only when it is exactly 20.
 */
using UnityEngine;

public class FriendPoint : MonoBehaviour {
    public UILabel friendPoint;

    public GameObject inviteIcon;

    public void SetFriendPoint(int point) {
        friendPoint.text = "+" + point;
        inviteIcon.SetActive(point == 20);
    }
}
