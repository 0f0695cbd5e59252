/*
 * Lays out the day view's time ruler in two forms: one caption per row, or a large hour caption
 * beside smaller per-row minute captions. For each form, CalcWidth measures the widest caption and
 * converts it to a ruler width. LayoutChanged then builds separator lines and caption rectangles
 * from the visible rows. CreateWebContent inserts the same captions as leading cells of an
 * existing web table. Formats, and for the minute form the column widths, are stored in fields by
 * CalcWidth or CreateWebContent and read by LayoutChanged, so one of them must run first. Whether
 * a caption shows the time designator is decided row by row with a flag carried through each loop.
 */
#region Using Directives

using System;
using System.Globalization;
using System.Drawing;
using System.Collections.Specialized;

using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Native;
using DevExpress.Skins;
using System.Web.UI.WebControls;

#endregion

namespace DevExpress.XtraScheduler.Drawing {
	#region TimeRulerHourViewInfo

	public class TimeRulerHourViewInfo : TimeRulerViewInfo {
		/// <summary>
		/// Both formats are set by UpdateTimeFormats. halfDayHourFormat is used at midnight, at
		/// noon and wherever the designator flag is set; hourFormat is used everywhere else.
		/// </summary>
		string halfDayHourFormat;
		string hourFormat;

        public TimeRulerHourViewInfo(TimeRuler ruler, DayViewInfo info, TimeRulerPainter painter, bool fullTimeSeparatorLinesWidth, bool rightmost)
			: base(ruler, info, painter, fullTimeSeparatorLinesWidth, rightmost) {
		}

		/// <summary>
		/// One web column, since this ruler inserts a single caption cell per row.
		/// </summary>
		protected override int HeaderWebColumnSpan { get { return 1; } }
		
		string ChooseFormat(int hour, bool useTimeDesignator) {
			if (hour == 0 || hour == 12 || useTimeDesignator)
				return halfDayHourFormat;
			else
				return hourFormat;
		}

