/*
 * Shows a blocking message screen with one OK button whose action depends on the options. For
 * maintenance it opens the info page and quits; for an upgrade it opens the store page and quits.
 * Otherwise it reloads the Title level. Update closes any dialog shown over this screen each
 * frame.
 */
using UnityEngine;

public class p6_99 : Scene {
	[SerializeField]
	UILabel messageLabel;
	[SerializeField]
	UIButton okButton;

	public override void Start () 
	{
		base.Start ();
		if (Assets.Scripts.lib.Options.Is("maint")) {
			messageLabel.text = "ただ今メンテナンス中です。\n" +
				"ご迷惑をおかけしますが、しばらくお待ちください。\n" +
				"メンテナンスの情報は公式サイトをご確認ください。";
			EventDelegate.Set (okButton.onClick, new EventDelegate(() => {
				Application.OpenURL("http://www.game-info.example/informations.html");
				Application.Quit();
			}));
		} else if (Assets.Scripts.lib.Options.Is("upgrade")) {
			messageLabel.text = "ストアに新しいバージョンがあります。\n" +
				"アプリの更新を行ってください。";
			EventDelegate.Set (okButton.onClick, new EventDelegate(() => {
				Application.OpenURL(Assets.Scripts.lib.Options.MarketUrl);
				Application.Quit();
			}));
		} else {
			messageLabel.text = "ただいま接続できません。\n" +
				"ご迷惑をおかけしますが、しばらく待ってから再度お試しください。";
			EventDelegate.Set (okButton.onClick, new EventDelegate(() => {
				// The retry path does not quit; it reloads the "Title" level so the connection can
				// be tried again.
				Application.LoadLevel ("Title");
			}));
		}
	}
	
	public override void Update () 
	{
		base.Update ();
		// Any dialog opened over this screen is closed each frame, so only this message stays
		// visible.
		if (DialogManager.CheckAnyDialogShowing ()) {
			DialogManager.CloseAllDialog (true, false);
		}
	}
}
