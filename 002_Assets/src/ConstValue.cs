/// <summary>
/// Values shared by the monster list screens.
/// </summary>
public static class ConstValue {

	/// <summary>
	/// The monster list's sort dialog choices (SortDialog.GetSortIdx); CATCH, the owned order, is
	/// the one UserData_p1 leaves unsorted.
	/// </summary>
	public enum SORT_KEY {
		ATTRIBUTE = 0,
		LEVEL = 1,
		LEVEL_ASC = 2,
		CATCH = 3,
	}
}
