/*
 * Checks a scheduler's custom time zone and the hour and minutes time ruler view infos. Zone
 * builds a zone two hours ahead of UTC with a one-hour daylight shift between two given months.
 * Rows fills a day view with consecutive half-hour rows, each 20 pixels tall, starting at y 30.
 * Layout sizes a ruler view info from its own computed width and lays it out. Texts joins all
 * captions so that one string comparison checks every one of them. InCulture runs a check under a
 * given thread culture and restores the previous culture even when an assertion throws.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web.UI.WebControls;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;
using Xunit;

public class TimeRulerTests {
	/// <summary>
	/// The assertions below put the 2024 switches on March 31 and October 27, not on the 5th, so
	/// day 5 of these dates is not applied as a calendar day.
	/// </summary>
	static SchedulerTimeZone Zone(int daylightMonth, int standardMonth) {
		var tz = new SchedulerTimeZone();
		tz.UtcOffset = TimeSpan.FromHours(2);
		// A negative bias widens the summer offset: 2 h minus -1 h gives the 3 h expected in July.
		tz.DaylightBias = TimeSpan.FromHours(-1);
		tz.DaylightDate = new DateTime(2000, daylightMonth, 5, 2, 0, 0);
		tz.StandardDate = new DateTime(2000, standardMonth, 5, 3, 0, 0);
		return tz;
	}
	static DayViewInfo Rows(double hour, int count) {
		// The 1×1 bitmap only supplies the Graphics object that the DayViewInfo constructor takes.
		var info = new DayViewInfo(Graphics.FromImage(new Bitmap(1, 1)));
		var start = new DateTime(2024, 1, 15).AddHours(hour);
		// Row i covers start + 30i to start + 30i + 30 minutes at y 30 + 20i, so Rows(8, 3) gives
		// rows at 08:00, 08:30 and 09:00, drawn at y 30, 50 and 70.
		for (int i = 0; i < count; i++)
			info.VisibleRows.Add(new DayViewRow(new Rectangle(0, 30 + i * 20, 300, 20), new TimeInterval(start.AddMinutes(30 * i), start.AddMinutes(30 * i + 30))));
		return info;
	}
	static T Layout<T>(T vi) where T : TimeRulerViewInfo {
		// The bounds take their width from CalcWidth. Height 250 covers every row used here, whose
		// lowest edge is at most 30 + 9 * 20 = 210.
		int width = vi.CalcWidth();
		Assert.True(width > 0);
		vi.Bounds = new Rectangle(10, 0, width, 250);
		vi.LayoutChanged();
		return vi;
	}
	static string Texts(TimeRulerViewInfo vi) { return string.Join(",", vi.TimeCaptions.Select(c => c.Text)); }
	static void InCulture(string name, Action action) {
		var old = Thread.CurrentThread.CurrentCulture;
		Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
		try { action(); } finally { Thread.CurrentThread.CurrentCulture = old; }
	}

	[Fact]
	public void CustomZoneAppliesDaylightPeriod() {
		var tz = Zone(3, 10);
		// July falls inside the March to October daylight period, so the offset is 3 h, and 12:00
		// UTC becomes 15:00; January stays at 2 h.
		Assert.Equal(TimeSpan.FromHours(3), tz.GetUtcOffset(new DateTime(2024, 7, 1)));
		Assert.Equal(TimeSpan.FromHours(2), tz.GetUtcOffset(new DateTime(2024, 1, 1)));
		Assert.Equal(new DateTime(2024, 7, 1, 15, 0, 0), tz.ToLocalTime(new DateTime(2024, 7, 1, 12, 0, 0, DateTimeKind.Utc)));
		Assert.Equal(new DateTime(2024, 1, 1, 14, 0, 0), tz.ToLocalTime(new DateTime(2024, 1, 1, 12, 0, 0, DateTimeKind.Utc)));
		// the last Sunday of March 2024 is the 31st: 23:59 UTC before is 01:59, 00:30 UTC is 03:30
		Assert.Equal(new DateTime(2024, 3, 31, 1, 59, 0), tz.ToLocalTime(new DateTime(2024, 3, 30, 23, 59, 0, DateTimeKind.Utc)));
		Assert.Equal(new DateTime(2024, 3, 31, 3, 30, 0), tz.ToLocalTime(new DateTime(2024, 3, 31, 0, 30, 0, DateTimeKind.Utc)));
		// October 27th: 00:30 UTC is already standard time again
		Assert.Equal(new DateTime(2024, 10, 27, 2, 30, 0), tz.ToLocalTime(new DateTime(2024, 10, 27, 0, 30, 0, DateTimeKind.Utc)));
	}

	[Fact]
	public void DaylightPeriodWrapsYearEnd() {
		// A daylight start later in the year than its end makes the period span the new year, so
		// January and December get 3 h and July gets 2 h.
		var tz = Zone(10, 3);
		Assert.Equal(TimeSpan.FromHours(3), tz.GetUtcOffset(new DateTime(2024, 1, 10)));
		Assert.Equal(TimeSpan.FromHours(2), tz.GetUtcOffset(new DateTime(2024, 7, 10)));
		Assert.Equal(TimeSpan.FromHours(3), tz.GetUtcOffset(new DateTime(2024, 12, 10)));
	}

	[Fact]
	public void IdCopiesTemplateAndEqualsIgnoresNames() {
		var tz = Zone(3, 10);
		// Setting Id replaces the custom rules with the template zone's, so the July offset drops
		// from 3 h to zero.
		tz.Id = TimeZoneId.Greenwich;
		Assert.Equal(TimeZoneId.Greenwich, tz.Id);
		Assert.Equal("Greenwich Standard Time", tz.StandardName);
		Assert.Equal(TimeSpan.Zero, tz.GetUtcOffset(new DateTime(2024, 7, 1)));
		Assert.Equal(tz, tz.Clone());
		var named = Zone(3, 10);
		named.StandardZoneName = "A";
		named.DisplayName = "B";
		Assert.Equal(Zone(3, 10), named);
		named.UtcOffset = TimeSpan.FromHours(1);
		Assert.NotEqual(Zone(3, 10), named);
		// The collection keeps duplicates: adding the same zone twice leaves that instance at
		// index 1.
		var coll = new SchedulerTimeZoneCollection();
		coll.Add(tz);
		coll.Add(tz);
		Assert.Same(tz, coll[1]);
	}

	[Theory]
	[InlineData("en-US", 8, 9, "8 AM,8:30,9:00,9:30,10:00,10:30,11:00,11:30,12 PM")]
	[InlineData("en-US", 11, 5, "11 AM,11:30,12 PM,12 PM,1 PM")]
	[InlineData("de-DE", 8, 9, "08:00,08:30,09:00,09:30,10:00,10:30,11:00,11:30,12:00")]
	public void HourRulerCaptionsEveryRow(string culture, int hour, int count, string expected) {
		InCulture(culture, () => {
			var vi = Layout(new TimeRulerHourViewInfo(new TimeRuler(), Rows(hour, count), new TimeRulerPainter(), false, true));
			Assert.Equal(expected, Texts(vi));
			// There is one separator at each row top plus one at the bottom edge of the last row,
			// so 9 rows give 10 lines, from y 30 to y 210.
			Assert.Equal(Enumerable.Range(0, count + 1).Select(i => 30 + i * 20), vi.TimeSeparatorLines.Select(l => l.Bounds.Y));
			Assert.All(vi.TimeCaptions, c => Assert.True(vi.ClientBounds.Contains(c.Bounds)));
		});
	}

	[Fact]
	public void HourRulerShowsRulersTimeZone() {
		InCulture("de-DE", () => {
			var ruler = new TimeRuler();
			ruler.TimeZone = Zone(3, 10);
			var info = Rows(8, 3);
			var vi = Layout(new TimeRulerHourViewInfo(ruler, info, new TimeRulerPainter(), false, true));
			// The rows are January dates, outside the daylight period, so each caption is the row
			// start converted from machine local time to UTC plus the zone's two hours.
			var expected = info.VisibleRows.Cast<DayViewRow>().Select(r => r.Interval.Start.ToUniversalTime().AddHours(2).ToString("HH:mm"));
			Assert.Equal(string.Join(",", expected), Texts(vi));
		});
	}

	[Theory]
	[InlineData("en-US", false, "8,00 AM,9,00,10,00,11,00,12,00 PM")]
	[InlineData("en-US", true, "8,00 AM,30,9,00,30,10,00,30,11,00,30,12,00 PM")]
	[InlineData("de-DE", true, "08,00,30,09,00,30,10,00,30,11,00,30,12,00")]
	public void MinutesRulerCaptionsAndLines(string culture, bool showMinutes, string expected) {
		InCulture(culture, () => {
			var ruler = new TimeRuler();
			ruler.ShowMinutes = showMinutes;
			var vi = Layout(new TimeRulerMinutesViewInfo(ruler, Rows(8, 9), new TimeRulerPainter(), true, true));
			Assert.Equal(expected, Texts(vi));
			var lines = vi.TimeSeparatorLines;
			Assert.Equal(10, lines.Count);
			for (int i = 0; i < lines.Count; i++) {
				// Even-indexed lines fall on whole hours and start at the ruler's left edge; odd
				// ones are half-hour lines that start further right. All of them end at the right
				// edge.
				Assert.Equal(i % 2 == 0 ? "RulerHourLine" : "RulerMinLine", lines[i].SkinElementName);
				Assert.Equal(i % 2 == 0, lines[i].Bounds.Left == vi.Bounds.Left);
				Assert.Equal(vi.Bounds.Right, lines[i].Bounds.Right);
			}
		});
	}

	[Fact]
	public void WebTablesHaveCellsAndHeaderSpan() {
		InCulture("en-US", () => {
			var ruler = new TimeRuler();
			ruler.Caption = "Local";
			Table hours = new TimeRulerHourViewInfo(ruler, Rows(8, 3), new TimeRulerPainter(), false, true).CreateWebTable();
			Assert.Equal("Local/1", hours.Rows[0].Cells[0].Text + "/" + hours.Rows[0].Cells[0].ColumnSpan);
			Assert.Equal("8 AM,8:30,9 AM", string.Join(",", hours.Rows.Cast<TableRow>().Skip(1).Select(r => r.Cells[0].Text)));
			// These rows start at 07:30, so the first body row is blank, hour 8 spans the 08:00
			// and 08:30 rows, and 9 spans only the last row.
			Table minutes = new TimeRulerMinutesViewInfo(ruler, Rows(7.5, 4), new TimeRulerPainter(), false, true).CreateWebTable();
			Assert.Equal(2, minutes.Rows[0].Cells[0].ColumnSpan);
			string cells = string.Join("|", minutes.Rows.Cast<TableRow>().Skip(1).Select(r => string.Join(",", r.Cells.Cast<TableCell>().Select(c => c.Text + "/" + c.RowSpan))));
			Assert.Equal("&nbsp;/1,&nbsp;/0|8/2,00 AM/0|&nbsp;/0|9/1,00/0", cells);
		});
	}
}
