// Stand-in for NGUI's UIPlayTween: keeps the tween group it would play.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public int tweenGroup = 0;
}
