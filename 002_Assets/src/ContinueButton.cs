/*
 * Closes the referenced dialog and resumes the battle through BattleController.Continue. It does
 * nothing unless both references are set.
 */
using UnityEngine;

public class ContinueButton : MonoBehaviour
{
    [SerializeField]
    private Dialog dialog;

    [SerializeField]
    private BattleController battleController;

    public void Start()
    {
    }

    public void Update()
    {
    }

    public void OnTouch()
    {
        if (this.dialog == null)
        {
            return;
        }
        if (this.battleController == null)
        {
            return;
        }
        this.dialog.Close();
        this.battleController.Continue();
    }
}
