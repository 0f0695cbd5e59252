/*
 * Checks the scheduler's editors. The status and label edits fill their items from a storage's
 * collections, follow that storage as it changes, and let go of it on a switch, on null or on
 * Dispose. The month, week-of-month, week-days and font editors map their values to items and
 * text.
 */
using System.Drawing;
using System.Globalization;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.UI;
using Xunit;

public class EditorsTests {
	[Fact]
	public void StatusEditListsStatusesAndRebuildsOnAdd() {
		SchedulerStorage storage = new SchedulerStorage();
		AppointmentStatusCollection statuses = storage.Appointments.Statuses;
		statuses.Add(new AppointmentStatus("Free", Color.White));
		statuses.Add(new AppointmentStatus("Busy", Color.Blue));
		using (AppointmentStatusEdit edit = new AppointmentStatusEdit()) {
			edit.Storage = storage;
			Assert.Equal("Busy", edit.Properties.Items[1].Description);
			Assert.Same(statuses[1], edit.Properties.Items[1].Value);
			Bitmap image = (Bitmap)edit.Properties.SmallImages.Images[edit.Properties.Items[1].ImageIndex];
			// Each status image is expected to hold the status colour at pixel (8, 8).
			Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(8, 8).ToArgb());
			edit.Status = statuses[1];
			// Adding a status rebuilds the items, yet the chosen status and its index 1 are kept.
			statuses.Add(new AppointmentStatus("Away", Color.Red));
			Assert.Equal(3, edit.Properties.Items.Count);
			Assert.Equal("Away", edit.Properties.Items[2].Description);
			Assert.Same(statuses[1], edit.Status);
			Assert.Equal(1, edit.SelectedIndex);
		}
	}
	[Fact]
	public void LabelEditLeavesOldStorageOnSwitchNullAndDispose() {
		SchedulerStorage first = new SchedulerStorage(), second = new SchedulerStorage();
		first.Appointments.Labels.Add(new AppointmentLabel("Important", Color.Red));
		AppointmentLabelEdit edit = new AppointmentLabelEdit();
		edit.Storage = first;
		edit.Label = first.Appointments.Labels[0];
		Assert.Equal("Important", edit.Text);
		// After the switch, the items come only from the new storage, and additions to the old
		// storage no longer reach the edit.
		edit.Storage = second;
		Assert.Empty(edit.Properties.Items);
		first.Appointments.Labels.Add(new AppointmentLabel("Old", Color.Gray));
		Assert.Empty(edit.Properties.Items);
		second.Appointments.Labels.Add(new AppointmentLabel("New", Color.Green));
		Assert.Single(edit.Properties.Items);
		// A null storage stops updates but keeps the last items. Setting first again lists its two
		// labels.
		edit.Storage = null;
		second.Appointments.Labels.Add(new AppointmentLabel("Later", Color.Green));
		Assert.Single(edit.Properties.Items);
		edit.Storage = first;
		Assert.Equal(2, edit.Properties.Items.Count);
		// Dispose also stops updates, so the added label does not appear.
		edit.Dispose();
		first.Appointments.Labels.Add(new AppointmentLabel("Gone", Color.Black));
		Assert.Equal(2, edit.Properties.Items.Count);
	}
	[Fact]
	public void MonthWeekOfMonthAndWeekDaysEditsSelectTheirItems() {
		using (MonthEdit month = new MonthEdit())
		using (WeekOfMonthEdit week = new WeekOfMonthEdit())
		using (WeekDaysEdit days = new WeekDaysEdit()) {
			month.Month = 12;
			Assert.Equal(12, month.Month);
			Assert.Equal(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(12), month.Text);
			Assert.Equal(12, month.Properties.Items.Count);
			week.WeekOfMonth = WeekOfMonth.Last;
			Assert.Equal(WeekOfMonth.Last, week.WeekOfMonth);
			Assert.Equal(6, week.Properties.Items.Count);
			days.DayOfWeek = WeekDays.WeekendDays;
			Assert.Equal(WeekDays.WeekendDays, days.DayOfWeek);
			// Text shows the enum name, and index 0 is Sunday.
			Assert.Equal("WeekendDays", days.Text);
			days.SelectedIndex = 0;
			Assert.Equal(WeekDays.Sunday, days.DayOfWeek);
		}
	}
	[Fact]
	public void FontButtonEditShowsRoundedSizeAndRaisesOncePerNewFont() {
		using (FontButtonEdit edit = new FontButtonEdit()) {
			int raised = 0;
			edit.SelectedFontChanged += delegate { raised++; };
			Font font = new Font(FontFamily.GenericSansSerif, 10.5f);
			edit.SelectedFont = font;
			// Setting the same font again raises no second event.
			edit.SelectedFont = font;
			Assert.Equal("11 pt. " + font.Name, edit.Text);
			Assert.Equal(1, raised);
			edit.SelectedFont = new Font(font.FontFamily, 10.4f);
			// 10.5 is expected to show as 11 and 10.4 as 10, so halves round up rather than to
			// even.
			Assert.Equal("10 pt. " + font.Name, edit.Text);
			Assert.Equal(2, raised);
		}
	}
}
