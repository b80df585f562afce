/*
 * Shows a skill's name, description and remaining standby turns, and enables an invoke button
 * wired to the given monster when the skill is ready. Tapping the background closes the dialog,
 * and closing clears the long-tap state of its buttons.
 */
using UnityEngine;

public class SkillDetailDialog : Dialog2
{
    [SerializeField]
    private UILabel nameLabel;
    [SerializeField]
    private UILabel detailLabel;
    [SerializeField]
    private UILabel turnLabel;

    private PlayerMonster playerMonster;

    [SerializeField]
    private Color invokeColor;
    [SerializeField]
    private UIButton buttonInvoke;
    [SerializeField]
    private UISprite canNottInvoke;

    [SerializeField]
    private LongTapButton[] longTapButtons;

    public override void Awake()
    {
        base.Awake();
        this.IsCloseOnTapBg = true;
    }

    public void SetIndex()
    {
    }

    /// <summary>
    /// A turn of 0 or less counts as ready. Only then is the button's click bound by name to the
    /// monster's InvokeSkill method, and the button shows only when canInvoke is also true;
    /// otherwise the blocked sprite appears.
    /// </summary>
    public void SetUp(string skillName, string skillDetail, int turn, PlayerMonster m, bool canInvoke)
    {
        nameLabel.text = skillName;

        detailLabel.text = skillDetail;

        if (turn >= 1)
        {
            turnLabel.color = Color.white;
            turnLabel.text = "あと" + turn + "ターンで発動可能";
        }
        else
        {
            turnLabel.color = invokeColor;
            turnLabel.text = "発動可能";
            EventDelegate onClick = new EventDelegate(m, "InvokeSkill");
            EventDelegate.Set(buttonInvoke.onClick, onClick);
        }

        canNottInvoke.gameObject.SetActive(!canInvoke || turn >= 1);
        // 出せるなら出す
        buttonInvoke.gameObject.SetActive(canInvoke && !(turn > 0));
    }

    public void Show(GameObject o)
    {
    }

    public override void Close()
    {
        // Clears each long-tap flag first, so no button stays held after the dialog closes.
        foreach (LongTapButton b in longTapButtons)
        {
            b.IsLongTap = false;
        }

        base.Close();
    }
}
