/*
 * A general-purpose dialog with a title, a body and OK/cancel buttons, filled from DialogManager's
 * DialogInfo. Show and ShowOneButton set the button layout, then ShowBase fills the texts, binds
 * the button actions and opens the dialog through the base class. Each of them returns false and
 * changes nothing while the dialog is already open.
 */
using UnityEngine;
using System;

/// <summary>
/// 汎用ダイアログ
/// </summary>
public class CommonDialog : Dialog2
{
    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private UILabel bodyLabel;
    [SerializeField]
    private UILabel buttonLabel;
    [SerializeField]
    private UILabel cancelLabel;
    [SerializeField]
    private UIButton okButton;
    [SerializeField]
    private UIButton cancelButton;

    public override void Awake()
    {
    }

    public void Update()
    {
    }

    /// <summary>
    /// The parameterless Show does nothing, so the dialog opens only through the overloads that
    /// take a DialogInfo.
    /// </summary>
    public override void Show()
    {
    }

    public bool ShowBase(DialogManager.DialogInfo info)
    {
        if (IsOnShow())
        {
            return false;
        }

        buttonLabel.text = info.OkButtonText;
        cancelLabel.text = info.CancelButtonText;
        titleLabel.text = info.Title;
        bodyLabel.text = info.Body;
        // EventDelegate.Set replaces any earlier handlers, so reusing the dialog never stacks
        // actions; the lambdas call the info's actions at click time.
        EventDelegate.Set(okButton.onClick, new EventDelegate(() => info.OkAct()));
        EventDelegate.Set(cancelButton.onClick, new EventDelegate(() => info.CancelAct()));

        base.Show();
        return true;
    }

    public bool Show(DialogManager.DialogInfo info)
    {
        if (IsOnShow())
        {
            return false;
        }
        cancelButton.gameObject.SetActive(true);
        // In the two-button layout OK sits at x 143 beside cancel; ShowOneButton centres it at 0.
        okButton.transform.SetLocalPositionX(143f);
        return ShowBase(info);
    }

    public bool ShowOneButton(DialogManager.DialogInfo info)
    {
        if (IsOnShow())
        {
            return false;
        }
        cancelButton.gameObject.SetActive(false);
        okButton.transform.SetLocalPositionX(0f);
        return ShowBase(info);
    }

    public override void Close()
    {
        base.Close();
    }

    public override bool CheckDestroy()
    {
        return false;
    }

    public void SetOnClose(System.Action onClose)
    {
        // The close callback is stored in OnFinish, which comes from the base class.
        OnFinish = onClose;
    }
}
