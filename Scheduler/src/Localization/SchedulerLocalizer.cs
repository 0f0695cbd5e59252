/*
 * Maps each string id to a fixed English text, and returns an empty string for any id outside the
 * enum.
 */
using System;

namespace DevExpress.XtraScheduler.Localization {
	#region SchedulerStringId
	public enum SchedulerStringId {
		Caption_EmptyResource,
		Caption_IncreaseVisibleResourcesCount,
		Caption_DecreaseVisibleResourcesCount,
		PrintPageSetupFormatTabControlSizeAndFontName
	}
	#endregion
	#region SchedulerLocalizer
	public static class SchedulerLocalizer {
		/// <summary>
		/// PrintPageSetupFormatTabControlSizeAndFontName is a format: {0} the point size, {1} the
		/// font name.
		/// </summary>
		public static string GetString(SchedulerStringId id) {
			switch (id) {
				case SchedulerStringId.Caption_EmptyResource:
					return "(Any)";
				case SchedulerStringId.Caption_IncreaseVisibleResourcesCount:
					return "Increase visible resources count";
				case SchedulerStringId.Caption_DecreaseVisibleResourcesCount:
					return "Decrease visible resources count";
				case SchedulerStringId.PrintPageSetupFormatTabControlSizeAndFontName:
					// A format string: for example, string.Format with 10 and "Arial" gives "10
					// pt. Arial".
					return "{0} pt. {1}";
				default:
					// An unknown id, such as a value cast from an int, falls through to here.
					return string.Empty;
			}
		}
	}
	#endregion
}
