/*
 * Base pop-up that scales a dialog in and out. Start captures the first ScrollText label,
 * including inactive ones, along with its text. Show restores that text, grows the object from
 * zero to full size over 0.2 seconds and calls OpenFinish when done. Close shrinks it to zero and
 * clears the scroll text; when the tween ends, the object is deactivated and OnFinish is deferred.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dialog2 : MonoBehaviour
{
    private bool isCloseOnTapBg;
    private string dialogName = string.Empty;

    protected bool isOnShow;

    private UILabel scrollText;
    protected string bodyText;

    public Action OnFinish
    {
        set;
        get;
    }
    public Action OpenFinish
    {
        set;
        get;
    }

    Vector3 nor = new Vector3(1f, 1f, 1f);
    Vector3 zero = new Vector3(0f, 0f, 0f);

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        var scrolls = GetComponentsInChildren<ScrollText>(true);
        if (scrolls.Length != 0)
        {
            scrollText = scrolls[0].gameObject.GetComponent<UILabel>();
            // Saved so Show can restore the text after Close clears the label.
            bodyText = scrollText.text;
        }
    }

    public virtual void Show()
    {
        if (scrollText != null)
        {
            scrollText.text = bodyText;
        }
        isOnShow = true;

        if (!gameObject.activeSelf && SoundManager.Instance != null)
        {
        }

        gameObject.SetActive(true);
        // Starts at zero scale so the tween grows it to full size.
        gameObject.transform.SetLocalScale(0f, 0f, 0f);
        var tween = TweenScale.Begin(gameObject, 0.2f, GameConst.VEC3_ONE);
        tween.enabled = true;
        // Waits one frame before resizing the scroll collider, so the label reflects the new text.
        StartCoroutine(Resize());
        EventDelegate.Set(tween.onFinished, Open);
    }

    public virtual void Show(string text)
    {
        // Must be set before Show, which copies bodyText into the scroll label.
        bodyText = text;
        Show();
    }

    IEnumerator Resize()
    {
        yield return null;
        if (scrollText != null)
        {
            scrollText.ResizeCollider();
        }
    }

    public bool IsOnShow()
    {
        return isOnShow;
    }

    public virtual void Close()
    {
        isOnShow = false;
        TweenScale tween = TweenScale.Begin(gameObject, 0.2f, zero);

        if (gameObject.activeSelf && SoundManager.Instance != null)
        {
        }

        EventDelegate.Set(tween.onFinished, Hide);
        if (scrollText != null)
        {
            scrollText.text = string.Empty;
            scrollText.ResizeCollider();
        }
    }

    public virtual bool CheckDestroy()
    {
        return true;
    }

    void Hide()
    {
        gameObject.SetActive(false);
        if (OnFinish != null)
        {
            // Invoke with zero delay defers the callback instead of running it inside the tween's
            // finish event.
            Invoke("DoOnFinish", 0);
        }
    }

    void DoOnFinish()
    {
        OnFinish.Invoke();
    }

    void Open()
    {
        if (OpenFinish != null)
        {
            OpenFinish.Invoke();
        }
    }

    public bool IsCloseOnTapBg
    {
        set
        {
            isCloseOnTapBg = value;
        }
        get
        {
            return isCloseOnTapBg;
        }
    }

    public string DialogName
    {
        set
        {
            dialogName = value;
        }
        get
        {
            return dialogName;
        }
    }
}
