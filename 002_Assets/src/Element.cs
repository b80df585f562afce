/// <summary>
/// KaijuMaster.ElementId (1 to 5, as Scene1_9 lists them).
/// </summary>
public enum Element {
	FIRE = 1,
	WATER,
	WOOD,
	LIGHT,
	DARK,
}
