/// <summary>
/// Why a draw button can't roll (GachaController.GetGachaErrorMessageType), the same codes as
/// Scene4's: 1 a fixed draw lacks items, 2 no box space, 3 a variable draw lacks items.
/// </summary>
public enum eGachaErrotType {
	NONE = 0,
	NOITEM = 1,
	ROLLOVER = 2,
	LACKITEM = 3,
}