		/// <summary>
		/// Derives both formats from the current culture's short time pattern with seconds removed.
		/// When formats[1] from the helper is a time designator, only halfDayHourFormat keeps the
		/// designator, and it also loses its minutes. Otherwise both formats lose the designator
		/// and end up equal. Both then pass through FixCustomFormat.
		/// </summary>
		void UpdateTimeFormats() {
			string shortTimeFormat = DateTimeFormatInfo.CurrentInfo.ShortTimePattern;
			StringCollection formats = DateTimeFormatHelper.GetWholeHourTimeFormats();
			if (DateTimeFormatHelper.IsTimeDesignator(formats[1])) {
				hourFormat = DateTimeFormatHelper.StripSeconds(shortTimeFormat);
				halfDayHourFormat = DateTimeFormatHelper.StripMinutes(hourFormat);
				// Stripped only after halfDayHourFormat has been taken from it, so the designator
				// survives in the half-day format alone.
				hourFormat = DateTimeFormatHelper.StripTimeDesignator(hourFormat);
			}
			else {
				hourFormat = DateTimeFormatHelper.StripSeconds(shortTimeFormat);
				hourFormat = DateTimeFormatHelper.StripTimeDesignator(hourFormat);
				halfDayHourFormat = hourFormat;
			}
			halfDayHourFormat = DateTimeFormatHelper.FixCustomFormat(halfDayHourFormat);
			hourFormat = DateTimeFormatHelper.FixCustomFormat(hourFormat);
		}
		#region CalcWidth
		/// <summary>
		/// Formats each whole hour of one day and keeps the widest text. The first hour is measured
		/// with the designator flag set, matching the first caption in LayoutChanged. Later hours
		/// get the designator only at 0 and 12, through ChooseFormat. The loop always runs 24
		/// times, so maxWidth never stays at int.MinValue.
		/// </summary>
		public override int CalcWidth() {
			UpdateTimeFormats();  
			DateTime time = DateTime.MinValue;
			int maxWidth = int.MinValue;
			bool useTimeDesignator = true;
			while (DateTimeHelper.ToTimeSpan(time) < DateTimeHelper.DaySpan) {
				maxWidth = Math.Max(maxWidth, (int)BackgroundAppearance.CalcTextSize(Graphics, time.ToString(ChooseFormat(time.Hour, useTimeDesignator)), int.MaxValue).Width);
				time += DateTimeHelper.HourSpan;
				useTimeDesignator = false;
			}
			Rectangle tmpRect = new Rectangle(0, 0, maxWidth, 0);
			tmpRect = Painter.CalcBoundsByClientRectangle(this, tmpRect);
			// A non-positive width from the painter falls back to 100.
			if (tmpRect.Width > 0)
				return tmpRect.Width;
			else
				return 100;
		}
		#endregion
		/// <summary>
		/// Adds a separator line above the first visible row and one under each row. Each row also
		/// gets a caption taken from its start time through GetActualTime.
		/// </summary>
		public override void LayoutChanged() {
			base.LayoutChanged();
			DayViewRowCollection rows = Info.VisibleRows;
			int count = rows.Count;
			int left = ClientBounds.X;
			int right = ClientBounds.Right;
			Rectangle timeLineRect;
			// With FullTimeSeparatorLinesWidth set, lines span the whole bounds rather than just
			// the client area.
			int lineLeft = FullTimeSeparatorLinesWidth ? this.Bounds.Left : left;
			int lineRight = FullTimeSeparatorLinesWidth ? this.Bounds.Right : right;
			if (count > 0) {
				TimeSeparatorLines.Add(CreateTimeSeparatorViewInfo(new Rectangle(lineLeft, rows[0].Bounds.Top, lineRight - lineLeft, 1), HourLineAppearance, SchedulerSkins.SkinRulerHourLine));
				timeLineRect = Rectangle.Union(rows[0].Bounds, rows[count - 1].Bounds);
			}
			else
				timeLineRect = this.Bounds;
			bool useDesignator = true;
			for(int i = 0; i < count; i++) {
				DayViewRow dayViewRow = rows[i];
				TimeSeparatorLines.Add(CreateTimeSeparatorViewInfo(new Rectangle(lineLeft, dayViewRow.Bounds.Bottom, lineRight - lineLeft, 1), HourLineAppearance, SchedulerSkins.SkinRulerHourLine));
				Rectangle captionRect = new Rectangle(left, dayViewRow.Bounds.Top, right - left, dayViewRow.Bounds.Height);
				DateTime label = DateTimeHelper.ToDateTime(GetActualTime(dayViewRow.Interval.Start));
				TimeCaptions.Add(CreateTimeCaption(captionRect, this.BackgroundAppearance, label.ToString(ChooseFormat(label.Hour, useDesignator))));
				// Sets the flag for the next row. With count 5, i = 3 gives i + 2 == 5, so row 4,
				// the last, shows the designator, as row 0 does through the initial true.
				useDesignator = Ruler.AlwaysShowTimeDesignator || (i + 2 == count);
			}
			timeLineRect = Rectangle.Union(timeLineRect, HeaderCaptionBounds);
			// Horizontal extent comes from Bounds; vertical extent comes from the rows joined with
			// the header caption.
			fTimeLineRect = this.Bounds;
			fTimeLineRect.Y = timeLineRect.Y;
			fTimeLineRect.Height = timeLineRect.Height;
		}
		/// <summary>
		/// Inserts a caption cell at position 0 of each existing row, using the same designator
		/// rule as LayoutChanged. Every row must be a DayViewWebTableRow, or the cast throws.
		/// </summary>
		protected internal override void CreateWebContent(Table parent) {
			UpdateTimeFormats();
			bool useTimeDesignator = true;
			int rowCount = parent.Rows.Count;
			for (int i = 0; i < rowCount; i++) {
				DayViewWebTableRow row = (DayViewWebTableRow)parent.Rows[i];
				TableCell cell = new TableCell();
				row.Cells.AddAt(0, cell);
				DateTime dt = DateTimeHelper.ToDateTime(GetActualTime(row.Interval.Start));
				cell.Text = dt.ToString(ChooseFormat(dt.Hour, useTimeDesignator));
				useTimeDesignator = Ruler.AlwaysShowTimeDesignator || (i + 2 == rowCount);
			}
		}
	}

	#endregion

#region TimeRulerMinutesViewInfo

	/// <summary>
	/// Splits the ruler into an hour column hourWidth wide and a minute column minutesWidth wide.
	/// Both widths and formats are set in CalcWidth, which LayoutChanged needs to have run.
	/// </summary>
	public class TimeRulerMinutesViewInfo: TimeRulerViewInfo {

        public TimeRulerMinutesViewInfo(TimeRuler ruler, DayViewInfo info, TimeRulerPainter painter, bool fullTimeSeparatorLinesWidth, bool rightmost)
			: base(ruler, info, painter, fullTimeSeparatorLinesWidth, rightmost) {
		}

		int hourWidth = 0;
		int minutesWidth = 0;
		StringCollection formats = null;

