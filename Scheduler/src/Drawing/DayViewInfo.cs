#region Using Directives

using System;
using System.Collections;
using System.Drawing;
using System.Web.UI.WebControls;

#endregion

namespace DevExpress.XtraScheduler.Drawing {
	#region DayViewInfo
	/// <summary>
	/// The day view's visible rows, top to bottom, and the graphics its rulers measure with.
	/// </summary>
	public class DayViewInfo {
		DayViewRowCollection visibleRows = new DayViewRowCollection();
		Graphics graphics;

		public DayViewInfo(Graphics graphics) {
			this.graphics = graphics;
		}

		public DayViewRowCollection VisibleRows { get { return visibleRows; } }
		public Graphics Graphics { get { return graphics; } }
	}
	#endregion

	#region DayViewRow
	public class DayViewRow {
		Rectangle bounds;
		TimeInterval interval;

		public DayViewRow(Rectangle bounds, TimeInterval interval) {
			this.bounds = bounds;
			this.interval = interval;
		}

		public Rectangle Bounds { get { return bounds; } }
		public TimeInterval Interval { get { return interval; } }
	}
	#endregion

	#region DayViewRowCollection
	public class DayViewRowCollection : CollectionBase {
		public DayViewRow this[int index] { get { return (DayViewRow)InnerList[index]; } }

		public int Add(DayViewRow row) {
			return List.Add(row);
		}
	}
	#endregion

	#region DayViewWebTableRow
	/// <summary>
	/// A row of the day view's HTML table, holding the interval its cells show.
	/// </summary>
	public class DayViewWebTableRow : TableRow {
		TimeInterval interval;

		public DayViewWebTableRow(TimeInterval interval) {
			this.interval = interval;
		}

		public TimeInterval Interval { get { return interval; } }
	}
	#endregion
}
