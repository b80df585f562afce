/*
 * Wires a back button and the Escape key to the same scene change. When sceneChange is set, the
 * button calls the scene manager's SC_OnClicked and Escape calls SetNextScene; otherwise they use
 * SC_MoveScene and SetScene. The button object's name is used as the target.
 */
using UnityEngine;

/// <summary>
/// 戻るボタンがクリックされたときの動作
/// </summary>
public class BackButton : MonoBehaviour {

	/// <summary>
	/// ボタンオブジェクト
	/// </summary>
	public UIButton btnScript;
	
	/// <summary>
	/// シーン変更有無
	/// </summary>
	public bool sceneChange;
	
	/// <summary>
	/// 起動時処理
	/// </summary>
	public void Awake () {
		if(sceneChange){
			btnScript.onClick.Add(new EventDelegate(SceneManager.sceneManager,"SC_OnClicked"));
		}
		else{
			btnScript.onClick.Add(new EventDelegate(SceneManager.sceneManager,"SC_MoveScene"));
		}
	
	}

    public void Start()
    {
    }
    public void Update() 
    {
        // Escape is ignored during a fade, while any dialog is showing, or while the footer has
        // another menu open.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(SceneManager.sceneController.IsFade || DialogManager.CheckAnyDialogShowing())
            {
                return;
            }

            GameObject footerObj = GameObject.Find("Footer");
            if(footerObj != null)
            {
                Footer footer = footerObj.GetComponent<Footer>();
                if (footer != null && footer.IsOtherMenuOpen())
                {
                    return;
                }
            }

			if (sceneChange)
			{
				SceneManager.sceneController.SetNextScene(btnScript.name);
			}
			else 
			{
				SceneManager.sceneController.SetScene(btnScript.name);
			}
        }

    
    }

}
