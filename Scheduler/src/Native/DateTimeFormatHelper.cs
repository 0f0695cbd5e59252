#region Using Directives

using System;
using System.Globalization;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

#endregion

namespace DevExpress.XtraScheduler.Native {
	/// <summary>
	/// Cuts parts out of a time pattern; a part goes together with the separator before it, and
	/// the time designator with the white space around it.
	/// </summary>
	public class DateTimeFormatHelper {
		/// <summary>
		/// From the current short time pattern: [0] the hour alone, [1] the minutes with the time
		/// designator if the pattern has one, [2] the minutes alone; e.g. "%h", "mm tt", "mm".
		/// </summary>
		public static StringCollection GetWholeHourTimeFormats() {
			string format = StripSeconds(DateTimeFormatInfo.CurrentInfo.ShortTimePattern);
			string minutes = Regex.Replace(format, @"[hH]+[^\w']*", "").Trim();
			StringCollection result = new StringCollection();
			result.Add(FixCustomFormat(StripTimeDesignator(StripMinutes(format))));
			result.Add(FixCustomFormat(minutes));
			result.Add(FixCustomFormat(StripTimeDesignator(minutes)));
			return result;
		}
		public static bool IsTimeDesignator(string format) {
			return format.IndexOf('t') >= 0;
		}
		public static string StripSeconds(string format) {
			return Regex.Replace(format, @"[^\w']*s+", "");
		}
		public static string StripMinutes(string format) {
			return Regex.Replace(format, @"[^\w']*m+", "");
		}
		public static string StripTimeDesignator(string format) {
			return Regex.Replace(format, @"\s*t+\s*", "").Trim();
		}
		/// <summary>
		/// A single letter would be read as a standard format; "%" makes it a custom one.
		/// </summary>
		public static string FixCustomFormat(string format) {
			return format.Length == 1 ? "%" + format : format;
		}
	}
}
