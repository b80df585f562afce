/// <summary>
/// Item master ids the code names; goldPoint is the G opal, the bought currency (GachaDisp, Scene4).
/// </summary>
public enum eItemMasterId : long {
	goldPoint = 20001,
}