		/// <summary>
		/// Two sample times are measured with each format, and the widest result across both sets
		/// each column width.
		/// </summary>
		static DateTime sampleTime1 = new DateTime(1, 1, 1, 23, 55, 55);
		static DateTime sampleTime2 = new DateTime(1, 1, 1, 20, 15, 15);

		/// <summary>
		/// Two web columns, for the hour cell and the minute cell that each row gets.
		/// </summary>
		protected override int HeaderWebColumnSpan { get { return 2; } }

		#region CalcWidth
		public override int CalcWidth() {
			formats = DateTimeFormatHelper.GetWholeHourTimeFormats();
			hourWidth = 0;
			minutesWidth = 0;
			DateTime sample = sampleTime1;
			// formats[2] and formats[1] are the minute-column formats chosen by ChooseFormat and
			// are measured with the background appearance. formats[0] is the hour caption format,
			// measured with the large-hour appearance.
			minutesWidth = Math.Max(minutesWidth, (int)BackgroundAppearance.CalcTextSize(Graphics, sample.ToString(formats[2]), int.MaxValue).Width);
			minutesWidth = Math.Max(minutesWidth, (int)BackgroundAppearance.CalcTextSize(Graphics, sample.ToString(formats[1]), int.MaxValue).Width);
			hourWidth = Math.Max(hourWidth, (int)LargeHourApperance.CalcTextSize(Graphics, sample.ToString(formats[0]), int.MaxValue).Width);
			sample = sampleTime2;
			minutesWidth = Math.Max(minutesWidth, (int)BackgroundAppearance.CalcTextSize(Graphics, sample.ToString(formats[2]), int.MaxValue).Width);
			minutesWidth = Math.Max(minutesWidth, (int)BackgroundAppearance.CalcTextSize(Graphics, sample.ToString(formats[1]), int.MaxValue).Width);
			hourWidth = Math.Max(hourWidth, (int)LargeHourApperance.CalcTextSize(Graphics, sample.ToString(formats[0]), int.MaxValue).Width);

			// The client width is the two columns side by side. The painter turns it into full
			// bounds, or 100 is used if that gives no positive width.
			int maxWidth = hourWidth + minutesWidth;
			Rectangle tmpRect = new Rectangle(0, 0, maxWidth, 0);
			tmpRect = Painter.CalcBoundsByClientRectangle(this, tmpRect);
			if (tmpRect.Width > 0)
				return tmpRect.Width;
			else
				return 100;
		}
		#endregion
		public override void LayoutChanged() {
			base.LayoutChanged();
			DayViewRowCollection rows = Info.VisibleRows;
			int count = rows.Count;
			int leftHourLine = ClientBounds.X;
			// Minute captions and minute lines start after the hour column.
			int left = leftHourLine + hourWidth;
			int right = ClientBounds.Right;
			int lineLeft = FullTimeSeparatorLinesWidth ? this.Bounds.Left : leftHourLine;
			int lineRight = FullTimeSeparatorLinesWidth ? this.Bounds.Right : right;
			Rectangle timeLineRect;
			if (count > 0) {
				timeLineRect = Rectangle.Union(rows[0].Bounds, rows[count - 1].Bounds);
				TimeSpan time = GetActualTime(rows[0].Interval.Start);
				// The top line is a full hour line when the first row starts on an hour. Otherwise
				// it is a minute line that leaves the hour column clear.
				if (DateTimeHelper.IsBeginOfHour(time))
					TimeSeparatorLines.Add(CreateTimeSeparatorViewInfo(new Rectangle(lineLeft, rows[0].Bounds.Top, lineRight - lineLeft, 1), HourLineAppearance, SchedulerSkins.SkinRulerHourLine));
				else
					TimeSeparatorLines.Add(CreateTimeSeparatorViewInfo(new Rectangle(left, rows[0].Bounds.Top, lineRight - left, 1), LineAppearance, SchedulerSkins.SkinRulerMinLine));
			}
			else
				timeLineRect = this.Bounds;
			bool useDesignator = true;
			for(int i = 0; i < count; i++) {
				DayViewRow dayViewRow = rows[i];
				DateTime time = DateTimeHelper.ToDateTime(GetActualTime(dayViewRow.Interval.Start));
				DateTime timeEnd = DateTimeHelper.ToDateTime(GetActualTime(dayViewRow.Interval.End));
				// The line under a row is chosen by the row's end time, so a row ending at 9:00
				// gets the hour line.
				if (DateTimeHelper.IsBeginOfHour(timeEnd.TimeOfDay))
					TimeSeparatorLines.Add(CreateTimeSeparatorViewInfo(new Rectangle(lineLeft, dayViewRow.Bounds.Bottom, lineRight - lineLeft, 1), HourLineAppearance, SchedulerSkins.SkinRulerHourLine));
				else
					TimeSeparatorLines.Add(CreateTimeSeparatorViewInfo(new Rectangle(left, dayViewRow.Bounds.Bottom, lineRight - left, 1), LineAppearance, SchedulerSkins.SkinRulerMinLine));
				bool isHour = DateTimeHelper.IsBeginOfHour(time);
				if (isHour) {
					// The hour caption runs from the row's top to the bottom of the client area,
					// not just one row high.
					Rectangle hourCaptionRect = new Rectangle(leftHourLine, dayViewRow.Bounds.Top, hourWidth, ClientBounds.Bottom - dayViewRow.Bounds.Top);
					TimeCaptions.Add(CreateTimeCaption(hourCaptionRect, this.LargeHourApperance, time.ToString(formats[0])));
				}
				// Rows inside an hour get a minute caption only when ShowMinutes is set.
				if (Ruler.ShowMinutes || isHour) {
					Rectangle minutesCaptionRect = new Rectangle(left, dayViewRow.Bounds.Top, minutesWidth, dayViewRow.Bounds.Height);
					string format = ChooseFormat(time, useDesignator);
					TimeCaptions.Add(CreateTimeCaption(minutesCaptionRect, this.BackgroundAppearance, 
						time.ToString(format)));
					// Only captions actually drawn clear the flag. The designator therefore
					// appears on the first drawn caption and afterwards only with
					// AlwaysShowTimeDesignator.
					useDesignator = Ruler.AlwaysShowTimeDesignator;
				}
			}
			timeLineRect = Rectangle.Union(timeLineRect, HeaderCaptionBounds);
			fTimeLineRect = this.Bounds;
			fTimeLineRect.Y = timeLineRect.Y;
			fTimeLineRect.Height = timeLineRect.Height;
		}

