// Stand-in for NGUI's UIDragScrollView: keeps the scroll view that drags on it would move.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
