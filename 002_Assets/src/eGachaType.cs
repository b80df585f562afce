/// <summary>
/// The draw screen's tabs (GachaMaster.GachaTabType, 0 to 2); COMMON is tab 0.
/// </summary>
public enum eGachaType {
	COMMON = 0,
}
