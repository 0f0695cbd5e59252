#region Using Directives

using System;
using System.ComponentModel;

#endregion

namespace DevExpress.XtraScheduler {
	#region TimeRuler
	/// <summary>
	/// Settings of one time ruler of a day view; with a TimeZone it shows the rows' local times
	/// in that zone.
	/// </summary>
	public class TimeRuler {
		bool alwaysShowTimeDesignator;
		bool showMinutes;
		/// <summary>
		/// Empty rather than null, which matches its DefaultValue, so the designer does not
		/// serialize it.
		/// </summary>
		string caption = "";
		/// <summary>
		/// Null means the ruler shows local time.
		/// </summary>
		SchedulerTimeZone timeZone;

		#region Public Properties

		[
		Description("Gets or sets whether every time caption shows the AM/PM designator."),
		DefaultValue(false)
		]
		public bool AlwaysShowTimeDesignator { get { return alwaysShowTimeDesignator; } set { alwaysShowTimeDesignator = value; } }

		[
		Description("Gets or sets whether the minutes ruler captions every row, not only whole hours."),
		DefaultValue(false)
		]
		public bool ShowMinutes { get { return showMinutes; } set { showMinutes = value; } }

		[
		Description("Gets or sets the text shown in the ruler's header."),
		DefaultValue("")
		]
		public string Caption { get { return caption; } set { caption = value; } }

		[
		Description("Gets or sets the time zone the ruler shows; none shows the local time."),
		DefaultValue(null)
		]
		public SchedulerTimeZone TimeZone { get { return timeZone; } set { timeZone = value; } }

		#endregion
	}
	#endregion
}
