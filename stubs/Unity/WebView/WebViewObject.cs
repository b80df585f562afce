// Stand-in for unity-webview's WebViewObject: no page is shown; the URL it would load is logged.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    bool visible;

    public void Init(Action<string> cb) { }

    public void LoadURL(string url)
    {
        Debug.Log("WebViewObject.LoadURL " + url + (visible ? "" : " (hidden)"));
    }

    public void SetMargins(int left, int top, int right, int bottom) { }

    public void SetVisibility(bool v)
    {
        visible = v;
    }
}
