/*
 * Continue dialog. Both buttons close it, and OK also calls BattleController.Continue when a
 * controller is assigned; Cancel only closes.
 */
using UnityEngine;

public class ContinueDialog : Dialog2
{
    [SerializeField]
    private BattleController battleController;

    [SerializeField]
    private UIButton okButton;

    [SerializeField]
    private UIButton cancelButton;

    public override void Start()
    {
        base.Start();
    }

    public void Update()
    {
    }

    public void OnTouchOk()
    {
        // The dialog closes even when no controller is assigned.
        this.Close();
        if (this.battleController == null)
        {
            return;
        }
        this.battleController.Continue();
    }

    public void OnTouchCancel()
    {
        this.Close();
    }
}
