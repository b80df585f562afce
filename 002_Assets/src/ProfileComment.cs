/*
 * Lays out one profile comment balloon and its elapsed time. Set sizes the balloon to the comment
 * text, puts a loading placeholder in the icon slot, and records the row height and user ID.
 * UpdateIcon later replaces the placeholder with the user's favorite kaiju icon and name.
 */
using UnityEngine;
using System;

public class ProfileComment : MonoBehaviour {
	public const int ICON_SIZE = 72;

	public UILabel nameLabel;
	public GameObject iconParentObj;
	public UISprite textBgSprite;
	public UILabel commentLabel;
	public UILabel timeLabel;
	public SceneChangeButton sceneChangeBtn;
	public GameObject userObj;

	public int balloonWidth = 450;

	long userId;
	int height;

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}

	public void Set(Ixvorio.GProject.Client.Models.UserComment userComment, GameObject loadingObj)
	{
		userId = userComment.CommentUserId;

		nameLabel.text = string.Empty;
		commentLabel.text = userComment.Body;

		// For a label 80 high, the balloon is max(100, 136) = 136 and the time label sits at
		// min(-10, -48) = -48. userObj then goes to 100-136 = -36, and Height becomes max(138,
		// 150) = 150.
		float rectHeight = Mathf.Max(100, commentLabel.localSize.y + 56);
		textBgSprite.SetRect(0, 0, balloonWidth, rectHeight);
		// 座標補正
		textBgSprite.transform.SetLocalPosition(0, 0, 0);
		timeLabel.transform.SetLocalPositionY(Mathf.Min(-10, 32 - commentLabel.localSize.y));

		userObj.transform.SetLocalPositionY(100 - rectHeight);

		var dummy = (GameObject)Instantiate(loadingObj, new Vector3(0, 0, 0), Quaternion.identity);
		dummy.transform.parent = iconParentObj.transform;
		// スケール補正
		dummy.transform.SetLocalScale(1, 1, 1);
		// 座標補正
		dummy.transform.SetLocalPosition(0, 0, 0);

		// This clock is only a fallback for when no user is loaded; otherwise the server's current
		// time is used.
		var nowTime = DateTime.Now.AddHours(-9);
		if (SceneManager.ComManager != null && SceneManager.ComManager.User != null) {
			nowTime = SceneManager.ComManager.User.CurrentServerTime;
		}

		var diff = nowTime - userComment.Created;
		// More than 30 days shows whole 30-day months, so 45 days gives 1. Shorter spans fall
		// through to days, then hours, then minutes, so anything under an hour shows minutes,
		// possibly 0.
		if (diff.Days > 30) {
			timeLabel.text = string.Format("{0}ヶ月前", diff.Days/30);
		} else if (diff.Days > 0) {
			timeLabel.text = string.Format("{0}日前", diff.Days);
		} else if (diff.Hours > 0) {
			timeLabel.text = string.Format("{0}時間前", diff.Hours);
		} else {
			timeLabel.text = string.Format("{0}分前", diff.Minutes);
		}

		height = Mathf.Max(138, (int)rectHeight + 14);
		sceneChangeBtn.sceneChangeParam = userId.ToString();
	}

	public void UpdateIcon(Ixvorio.GProject.Client.Messages.UserProfile up)
	{
		// Removes the placeholder from Set and any earlier icon before the new one is created.
		var children = iconParentObj.GetChildren();
		if (children != null)
		{
			foreach (var child in children)
			{
				if (child != null)
				{
					GameObject.Destroy(child);
				}

			}
		}

		// 怪獣情報表示制御
		nameLabel.text = up.UserName;
		SceneManager.sceneManager.IconFactory.CreateKaijuIcon(up.FavoriteUserKaiju, iconParentObj, 200, IconFactory.KAIJU_ICON_SIZE.MIDDLE, icon => {
			// Scales the 110-unit icon down to ICON_SIZE: 72/110 is about 0.65.
			float scale = ICON_SIZE / 110.0f;
			icon.SetPos(new Vector2(0, 0));
			icon.SetScale(new Vector2(scale, scale));
			var collider = icon.GetComponent<BoxCollider>();
			if (collider != null)
			{
				// The icon's own collider and button are turned off so taps reach the parent
				// button, whose tween then animates the icon's "Objects/Main" child.
				collider.enabled = false;
			}
			var button = icon.GetComponent<UIButton>();
			if (button != null)
			{
				button.enabled = false;
			}
			var parentButton = iconParentObj.GetComponent<UIButton>();
			if (parentButton != null)
			{
				parentButton.tweenTarget = icon.transform.FindChild("Objects/Main").gameObject;
			}
		});
	}

	public long UserId {
		get {
			return userId;
		}
	}

	public int Height {
		get {
			return height;
		}
	}
}
