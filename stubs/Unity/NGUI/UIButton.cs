// Stand-in for NGUI's UIButton: keeps its state and sprite names; a click (the engine's OnClick message) runs onClick
// with UIButton.current set to the button.
using UnityEngine;
using System.Collections.Generic;

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    [SerializeField] bool mIsEnabled = true;
    [SerializeField] string mNormalSprite;

    public bool isEnabled
    {
        get { return enabled && mIsEnabled; }
        set { mIsEnabled = value; ShowSprite(value ? mNormalSprite : disabledSprite); }
    }

    public string normalSprite
    {
        get { return mNormalSprite; }
        set { mNormalSprite = value; if (isEnabled) ShowSprite(value); }
    }

    void ShowSprite(string sprite)
    {
        UISprite target = (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UISprite>();
        if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
    }

    void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}
