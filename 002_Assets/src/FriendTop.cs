/*
 * Shows the player's friend code and friend points when user data is present. Its copy buttons
 * pass the label text to the parent FriendController's OnCopy, and do nothing when the label is
 * empty.
 */
using UnityEngine;
using Ixvorio.Core.Util;

public class FriendTop : MonoBehaviour {
	[SerializeField] private UILabel CopyText;
	[SerializeField] private UILabel CopyTextInvite;
    [SerializeField]
    private UILabel friendPointLabel;

	public string FriendCode{
		set{
			CopyText.text = CopyText == null? string.Empty : value;
		}
	}

	public void Start()
	{
		var user = SceneManager.ComManager.UserData.User; 
		if(user != null) {
			var Person = SceneManager.ComManager.User; 
			// Concatenating with string.Empty turns the numeric view ID into text.
			FriendCode = string.Empty+Person.UserViewId;
            friendPointLabel.text = string.Empty + Person.UserStatus.FriendPoint;
        }
	}

	public void Update()
	{
		
	}

	public void OnClickCopy()
	{
		if (!string.IsNullOrEmpty (CopyText.text)) {
			GetComponentInParent<FriendController> ().OnCopy (CopyText.text);
			return;
		}
	}

	public void OnClickCopyInvite()
	{
		if (!string.IsNullOrEmpty (CopyTextInvite.text)) {
			GetComponentInParent<FriendController> ().OnCopy (CopyTextInvite.text);
			return;
		}
	}

}
