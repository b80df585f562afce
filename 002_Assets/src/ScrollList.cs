/*
 * Snaps a vertical scroll view to whole rows of a newline-separated label. Start looks up the
 * panel and scroll view on scrollObj, adds a hold-press handler whose release calls OnRelease, and
 * scrolls to defaultIdx rows; OnRelease snaps to the nearest row within the label's line count,
 * and CurrentData returns that line.
 */
using UnityEngine;
using System;

public class ScrollList : MonoBehaviour
{
    public GameObject scrollObj;
    public UILabel labelScript;
    public int defaultIdx;
    public int height = 20;

    private UIPanel panelScript;
    private UIScrollView scrollScript;
    private HoldPressButton holdPressBtn;
    private int currentIdx;

    public void Start()
    {
        panelScript = scrollObj.GetComponent<UIPanel>();
        scrollScript = scrollObj.GetComponent<UIScrollView>();
        if (panelScript == null || scrollScript == null)
        {
            base.enabled = false;
        }

        holdPressBtn = gameObject.AddComponent<HoldPressButton>();
        if (holdPressBtn == null)
        {
            base.enabled = false;
        }
        holdPressBtn.SetActionRelease(OnRelease);

        currentIdx = defaultIdx;
        int offsetY = currentIdx * height;
        scrollObj.transform.SetLocalPositionY(offsetY);
        // The clip offset mirrors the Y offset so the visible area follows the moved content.
        panelScript.clipOffset = new Vector2(0.0f, -offsetY);
    }

    public void Update()
    {
    }

    public void OnRelease()
    {
        // Rounds to the nearest row: height 20, y 47 gives (47 + 10) / 20 = 2.85, truncated to 2;
        // y -15 also gives 0, since the cast truncates toward zero.
        int idx = (int) ((scrollObj.transform.localPosition.y + height / 2) / height);
        if (idx < 0)
        {
            idx = 0;
        }
        else
        {
            string[] scrollArray = labelScript.text.Split('\n');
            if (idx >= scrollArray.Length)
            {
                idx = scrollArray.Length - 1;
            }
        }

        currentIdx = idx;
        int offsetY = currentIdx * height;
        scrollObj.transform.SetLocalPositionY(offsetY);
        panelScript.clipOffset = new Vector2(0.0f, -offsetY);
    }

    public string CurrentData
    {
        get
        {
            string[] scrollArray = labelScript.text.Split('\n');
            return scrollArray[currentIdx < scrollArray.Length ? currentIdx : 0];
        }
    }
}
