using System;

public static class DateTimeExtensions {
	/// <summary>True when self lies in [start, end], both bounds included.</summary>
	public static bool IsBetween(this DateTime self, DateTime start, DateTime end) {
		return Ixvorio.Core.Util.Time.IsBetween(self, start, end);
	}
}