		/// <summary>
		/// Whole hours use formats[1] when the flag is set or at hours 0 and 12, and formats[2]
		/// otherwise. Any time with non-zero minutes uses formats[2].
		/// </summary>
		string ChooseFormat(DateTime date, bool useTimeDesignator) {
			if (date.Minute == 0) {
				if (useTimeDesignator || date.Hour == 0 || date.Hour == 12)
					return formats[1];
				else
					return formats[2];
			}
			else
				return formats[2];
		}
		/// <summary>
		/// Inserts a minute cell and then an hour cell in front of it, so the hour cell ends up
		/// first in the row.
		/// </summary>
		protected internal override void CreateWebContent(Table parent) {
			formats = DateTimeFormatHelper.GetWholeHourTimeFormats();
			bool showTimeDesignator = true;
			int rowCount = parent.Rows.Count;
			TableCell hourRowSpanCell = null;
			for (int i = 0; i < rowCount; i++) {
				DayViewWebTableRow row = (DayViewWebTableRow)parent.Rows[i];
				DateTime time = DateTimeHelper.ToDateTime(GetActualTime(row.Interval.Start));
				TableCell cell = new TableCell();
				row.Cells.AddAt(0, cell);
				bool isHour = DateTimeHelper.IsBeginOfHour(time);
				if (Ruler.ShowMinutes || isHour) {
					string format = this.ChooseFormat(time, showTimeDesignator);
					cell.Text = time.ToString(format);
					showTimeDesignator = Ruler.AlwaysShowTimeDesignator;
				}
				else 
					HtmlTableHelper.SetEmptyContent(cell);
				// For rows 8:00, 8:30 and 9:00: 8:00 gets a new hour cell, 8:30 adds none and
				// raises that cell's RowSpan to 2, and 9:00 starts a new cell.
				if (isHour) {
					hourRowSpanCell = new TableCell();
					hourRowSpanCell.RowSpan = 1;
					row.Cells.AddAt(0, hourRowSpanCell);
					hourRowSpanCell.Text = time.ToString(formats[0]);
				} else if (i == 0) {
					hourRowSpanCell = new TableCell();
					hourRowSpanCell.RowSpan = 1;
					row.Cells.AddAt(0, hourRowSpanCell);
					HtmlTableHelper.SetEmptyContent(hourRowSpanCell);
				} else 
					hourRowSpanCell.RowSpan++;
			}
		}
	}
#endregion
}
