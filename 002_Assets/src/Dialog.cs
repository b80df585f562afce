/*
 * Opens and closes a dialog with an optional mask and background. Init either opens the dialog at
 * once and marks the scene's dialogController as open, or hides it. Open activates the mask with a
 * scale tween and the background with an alpha tween and plays both forward. Close plays them in
 * reverse and lets Closed deactivate everything and report the dialog closed.
 */
using UnityEngine;

public class Dialog : MonoBehaviour
{
    // 最初から開く
    public bool startVisible;
    public GameObject maskObj;
    public GameObject bgObj;

    public Dialog()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    // 初期化
    public void Init()
    {
        if (this.startVisible)
        {
            this.Open();
            // Needs an active object named dialogController in the scene.
            DialogController dialogController = GameObject.Find("dialogController").GetComponent<DialogController>();
            dialogController.SetIsOpen(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    // ダイアログを開く
    public void Open()
    {
        if (maskObj)
        {
            maskObj.SetActive(true);
            TweenScale tween = maskObj.GetComponent<TweenScale>();
            tween.PlayForward();
            // Opened is empty, so finishing the open tweens triggers nothing.
            tween.SetOnFinished(this.Opened);
        }

        if (bgObj)
        {
            bgObj.SetActive(true);
            TweenAlpha tween = bgObj.GetComponent<TweenAlpha>();
            tween.PlayForward();
            tween.SetOnFinished(this.Opened);
        }

        this.gameObject.SetActive(true);
    }

    // 開いた後に呼ばれる
    private void Opened()
    {

    }

    // ダイアログを閉じる
    public void Close()
    {
        bool completed = false;

        if (maskObj)
        {
            TweenScale tween = maskObj.GetComponent<TweenScale>();
            tween.PlayReverse();
            // When both objects are set, Closed is registered on each tween and runs as each one
            // finishes.
            tween.SetOnFinished(this.Closed);
            completed = true;
        }

        if (bgObj)
        {
            TweenAlpha tween = bgObj.GetComponent<TweenAlpha>();
            tween.PlayReverse();
            tween.SetOnFinished(this.Closed);
            completed = true;
        }

        if (!completed)
        {
            // 全てのtweenがnullの場合はすぐ呼ぶ
            this.Closed();
        }
    }

    // ダイアログを閉じた後に呼ばれる
    private void Closed()
    {
        // Closed also needs the dialogController object, even when it runs at once from Close.
        DialogController dialogController = GameObject.Find("dialogController").GetComponent<DialogController>();
        dialogController.SetIsOpen(false);
        if (maskObj)
        {
            maskObj.SetActive(false);
        }

        if (bgObj)
        {
            bgObj.SetActive(false);
        }
        this.gameObject.SetActive(false);
    }

    // マスク解除
    public void OffMask()
    {
        if (maskObj)
        {
            maskObj.SetActive(false);
        }
    }
}
