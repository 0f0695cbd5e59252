#region Using Directives

using System;

#endregion

namespace DevExpress.XtraScheduler {
	/// <summary>
	/// The span from Start up to, but not including, End.
	/// </summary>
	public class TimeInterval {
		DateTime start;
		DateTime end;

		public TimeInterval(DateTime start, DateTime end) {
			this.start = start;
			this.end = end;
		}

		public DateTime Start { get { return start; } }
		public DateTime End { get { return end; } }
	}
}
