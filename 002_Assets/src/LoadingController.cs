/*
 * Routes scene changes through a "loading" scene. SetNextScene stores the target and a wait in
 * static fields that outlive the scene load. In the loading scene, the first Update starts loading
 * the target asynchronously, and activation is held back until waitCount reaches waitFrame,
 * counted in frames.
 */
using UnityEngine;

public class LoadingController : MonoBehaviour
{
	private const string LOADING_SCENE_NAME = "loading";
	private static string nextScene;
	/// <summary>
	/// Frames to hold the loaded scene before activating it; 240 until SetNextScene or OnClicked
	/// changes it, and 0 activates as soon as loading ends.
	/// </summary>
	private static int waitFrame = 20*12;
	private static GameObject blackObj;
	private AsyncOperation async;
	private int waitCount;

	public void Awake()
	{
		if (string.Compare(Application.loadedLevelName, LOADING_SCENE_NAME) == 0)
		{
			if (string.IsNullOrEmpty(nextScene))
			{
				// Fallback target when the loading scene is entered without one.
				nextScene = "p6_appTop"; 
			}
			waitCount = 0;
		}
	}

	// Use this for initialization
	public void Start()
	{
		if (string.Compare(Application.loadedLevelName, LOADING_SCENE_NAME) == 0)
		{
			blackObj = GameObject.Find("Black");
		}
		if (string.Compare(Application.loadedLevelName, LOADING_SCENE_NAME) == 0 && SceneManager.sceneController != null)
		{
			SceneManager.sceneController.DisableLoading(true);
		}
	}

	// Update is called once per frame
	public void Update()
	{
		if (string.Compare(Application.loadedLevelName, LOADING_SCENE_NAME) == 0)
		{
			if (blackObj != null)
			{
				if (waitFrame > 0)
				{
					blackObj.SetActive(false);
				}
				else
				{
					blackObj.SetActive(true);//黒画面隠し
				}
			}
			// Example: with waitFrame 60 the load starts on the first Update and activation is
			// allowed on the 60th.
			if (waitCount == 0)
			{
				async = Application.LoadLevelAsync(nextScene);//非同期読み込み開始
				SceneManager.IsCreateSceneCtrl = false;
				if (waitFrame > 0)
				{
					async.allowSceneActivation = false;
				}
				else
				{//最短遷移の場合
					async.allowSceneActivation = true;
				}
				waitCount++;
			}
			if (waitCount >= waitFrame)
			{
				async.allowSceneActivation = true;
			}
			else
			{
				waitCount++;
			}
		}
	}
	/// <summary>
	/// No name means reloading the current scene; wait defaults to 0, which skips the hold.
	/// </summary>
	public static void SetNextScene(string name = null, int wait = 0)
	{
		if (!string.IsNullOrEmpty(name))
		{
			nextScene = name;
		}
		else
		{
			nextScene = Application.loadedLevelName;
		}

		waitFrame = wait;
	}

	/// <summary>
	/// Reloads the current scene through the loading scene at once, with no fade and no wait.
	/// </summary>
	public void OnClicked()
	{
		nextScene = Application.loadedLevelName;
		waitFrame = 0;
		SceneController.SetUseFade(false);
		Application.LoadLevel(LOADING_SCENE_NAME);
		SceneManager.IsCreateSceneCtrl = false;
	}

	public static GameObject BlackObj
	{
		get { return blackObj; }
		set { blackObj = value; }
	}
}
