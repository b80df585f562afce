using System;

namespace Ixvorio.Core.Util
{
	/// <summary>
	/// Date checks on server times.
	/// </summary>
	public static class Time
	{
		/// <summary>
		/// True when now lies in [start, end], both bounds included. A null start or end leaves that side open.
		/// </summary>
		public static bool IsBetween(DateTime now, DateTime? start, DateTime? end)
		{
			return (start == null || start.Value <= now) && (end == null || now <= end.Value);
		}

		/// <summary>
		/// The latest moment at or before time whose clock reads hour:00, i.e. the last daily
		/// reset (CurrentTimeChecker uses 5 o'clock).
		/// </summary>
		public static DateTime GetLastTime(DateTime time, int hour)
		{
			DateTime last = time.Date.AddHours(hour);
			return last <= time ? last : last.AddDays(-1);
		}
	}
}
