/*
 * Ends the opening sequence: Start reports the SHOW_OPENING tutorial step, and a click waits
 * behind a loading overlay until that report's callback fires, then switches to scene "6-60" and
 * hides the parent object.
 */
using UnityEngine;
using System.Collections;

public class OpeningEnd : MonoBehaviour
{
    private bool isUpdate;
    private bool isEnter;

    public void Start()
    {
        SceneManager.UpdateTutorialState(Extensions.TUTORIAL_STATE.SHOW_OPENING, delegate (Ixvorio.GProject.Client.Models.User u)
        {
            this.isUpdate = true;
        });
    }

    // Update is called once per frame
    public void Update()
    {
    }

    public void OnClicked()
    {
        // isEnter lets only the first click start WaitEnter.
        if (this.isEnter) return;
        this.isEnter = true;
        StartCoroutine(this.WaitEnter());
    }

    public IEnumerator WaitEnter()
    {
        SceneManager.sceneController.EnableLoading(3829, 2, true);
        while (!this.isUpdate)
        {
            yield return null;
        }
        SceneManager.sceneController.DisableLoading(3829);
        SceneManager.sceneController.SetScene("6-60", false);
        transform.parent.gameObject.SetActive(false);
    }
}
