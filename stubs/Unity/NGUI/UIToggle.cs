// Stand-in for NGUI's UIToggle: keeps its checked state.
public class UIToggle : UIWidgetContainer
{
    public bool value { get; set; }
}
