// Stand-in for NGUI's UIInput: keeps its value and shows it on its label; current is the input whose event runs.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public bool hideInput;

    [SerializeField] string mValue = "";

    public string value
    {
        get { return mValue; }
        set { mValue = value ?? ""; if (label != null) label.text = mValue; }
    }
}
