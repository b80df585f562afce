// Stand-in for NGUI's UIToggle: keeps its checked state.
public class UIToggle : UnityEngine.MonoBehaviour
{
    public bool value { get; set; }
}
