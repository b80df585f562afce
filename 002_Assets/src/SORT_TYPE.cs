/// <summary>
/// Sort types of the monster list (UserData_p1.SetParent); DATE keeps the owned order.
/// </summary>
public enum SORT_TYPE {
	DATE = 3,
}
