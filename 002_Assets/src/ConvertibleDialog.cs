/*
 * A Dialog2 whose layout follows the body text. SetText fills the title and body, and Resize sizes
 * the text and dialog backgrounds from the label height, then moves the title and OK button to the
 * edges. SetOnClick wires the button to run a callback and then close the dialog by name.
 */
using System;
using UnityEngine;

public class ConvertibleDialog : Dialog2
{
    public UILabel TitleLabel;
    public GameObject TitleBgSprite;
    public UILabel BodyLabel;
    public UISprite TextBgSprite;
    public UISprite DialogBgSprite;
    public UISprite DialogBgTextureSprite;
    public GameObject OkButton;
    public UIButton Button;

    private const int HEIGHT_MAX = 600;
    private const int BG_MARGIN = 206;
    private const int HEIGHT_MARGIN = 20;
    private const int DEFAULT_HEIGHT = 194;
    private const int POS_MARGIN = 50;

    public void Resize()
    {
        int height = BodyLabel.height;
        // Height is the label height plus 20, but never below 194; a 100-high label gives 194.
        height = height + HEIGHT_MARGIN < DEFAULT_HEIGHT ? DEFAULT_HEIGHT : height + HEIGHT_MARGIN;
        // The margin is added again here, so any height above 580 is clamped. A 570 label gives
        // 590, and 610 exceeds 600, so the height becomes 600 and the label shrinks its content.
        if (height + HEIGHT_MARGIN > HEIGHT_MAX)
        {
            height = HEIGHT_MAX;
            BodyLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
            BodyLabel.SetDimensions(BodyLabel.width, HEIGHT_MAX);
        }
        TextBgSprite.SetDimensions(TextBgSprite.width, height);
        DialogBgSprite.SetDimensions(DialogBgSprite.width, height + BG_MARGIN);
        DialogBgTextureSprite.SetDimensions(DialogBgTextureSprite.width, height + BG_MARGIN);

        var pos = TitleBgSprite.transform.localPosition;
        // The title sits 50 above the top of the text area and the OK button 50 below its bottom;
        // only y changes.
        TitleBgSprite.transform.localPosition = new Vector3(pos.x, POS_MARGIN + height / 2f);
        pos = TitleLabel.transform.localPosition;
        TitleLabel.transform.localPosition = new Vector3(pos.x, POS_MARGIN + height / 2f);
        pos = OkButton.transform.localPosition;
        OkButton.transform.localPosition = new Vector3(pos.x, -POS_MARGIN + -height / 2f);
    }

    public void SetText(string title, string bodytext)
    {
        BodyLabel.text = bodytext;
        TitleLabel.text = title;
    }
    public void SetOnClick(Action onClick)
    {
        // Set replaces any earlier handler, so only the latest onClick runs, and the dialog closes
        // right after it.
        EventDelegate.Set(Button.onClick, () =>
        {
            onClick();
            DialogManager.CloseDialogAtName(DialogName, true);
        });
    }
}
