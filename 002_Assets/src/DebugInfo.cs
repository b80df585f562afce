/// <summary>
/// Check points that the battle writes to the debug log (DebugText).
/// </summary>
public static class DebugInfo {

	/// <summary>Records which method the battle is about to call.</summary>
	public static void SetMethodCheckText(string text) {
		DebugText.PushLog("MethodCheck:" + text);
	}

	/// <summary>Records the state of objects that were found null or inactive.</summary>
	public static void SetNullCheckText(string text) {
		DebugText.PushLog("NullCheck:" + text);
	}
}
