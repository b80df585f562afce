/// <summary>
/// GachaMaster.IsVariable: 1 for a draw whose roll count the player picks.
/// </summary>
public enum eGachaIsVariable {
	Variable = 1,
}
