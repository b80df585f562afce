/*
 * Refreshes a name label and element icon from the active scene each time this object is enabled.
 */
using UnityEngine;

public class SetGachaKaiju : MonoBehaviour
{
    public UILabel nameLabel;
    public SetElementIcon elementIcon;

    private Scene4_1 sceneScript = null;
    private Scene6_76 tutoSceneScript = null;

    public void Awake()
    {
    }

    public void Start()
    {
    }

    public void Update()
    {
    }

    public void OnEnable()
    {
        // The scene is found by GameObject name, preferring "Scene4-1" and falling back to
        // "Scene6-76". Only the first is checked for caching, so the search repeats on every
        // enable until "Scene4-1" is found.
        if (sceneScript == null)
        {
            Scene[] scenes = SceneManager.sceneController.SceneScript;

            if (scenes == null)
            {
                return;
            }

            foreach (Scene scene in scenes)
            {
                if (string.Compare("Scene4-1", scene.gameObject.name) == 0)
                {
                    sceneScript = (Scene4_1)scene;
                    break;
                }
            }

            if (sceneScript == null)
            {
                foreach (Scene scene in scenes)
                {
                    if (string.Compare("Scene6-76", scene.gameObject.name) == 0)
                    {
                        tutoSceneScript = (Scene6_76)scene;
                        break;
                    }
                }
            }
        }
        if (sceneScript != null)
        {
            nameLabel.text = sceneScript.GetCurrentKaijuName();
            // The element id is cast directly to Monster.ELEMENT.
            elementIcon.ChangeIcon((Monster.ELEMENT)sceneScript.GetCurrentElementId());
        }

        // If both references are set, the fallback scene's values are written last and are the
        // ones shown.
        if (tutoSceneScript != null)
        {
            nameLabel.text = tutoSceneScript.GetCurrentKaijuName();
            elementIcon.ChangeIcon((Monster.ELEMENT)tutoSceneScript.GetCurrentElementId());
        }
    }
}
