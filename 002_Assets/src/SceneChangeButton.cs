/*
 * Handles a button click: it records a change parameter on SceneManager, switches scene, then
 * plays a back or forward sound effect.
 */
using UnityEngine;

public class SceneChangeButton : MonoBehaviour {
	public bool isChange;
	public string sceneName;
	public string sceneChangeParam;
	public bool isBackSE;

	public void Awake () {
	}

	public void Start () {
	}

	public void Update () {
	}

	public void OnClick(){
		if (!enabled)
			return;
		// Without a configured name, the object name minus "Button" is used; for example,
		// "HomeButton" becomes "Home". It is stored back, so later clicks reuse it.
		if (string.IsNullOrEmpty (sceneName)) {
			sceneName = name.Replace ("Button", string.Empty);
		}
		// ChangeParam is "name*param" in both branches. The branches differ only in calling
		// SetScene(name, false) or SetNextScene.
		if (!isChange) {
			SceneManager.sceneManager.ChangeParam = sceneName + "*" + sceneChangeParam;
			SceneManager.sceneController.SetScene (sceneName, false);
		} else {
			SceneManager.sceneManager.ChangeParam = sceneName + "*" + sceneChangeParam;
			SceneManager.sceneController.SetNextScene (sceneName);
		}
		if (isBackSE) {
			SoundManager.Instance.PlaySE ("10005");
		} else {
			SoundManager.Instance.PlaySE ("10006");
		}
	}
}
