// Stand-in for NGUI's UIScrollView: nothing scrolls; ResetPosition puts its panel's clip offset back at the start.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    public void ResetPosition()
    {
        if (panel != null) panel.clipOffset = Vector2.zero;
    }

    public void DisableSpring() { }
}
