// Example for Scheduler: binds a storage to tables, writes and reads resource XML, shows time zone
// offsets, lays out two time rulers with their HTML, then shows the resource navigator and the editors.
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;
using DevExpress.XtraScheduler.UI;

static class Program {
	/// <summary>
	/// Windows Forms controls need a single-threaded apartment.
	/// </summary>
	[STAThread]
	static void Main() {
		SchedulerStorage storage = new SchedulerStorage();
		DataTable resources = new DataTable();
		resources.Columns.Add("Id", typeof(int));
		resources.Columns.Add("Caption");
		resources.Columns.Add("Color", typeof(int));
		resources.Columns.Add("Room");
		for (int i = 1; i <= 5; i++)
			resources.Rows.Add(i, "Person " + i, ColorTranslator.ToOle(i % 2 == 0 ? Color.LightGreen : Color.LightBlue), "Room " + (100 + i));
		// The custom mapping is added before DataSource is set. With no source yet it triggers no
		// load, and the load that follows fills Room.
		storage.Resources.CustomFieldMappings.Add(new ResourceCustomFieldMapping("Room", "Room"));
		// Setting the source loads the resources at once, because AutoReload is on.
		storage.Resources.DataSource = resources;
		foreach (Resource r in storage.Resources.Items)
			Console.WriteLine("Resource {0}: {1}, {2}, {3}", r.Id, r.Caption, r.Color.Name, r.CustomFields["Room"]);

		DataTable appointments = new DataTable();
		appointments.Columns.Add("AllDay", typeof(int));
		appointments.Columns.Add("Status");
		appointments.Rows.Add(1, "2");
		appointments.Rows.Add(0, DBNull.Value);
		storage.Appointments.DataSource = appointments;
		for (int i = 0; i < storage.Appointments.Count; i++) {
			Appointment a = (Appointment)storage.Appointments.Items[i];
			Console.WriteLine("Appointment {0}: AllDay={1}, Status={2}", i, a.AllDay, a.StatusId);
		}

		string xml = storage.Resources.Items.ToXml();
		Console.WriteLine("Resources as XML: " + xml);
		// The copy belongs to another storage, so its inserting events do not reach this storage's
		// handlers.
		ResourceCollection copy = new ResourceCollection(new SchedulerStorage());
		copy.FromXml(xml);
		foreach (Resource r in copy)
			Console.WriteLine("Read back {0} ({1}): {2}, {3}", r.Id, r.Id.GetType().Name, r.Caption, r.Color.Name);

		SchedulerTimeZone custom = new SchedulerTimeZone();
		custom.UtcOffset = TimeSpan.FromHours(2);
		custom.DaylightBias = TimeSpan.FromHours(-1);
		custom.DaylightDate = new DateTime(2000, 3, 5, 2, 0, 0);
		custom.StandardDate = new DateTime(2000, 10, 5, 3, 0, 0);
		SchedulerTimeZone greenwich = new SchedulerTimeZone();
		greenwich.Id = TimeZoneId.Greenwich;
		foreach (SchedulerTimeZone zone in new SchedulerTimeZone[] { custom, greenwich })
			Console.WriteLine("{0}: UTC offset {1} in January, {2} in July", zone.Id, zone.GetUtcOffset(new DateTime(2024, 1, 15)), zone.GetUtcOffset(new DateTime(2024, 7, 15)));

		// A 1×1 bitmap gives a Graphics for measuring without a window.
		DayViewInfo info = new DayViewInfo(Graphics.FromImage(new Bitmap(1, 1)));
		DateTime start = DateTime.Today.AddHours(8);
		// Eight half-hour rows from 8:00 to 12:00. Row i spans y = 20 + 20i to 40 + 20i, so the
		// last ends at 180.
		for (int i = 0; i < 8; i++)
			info.VisibleRows.Add(new DayViewRow(new Rectangle(0, 20 + i * 20, 300, 20), new TimeInterval(start.AddMinutes(30 * i), start.AddMinutes(30 * i + 30))));
		TimeRuler ruler = new TimeRuler();
		ruler.Caption = "Local";
		foreach (TimeRulerViewInfo vi in new TimeRulerViewInfo[] { new TimeRulerHourViewInfo(ruler, info, new TimeRulerPainter(), false, true), new TimeRulerMinutesViewInfo(ruler, info, new TimeRulerPainter(), false, true) }) {
			// The width is the ruler's own measure. A height of 180 reaches the bottom of the last
			// row.
			vi.Bounds = new Rectangle(0, 0, vi.CalcWidth(), 180);
			vi.LayoutChanged();
			Console.WriteLine(vi.GetType().Name + " captions:");
			foreach (TimeCaptionViewInfo caption in vi.TimeCaptions)
				Console.WriteLine("  {0} at {1}", caption.Text, caption.Bounds);
			StringWriter html = new StringWriter();
			vi.CreateWebTable().RenderControl(new System.Web.UI.HtmlTextWriter(html));
			Console.WriteLine(html);
		}

		storage.Appointments.Statuses.Add(new AppointmentStatus("Free", Color.White));
		storage.Appointments.Statuses.Add(new AppointmentStatus("Busy", Color.SteelBlue));
		storage.Appointments.Labels.Add(new AppointmentLabel("Important", Color.Salmon));
		storage.Appointments.Labels.Add(new AppointmentLabel("Personal", Color.PaleGreen));
		SchedulerViewBase view = new SchedulerViewBase(storage);
		// No handler is attached yet, so this change prints nothing. The call to showPage below
		// reports the starting state.
		view.ResourcesPerPage = 2;
		ResourceNavigator navigator = new ResourceNavigator();
		navigator.View = view;
		Label page = new Label();
		page.AutoSize = true;
		EventHandler showPage = delegate {
			page.Text = String.Format("First visible resource {0}, {1} a page", view.FirstVisibleResourceIndex, view.ResourcesPerPage);
			Console.WriteLine(page.Text);
		};
		view.Changed += showPage;
		showPage(null, EventArgs.Empty);
		AppointmentStatusEdit status = new AppointmentStatusEdit();
		status.Storage = storage;
		// Index 1 is "Busy", in the order the statuses were added.
		status.Status = storage.Appointments.Statuses[1];
		AppointmentLabelEdit label = new AppointmentLabelEdit();
		label.Storage = storage;
		label.Label = storage.Appointments.Labels[0];
		MonthEdit month = new MonthEdit();
		month.Month = 3;
		WeekOfMonthEdit week = new WeekOfMonthEdit();
		week.WeekOfMonth = WeekOfMonth.Last;
		WeekDaysEdit days = new WeekDaysEdit();
		days.DayOfWeek = WeekDays.WorkDays;
		FlowLayoutPanel panel = new FlowLayoutPanel();
		panel.Dock = DockStyle.Fill;
		panel.FlowDirection = FlowDirection.TopDown;
		// Sized before the loop below, which only widens controls narrower than 200.
		navigator.Control.Size = new Size(240, 24);
		foreach (Control control in new Control[] { navigator.Control, page, status, label, month, week, days }) {
			control.Width = Math.Max(control.Width, 200);
			panel.Controls.Add(control);
		}
		Form form = new Form();
		form.Text = "Scheduler: resource navigator and editors";
		form.Size = new Size(320, 360);
		form.Controls.Add(panel);
		Application.Run(form);
	}
}
