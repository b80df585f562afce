/*
 * Drives the device-transfer password screen. Start registers three dialogs with DialogManager,
 * and the button handlers show or close them by DialogName. Issuing a password calls the game API
 * under a loading overlay, puts the result in passwordText and opens the create dialog; its OK
 * handler hands the password to a mail app. Entering a password binds this device through the API,
 * saves the returned device id, clears the login flag and moves to scene "6" once the player
 * confirms.
 */
using UnityEngine;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;

public class scene6_1 : MonoBehaviour {

	public Dialog2 explanationDialog;
	public Dialog2 createPassDialog;
	public Dialog2 enterPassDialog;

	public UILabel passwordText;

	// Use this for initialization
	public void Start () {
		DialogManager.AddDialog (explanationDialog,false);
		DialogManager.AddDialog (createPassDialog,false);
		DialogManager.AddDialog (enterPassDialog,false);
	}
	
	// Update is called once per frame
	public void Update () {
	
	}

	public void ExplanationOpen(){
		DialogManager.ShowDialogAtName (explanationDialog.DialogName, true, true);
	}

	public void ExplanationOK(){
		DialogManager.CloseDialogAtName (explanationDialog.DialogName, true);
	}

	public void createPassOpen(){
		SceneManager.sceneController.EnableLoading (false, 0, true);
		SceneManager.sceneManager.GameApi.CreatePassword (
			delegate(UserModelChange res) {
				// The callback can arrive after this label is destroyed, and Unity's null check is
				// then true, so the method returns before touching the dialogs.
				if( passwordText == null ){
					return;
				}
				passwordText.text = res.Password.ToString();
				DialogManager.ShowDialogAtName (createPassDialog.DialogName, true, true);
				SceneManager.sceneController.DisableLoading(true);
			},
			delegate(ErrorResult e) {
				SceneManager.sceneController.DisableLoading(true);
			}
		);
	}
	string EscapeForMail( string msg ){
		return WWW.EscapeURL (msg).Replace ("+", "%20");
	}
	public void createPassOK(){
		if (passwordText != null) {
			string subject = "【ゴジコレ】機種変更パスワード";
			string body = "パスワード:" + passwordText.text + System.Environment.NewLine +
				"※パスワードは発行から30分間有効です。" + System.Environment.NewLine +
				"※メモやスクリーンショット等で必ずお控えください。" + System.Environment.NewLine +
				"※このパスワードを絶対に第三者へ教えたり、公開などしないでください。";
			subject = EscapeForMail (subject);
			body = EscapeForMail (body);
			// No recipient is given, so the mail app opens with only the subject and body filled
			// in.
			Application.OpenURL ("mailto:?subject=" + subject + "&body=" + body);
		}
		DialogManager.CloseDialogAtName (createPassDialog.DialogName, true);
	}

	public void EntePassOpen(){
		if (enterPassDialog == null) {
			Debug.Log("is null");
		}
		if (string.IsNullOrEmpty(enterPassDialog.DialogName)) {
			Debug.Log("name null");
		}

		DialogManager.ShowDialogAtName (enterPassDialog.DialogName, true, true);
	}

	public void EnterPassOK(){
		// The typed text is read from the dialog's input before the dialog is closed, then sent as
		// the password to BindDevice.
		UIInput input = enterPassDialog.GetComponentInChildren<UIInput> ();
		SceneManager.sceneController.EnableLoading (false, 0, true);
		DialogManager.CloseDialogAtName (enterPassDialog.DialogName, true);
		SceneManager.sceneManager.GameApi.BindDevice (
			input.value,
			delegate(RegisterResult res) {
				// The id is stored as a string, since the empty-string concatenation converts it.
				PlayerPrefs.SetString ("DeviceId", "" + res.DeviceId);

				SceneManager.sceneController.DisableLoading(true);
				SceneManager.ComManager.UserData.IsLogin = false;
				DialogManager.ShowCommonDialogOneButton( "移行完了", "移行が完了しました。\n移行元端末のアプリを終了させてください。", ()=>{
					SceneManager.sceneController.SetNextScene("6");
				}, null, true, "はい");
			},
			delegate(ErrorResult e) {
				SceneManager.sceneController.DisableLoading(true);
				// Every error result is shown as a wrong password, whatever its cause.
				DialogManager.ShowCommonDialogOneButton( "エラー", "パスワードが違います。", ()=>{
					
				}, null, true, "はい");
			}
		);
	}

	public void createPassDialogCancel(){
		DialogManager.CloseDialogAtName (createPassDialog.DialogName, true);
	}

	public void enterPassDialogCancel(){
		DialogManager.CloseDialogAtName (enterPassDialog.DialogName, true);
	}

	public void OnCopy(){
		if (string.IsNullOrEmpty (passwordText.text)) {
			return;
		}
		// Clipboard access goes through JNI to the current Android activity, and the
		// ClipboardManager calls run on its UI thread; if the JNI calls throw, the exception is
		// only logged and no dialog appears.
		try {
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
				AndroidJavaObject clipboard = activity.Call<AndroidJavaObject>("getSystemService", "clipboard");
				AndroidJavaClass clipData = new AndroidJavaClass("android.content.ClipData");
				AndroidJavaObject clip =
					clipData.CallStatic<AndroidJavaObject>("newPlainText", "simple text", this.passwordText.text);
				clipboard.Call("setPrimaryClip", clip);
			}));
			// This dialog opens right after the runnable is posted, so the copy may not have run
			// yet.
			DialogManager.ShowCommonDialogOneButton( "", "クリップボードにコピーしました", null, null, true, "はい");
		} catch(System.Exception e) {
			Debug.LogException(e);
		}
	}
}
