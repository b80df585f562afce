/// <summary>
/// The sort dialog's choices on the arena's party screen (SortDialog.GetSortIdx). 3 is the owned
/// order, which PvpController leaves unsorted; from ATTACK on, the order needs the level masters.
/// </summary>
public enum Sort {
	RARE = 0,
	LEVEL = 1,
	LEVEL_MIN = 2,
	ATTACK = 4,
	DEFENSE,
	HP,
	SPEED,
	FIRE,
	WATER,
	WOOD,
	LIGHT,
	DARK,
}
