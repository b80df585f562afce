// Stand-in for NGUI's UIButtonColor: keeps the colours of a button's states and the object they tint.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color hover = new Color(0.88f, 0.88f, 0.88f, 1f);
    public Color pressed = new Color(0.72f, 0.72f, 0.72f, 1f);
    public Color disabledColor = Color.gray;

    [field: SerializeField] public Color defaultColor { get; set; } = Color.white;
}
