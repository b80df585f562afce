/*
 * Each time this object is enabled, asks the scene object named "Scene4-1" to refresh its display
 * object through UpdateSSObject, finding and caching that scene on first use.
 */
using UnityEngine;

public class UpdateKaijuSS : MonoBehaviour
{

    public Scene4_1 sceneScript = null;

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
        if (sceneScript == null)
        {
            Scene[] scenes = SceneManager.sceneController.SceneScript;
            // If no scene matches, the reference stays null and the refresh is skipped.
            foreach (Scene scene in scenes)
            {
                if (string.Compare("Scene4-1", scene.gameObject.name) == 0)
                {
                    sceneScript = (Scene4_1)scene;
                    break;
                }
            }
        }
        if (sceneScript != null)
        {
            sceneScript.UpdateSSObject();
        }
    }
}
