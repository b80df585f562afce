/*
 * On enable, finds the scene named Scene4-1 among the scene controller's scenes, or else one named
 * Scene6-76, and calls EnableSSObject on whichever was found.
 */
using UnityEngine;

public class DrawKaijuSS : MonoBehaviour {
	public Scene4_1 sceneScript;
	public Scene6_76 tutoSceneScript;
	
	public void Awake () {
	}
	
	public void Start () {

	}
	
	public void Update () {
	}

	public void OnEnable (){
		if (sceneScript == null) {
			Scene[] scenes = SceneManager.sceneController.SceneScript;
			foreach (Scene scene in scenes) {
				if( string.Compare ("Scene4-1", scene.gameObject.name) == 0){
					sceneScript = (Scene4_1)scene;
					break;
				}
			}
			// The Scene6-76 search runs only when Scene4-1 is missing, and because sceneScript
			// then stays null, both searches repeat on every enable.
			if (sceneScript == null) {
				foreach (Scene scene in scenes) {
					if(string.Compare ("Scene6-76", scene.gameObject.name) == 0){
						tutoSceneScript = (Scene6_76)scene;
						break;
					}
				}
			}
		}
		if (sceneScript != null) {
			sceneScript.EnableSSObject ();
		}
		if (tutoSceneScript != null) {
			tutoSceneScript.EnableSSObject();
		}
	}
}
