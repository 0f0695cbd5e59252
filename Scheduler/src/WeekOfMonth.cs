using System;

namespace DevExpress.XtraScheduler {
	#region WeekOfMonth
	public enum WeekOfMonth {
		/// <summary>
		/// None is 0, so a default value means no week.
		/// </summary>
		None = 0,
		First = 1,
		Second = 2,
		Third = 3,
		Fourth = 4,
		Last = 5
	}
	#endregion
	#region WeekDays
	/// <summary>
	/// One bit per day, with Sunday lowest. EveryDay is 1 + 2 + … + 64 = 127.
	/// </summary>
	[Flags]
	public enum WeekDays {
		Sunday = 1,
		Monday = 2,
		Tuesday = 4,
		Wednesday = 8,
		Thursday = 16,
		Friday = 32,
		Saturday = 64,
		WeekendDays = Sunday | Saturday,
		WorkDays = Monday | Tuesday | Wednesday | Thursday | Friday,
		EveryDay = WeekendDays | WorkDays
	}
	#endregion
}
