/*
 * Runs the help menu. Start gathers the TweenScale components, hides the FAQ and registers the
 * three dialogs with DialogManager. The open and close buttons each play one tween, and
 * inAnimation blocks further taps until OnFinishAnimation clears it. The remaining handlers show
 * or hide the FAQ object, show or close dialogs by index, or open a contact page built from device
 * and user data.
 */
using System;
using UnityEngine;

public class HelpTop : MonoBehaviour
{
	public GameObject FaqObj;

	public Dialog2[] dlg;

	private TweenScale[] move;

	private bool inAnimation;

	public void Awake()
	{
	}

	public void Start()
	{
		// OnClickedOpen plays move[0] and OnClickedClose plays move[1], so at least two TweenScale
		// components must be on this object.
		this.move = base.transform.GetComponents<TweenScale>();
		this.FaqObj.SetActive(false);
		DialogManager.AddRangeDialog(this.dlg);
	}

	public void Update()
	{
	}

	public void OnClickedOpen()
	{
		// Ignores taps while a tween is running. The flag stays set until OnFinishAnimation is
		// called.
		if (this.inAnimation)
		{
			return;
		}
		this.move[0].ResetToBeginning();
		this.move[0].PlayForward();
		this.inAnimation = true;
	}

	public void OnClickedClose()
	{
		if (this.inAnimation)
		{
			return;
		}
		this.move[1].ResetToBeginning();
		this.move[1].PlayForward();
		this.inAnimation = true;
	}

	public void OnClickedFaq()
	{
		if (this.FaqObj != null)
		{
			this.FaqObj.SetActive(true);
		}
	}

	public void FaqClose()
	{
		if (this.FaqObj != null)
		{
			this.FaqObj.SetActive(false);
		}
	}

	public void OnClickedKiyaku()
	{
		DialogManager.ShowDialog(this.dlg[0]);
	}

	public void CloseKiyaku()
	{
		DialogManager.CloseDialog(this.dlg[0]);
	}

	public void OnClickedPrivacy()
	{
		DialogManager.ShowDialog(this.dlg[1]);
	}

	public void ClosePrivacy()
	{
		DialogManager.CloseDialog(this.dlg[1]);
	}

	public void OnClickedTorihiki()
	{
		DialogManager.ShowDialog(this.dlg[2]);
	}

	public void CloseTorihiki()
	{
		DialogManager.CloseDialog(this.dlg[2]);
	}

	public void OnClickedContact()
	{
		// If there is no user, UserId 0 is sent. The version string has its line breaks removed so
		// it fits on one line of the query, and the system info is URL-encoded as one query value.
		Ixvorio.GProject.Client.Models.User user = SceneManager.ComManager.UserData.User;
		long num = Device.DeviceId;
		string authCode = Device.AuthCode;
		string text = Assets.Scripts.lib.Options.VersionName.Replace("\r", string.Empty);
		text = text.Replace("\n", string.Empty);
		text = string.Format("v{0}", text);
		string deviceModel = SystemInfo.deviceModel;
		// When a user exists, UserId is sent both as its own query parameter and inside the
		// escaped SystemInfo text.
		Application.OpenURL((user == null) ? string.Format("https://contact.example/gproj/Contact/?UserId={0}&ContactCase.SystemInfo={1}", 0, WWW.EscapeURL("DeviceId-" + num + "AuthCode-" + authCode + "version-" + text + "deviceModel-" + deviceModel + "deviceName-android")) : string.Format("https://contact.example/gproj/Contact/?UserId={0}&ContactCase.SystemInfo={1}", user.UserId, WWW.EscapeURL(string.Concat(new object[]
		{
			"DeviceId-",
			num,
			"AuthCode-",
			authCode,
			"UserId-",
			user.UserId,
			"version-",
			text,
			"deviceModel-",
			deviceModel,
			"deviceName-android"
		}))));
	}

	public void OnFinishAnimation()
	{
		this.inAnimation = false;
	}
}
