#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI.WebControls;

using DevExpress.Utils;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Native;

#endregion

namespace DevExpress.XtraScheduler.Drawing {
	#region TimeRulerViewInfo
	/// <summary>
	/// Base of the time rulers: lays the ruler out beside the day view's visible rows as
	/// separator lines and captions, or fills one HTML table row per visible row.
	/// </summary>
	public abstract class TimeRulerViewInfo {
		TimeRuler ruler;
		DayViewInfo info;
		TimeRulerPainter painter;
		bool fullTimeSeparatorLinesWidth;
		bool rightmost;
		Rectangle bounds;
		Rectangle clientBounds;
		Rectangle headerCaptionBounds;
		protected Rectangle fTimeLineRect;
		AppearanceObject backgroundAppearance = new AppearanceObject();
		AppearanceObject largeHourAppearance = new AppearanceObject();
		AppearanceObject hourLineAppearance = new AppearanceObject();
		AppearanceObject lineAppearance = new AppearanceObject();
		List<TimeSeparatorViewInfo> timeSeparatorLines = new List<TimeSeparatorViewInfo>();
		List<TimeCaptionViewInfo> timeCaptions = new List<TimeCaptionViewInfo>();

		protected TimeRulerViewInfo(TimeRuler ruler, DayViewInfo info, TimeRulerPainter painter, bool fullTimeSeparatorLinesWidth, bool rightmost) {
			this.ruler = ruler;
			this.info = info;
			this.painter = painter;
			this.fullTimeSeparatorLinesWidth = fullTimeSeparatorLinesWidth;
			this.rightmost = rightmost;
		}

		#region Properties
		public TimeRuler Ruler { get { return ruler; } }
		public DayViewInfo Info { get { return info; } }
		public TimeRulerPainter Painter { get { return painter; } }
		public bool FullTimeSeparatorLinesWidth { get { return fullTimeSeparatorLinesWidth; } }
		public Rectangle Bounds { get { return bounds; } set { bounds = value; } }
		public Rectangle ClientBounds { get { return clientBounds; } }
		public Rectangle HeaderCaptionBounds { get { return headerCaptionBounds; } }
		/// <summary>
		/// The ruler's horizontal bounds over the header and the rows, set by LayoutChanged.
		/// </summary>
		public Rectangle TimeLineRect { get { return fTimeLineRect; } }
		public Graphics Graphics { get { return Info.Graphics; } }
		public AppearanceObject BackgroundAppearance { get { return backgroundAppearance; } }
		public AppearanceObject LargeHourApperance { get { return largeHourAppearance; } }
		public AppearanceObject HourLineAppearance { get { return hourLineAppearance; } }
		public AppearanceObject LineAppearance { get { return lineAppearance; } }
		public List<TimeSeparatorViewInfo> TimeSeparatorLines { get { return timeSeparatorLines; } }
		public List<TimeCaptionViewInfo> TimeCaptions { get { return timeCaptions; } }
		protected abstract int HeaderWebColumnSpan { get; }
		#endregion

		public abstract int CalcWidth();
		protected internal abstract void CreateWebContent(Table parent);

		/// <summary>
		/// The header strip runs from the top of Bounds down to the first row, or over all of
		/// Bounds when there are no rows.
		/// </summary>
		public virtual void LayoutChanged() {
			TimeSeparatorLines.Clear();
			TimeCaptions.Clear();
			DayViewRowCollection rows = Info.VisibleRows;
			int headerBottom = rows.Count > 0 ? rows[0].Bounds.Top : Bounds.Bottom;
			headerCaptionBounds = Rectangle.FromLTRB(Bounds.Left, Bounds.Top, Bounds.Right, headerBottom);
			clientBounds = Painter.CalcClientRectangle(this, Bounds);
		}
		/// <summary>
		/// The time of day shown for a row that starts at the given local time: the same, or the
		/// time in the ruler's TimeZone when one is set.
		/// </summary>
		public TimeSpan GetActualTime(DateTime time) {
			if (Ruler.TimeZone != null)
				time = Ruler.TimeZone.ToLocalTime(time.ToUniversalTime());
			return time.TimeOfDay;
		}
		protected TimeSeparatorViewInfo CreateTimeSeparatorViewInfo(Rectangle bounds, AppearanceObject appearance, string skinElementName) {
			return new TimeSeparatorViewInfo(bounds, appearance, skinElementName);
		}
		protected TimeCaptionViewInfo CreateTimeCaption(Rectangle bounds, AppearanceObject appearance, string text) {
			return new TimeCaptionViewInfo(bounds, appearance, text);
		}
		/// <summary>
		/// A table with one row per visible row, filled by the ruler, under a header cell with
		/// the ruler's caption.
		/// </summary>
		public Table CreateWebTable() {
			Table table = new Table();
			DayViewRowCollection rows = Info.VisibleRows;
			for (int i = 0; i < rows.Count; i++)
				table.Rows.Add(new DayViewWebTableRow(rows[i].Interval));
			CreateWebContent(table);
			TableRow header = new TableRow();
			TableCell cell = new TableCell();
			cell.ColumnSpan = HeaderWebColumnSpan;
			cell.Text = Ruler.Caption;
			header.Cells.Add(cell);
			table.Rows.AddAt(0, header);
			return table;
		}
	}
	#endregion

	#region TimeRulerItemViewInfo
	/// <summary>
	/// One laid-out item of a time ruler: where it goes and the appearance it is drawn with.
	/// </summary>
	public class TimeRulerItemViewInfo {
		Rectangle bounds;
		AppearanceObject appearance;

		public TimeRulerItemViewInfo(Rectangle bounds, AppearanceObject appearance) {
			this.bounds = bounds;
			this.appearance = appearance;
		}

		public Rectangle Bounds { get { return bounds; } }
		public AppearanceObject Appearance { get { return appearance; } }
	}
	public class TimeSeparatorViewInfo : TimeRulerItemViewInfo {
		string skinElementName;

		public TimeSeparatorViewInfo(Rectangle bounds, AppearanceObject appearance, string skinElementName)
			: base(bounds, appearance) {
			this.skinElementName = skinElementName;
		}

		public string SkinElementName { get { return skinElementName; } }
	}
	public class TimeCaptionViewInfo : TimeRulerItemViewInfo {
		string text;

		public TimeCaptionViewInfo(Rectangle bounds, AppearanceObject appearance, string text)
			: base(bounds, appearance) {
			this.text = text;
		}

		public string Text { get { return text; } }
	}
	#endregion

	#region TimeRulerPainter
	/// <summary>
	/// Keeps a margin on the left and right of a ruler's client area.
	/// </summary>
	public class TimeRulerPainter {
		const int sideMargin = 4;

		public Rectangle CalcBoundsByClientRectangle(TimeRulerViewInfo viewInfo, Rectangle clientRect) {
			clientRect.Inflate(sideMargin, 0);
			return clientRect;
		}
		public Rectangle CalcClientRectangle(TimeRulerViewInfo viewInfo, Rectangle bounds) {
			bounds.Inflate(-sideMargin, 0);
			return bounds;
		}
	}
	#endregion
}
