#region Using Directives

using System;

#endregion

namespace DevExpress.XtraScheduler.Native {
	/// <summary>
	/// A DateTime read as a span counts its ticks from DateTime.MinValue, so the first day of
	/// the calendar maps onto 00:00 to 24:00.
	/// </summary>
	public class DateTimeHelper {
		public static readonly TimeSpan DaySpan = TimeSpan.FromDays(1);
		public static readonly TimeSpan HourSpan = TimeSpan.FromHours(1);

		public static TimeSpan ToTimeSpan(DateTime date) {
			return new TimeSpan(date.Ticks);
		}
		public static DateTime ToDateTime(TimeSpan span) {
			return new DateTime(span.Ticks);
		}
		public static bool IsBeginOfHour(DateTime date) {
			return IsBeginOfHour(date.TimeOfDay);
		}
		public static bool IsBeginOfHour(TimeSpan span) {
			return span.Ticks % TimeSpan.TicksPerHour == 0;
		}
	}
}
