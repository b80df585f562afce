/*
 * Passes this scene's objects, Scene scripts, default scene name and black overlay object to the
 * shared SceneManager. Awake tries once; if the manager does not exist yet, Update retries each
 * frame until it does, and isSet stops further copies. It also holds two button handlers, one for
 * the official community and one for a test scene jump.
 */
using UnityEngine;

//「セーブポイント」以外のSceneに適用する
public class SceneChange : MonoBehaviour {
	public GameObject[] sceneObj;
	public Scene[] sceneScript;
	public string defaultScene;
	public GameObject blackObj;
	bool isSet;

	public void Awake () {
		SceneManager sm = SceneManager.sceneManager;
		if (sm != null) {
			sm.SceneObj = sceneObj;
			sm.SceneScript = sceneScript;
			sm.DefaultScene = defaultScene;
			sm.BlackObj = blackObj;
			isSet = true;
		}
	}

	public void Start () {
	}

	public void Update () {
		if (!isSet) {
			SceneManager sm = SceneManager.sceneManager;
			if (sm != null) {
				sm.SceneObj = sceneObj;
				sm.SceneScript = sceneScript;
				sm.DefaultScene = defaultScene;
				sm.BlackObj = blackObj;
				isSet = true;
			}
		}
	}

	//公式コミュニティを見るボタンを押したら呼ぶ
	public void OnClickedLobi(){
		global::LobiManager.officialCommunityHandler ();
	}

	public void OnClickTest(){
		// Two mission entries are stored in PlayerPrefs before switching to scene "2_2-3".
		PlayerPrefs.SetString ("MissionData0", "1");
		PlayerPrefs.SetString ("MissionData1", "100");
		SceneManager.sceneController.SetNextScene ("2_2-3");
	}
}
