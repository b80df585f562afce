/// <summary>
/// PointEventMaster.EventType; PointDisp walks them from ENERGY to KAIJU_BREAK_GOD.
/// </summary>
public enum PointEventType {
	ENERGY = 1,
	RANK_EXP_UP,
	COIN_UP,
	KAIJU_EXP_UP,
	KAIJU_BREAK_GOD,
}
