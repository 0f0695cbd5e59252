/*
 * Combo-box editors for scheduler values, built on ImageComboBoxEdit. The status and label editors
 * are tied to a SchedulerStorage. Assigning Storage moves the CollectionChanged subscription from
 * the old storage to the new one and then rebuilds the items. Every later change to the storage's
 * statuses or labels rebuilds them again, creating one 16x16 icon and one item per collection
 * entry. The month, week-of-month and weekday editors have no storage. Each editor's static
 * constructor calls a registration method on its repository item class, and each typed property
 * casts EditValue.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Serializing;
using DevExpress.XtraScheduler.Native;

#endregion

namespace DevExpress.XtraScheduler.UI {
	#region StorageBindedImageComboBoxEdit
	/// <summary>
	/// Base for editors whose item list comes from a SchedulerStorage; subclasses decide which
	/// collection to watch and how to rebuild items from it.
	/// </summary>
	[ComVisible(false)]
	[ToolboxItem(false)]
	public abstract class StorageBindedImageComboBoxEdit : ImageComboBoxEdit {
		SchedulerStorage storage;
		/// <summary>
		/// Unsubscribing on disposal removes this editor's handler from the storage's collection
		/// event, so the storage no longer holds a delegate pointing at a disposed editor.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing)
				UnsubscribeStorageEvents();
			base.Dispose(disposing);
		}
		[Category("Scheduler"), DefaultValue(null)]
		public SchedulerStorage Storage {
			get { return storage; }
			set {
				// Returning early on the same storage prevents a second handler being attached to
				// the same event.
				if (storage == value)
					return;
				// The order matters: unsubscribing reads the old storage before the field changes,
				// and subscribing reads the new one. When the new value is null, both editors in
				// this file skip subscribing and skip the rebuild, so the previous items stay in
				// the list.
				UnsubscribeStorageEvents();
				storage = value;
				SubscribeStorageEvents();
				RefreshData();
			}
		}
		/// <summary>
		/// Rebuilds the editor's items from the current storage; it runs on every Storage change
		/// and every collection change.
		/// </summary>
		public abstract void RefreshData();
		protected abstract void SubscribeStorageEvents();
		protected abstract void UnsubscribeStorageEvents();
	}
	#endregion
	#region AppointmentStatusEdit
	[ComVisible(false)]
	[ToolboxItem(true)]
	[Designer("DevExpress.XtraScheduler.Design.XtraSchedulerSuiteComboBoxEditDesigner," + AssemblyInfo.SRAssemblyXtraSchedulerDesign)]
	[ToolboxBitmap(typeof(SchedulerControl), "Bitmaps.appointmentStatusEdit.bmp")]
	public class AppointmentStatusEdit : StorageBindedImageComboBoxEdit {
		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public AppointmentStatus Status {
			// The cast throws if EditValue holds something other than an AppointmentStatus, such
			// as a value set directly through EditValue.
			get { return (AppointmentStatus)EditValue; }
			set { EditValue = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override object EditValue {
			get {
				return base.EditValue;
			}
			set {
				base.EditValue = value;
			}
		}
		/// <summary>
		/// Uses the runtime type, so a subclass reports its own name rather than this class's.
		/// </summary>
		public override string EditorTypeName { get { return GetType().Name; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new RepositoryItemAppointmentStatus Properties { get { return base.Properties as RepositoryItemAppointmentStatus; } }
		#endregion
		/// <summary>
		/// Runs once, before the type is first used, so the editor is registered before any
		/// instance is created.
		/// </summary>
		static AppointmentStatusEdit() {			
			RepositoryItemAppointmentStatus.RegisterAppointmentStatusEdit();
		}
		protected override void SubscribeStorageEvents() {
			if (Storage == null)
				return;
			Storage.Appointments.Statuses.CollectionChanged += new EventHandler(OnStatusesCollectionChanged);
		}
		protected override void UnsubscribeStorageEvents() {
			if (Storage != null && Storage.Appointments != null)
				Storage.Appointments.Statuses.CollectionChanged -= new EventHandler(OnStatusesCollectionChanged);
		}
		void OnStatusesCollectionChanged(object sender, EventArgs e) {
			RefreshData();
		}
		/// <summary>
		/// Does nothing until a storage with a non-null status collection is present.
		/// </summary>
		public override void RefreshData() {
			if (Storage == null)
				return;
			AppointmentStatusCollection collection = this.Storage.Appointments.Statuses;
			if (collection == null)
				return;
			// Built before BeginUpdate; it becomes the editor's only image source once assigned
			// below.
			ImageList imageList = new ImageList();
			imageList.ImageSize = new Size(16, 16);
			imageList.TransparentColor = Color.Transparent;
			// EndUpdate sits in the finally block, so an exception while creating a bitmap or
			// adding an item still ends the update.
			BeginUpdate();
			try {
				Properties.Items.Clear();
				// A fresh list replaces the old one on each rebuild, and the old one is disposed,
				// so images never accumulate across refreshes.
				if (Properties.SmallImages != null)
					Properties.SmallImages.Dispose();
				Properties.SmallImages = imageList;
				int count = collection.Count;
				// Only the width and height are used, so each bitmap matches the 16x16 image size.
				Rectangle rectangle = new Rectangle(0, 0, imageList.ImageSize.Width, imageList.ImageSize.Height);
				for (int i = 0; i < count; i++) {
					AppointmentStatus status = collection[i];
					Bitmap statusImage = status.CreateBitmap(rectangle.Width, rectangle.Height);
					imageList.Images.Add(statusImage);
					// The image index equals the bitmap's position in the list. With three
					// statuses, item 1 shows image 1. Its value is the status object itself, which
					// the Status getter casts back. An empty collection leaves both the items and
					// the images empty.
					Properties.Items.Add(new ImageComboBoxItem(status.DisplayName, status, i));
				}
			}
			finally {
				this.EndUpdate();
			}
		}
	}
	#endregion
	#region AppointmentLabelEdit
	[ComVisible(false)]
	[ToolboxItem(true)]
	[Designer("DevExpress.XtraScheduler.Design.XtraSchedulerSuiteComboBoxEditDesigner," + AssemblyInfo.SRAssemblyXtraSchedulerDesign)]
	[ToolboxBitmap(typeof(SchedulerControl), "Bitmaps.appointmentLabelEdit.bmp")]
	public class AppointmentLabelEdit : StorageBindedImageComboBoxEdit {
		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public AppointmentLabel Label {
			get { return (AppointmentLabel)EditValue; }
			set { EditValue = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override object EditValue {
			get {
				return base.EditValue;
			}
			set {
				base.EditValue = value;
			}
		}
		public override string EditorTypeName { get { return GetType().Name; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new RepositoryItemAppointmentLabel Properties { get { return base.Properties as RepositoryItemAppointmentLabel; } }
		#endregion
		/// <summary>
		/// Registers the label editor with its repository item once, before the type is first used.
		/// </summary>
		static AppointmentLabelEdit() {			
			RepositoryItemAppointmentLabel.RegisterAppointmentLabelEdit();
		}
		protected override void SubscribeStorageEvents() {
			if (Storage == null)
				return;
			Storage.Appointments.Labels.CollectionChanged += new EventHandler(OnLabelsCollectionChanged);
		}
		protected override void UnsubscribeStorageEvents() {
			if (Storage != null && Storage.Appointments != null)
				Storage.Appointments.Labels.CollectionChanged -= new EventHandler(OnLabelsCollectionChanged);
		}
		void OnLabelsCollectionChanged(object sender, EventArgs e) {
			RefreshData();
		}
		/// <summary>
		/// Same rebuild as the status editor, but over the storage's label collection. Labels and
		/// their 16x16 bitmaps share index i, and each item's value is the label object that the
		/// Label getter casts back.
		/// </summary>
		public override void RefreshData() {
			if (Storage == null)
				return;
			AppointmentLabelCollection collection = this.Storage.Appointments.Labels;
			if (collection == null)
				return;
			ImageList imageList = new ImageList();
			imageList.ImageSize = new Size(16, 16);
			imageList.TransparentColor = Color.Transparent;
			BeginUpdate();
			try {
				Properties.Items.Clear();
				// The previous image list is disposed before the new one replaces it, so bitmaps
				// from earlier rebuilds are released.
				if (Properties.SmallImages != null)
					Properties.SmallImages.Dispose();
				Properties.SmallImages = imageList;
				int count = collection.Count;
				Rectangle rectangle = new Rectangle(0, 0, imageList.ImageSize.Width, imageList.ImageSize.Height);
				for (int i = 0; i < count; i++) {
					AppointmentLabel label = collection[i];
					Bitmap labelImage = label.CreateBitmap(rectangle.Width, rectangle.Height);
					imageList.Images.Add(labelImage);
					Properties.Items.Add(new ImageComboBoxItem(label.DisplayName, label, i));
				}
			}
			finally {
				this.EndUpdate();
			}
		}
	}
	#endregion
	#region MonthEdit
	[ComVisible(false)]
	[ToolboxItem(true)]
	[Designer("DevExpress.XtraScheduler.Design.XtraSchedulerSuiteComboBoxEditDesigner," + AssemblyInfo.SRAssemblyXtraSchedulerDesign)]
	[ToolboxBitmap(typeof(SchedulerControl), "Bitmaps.monthEdit.bmp")]
	public class MonthEdit : ImageComboBoxEdit {
		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int Month {
			// Reads base.EditValue and unboxes it to int. A null value or any other type throws,
			// so the editor must hold an int before Month is read.
			get { return (int)base.EditValue; }
			set { base.EditValue = value; }
		}
		public override string EditorTypeName { get { return GetType().Name; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new RepositoryItemMonth Properties { get { return base.Properties as RepositoryItemMonth; } }
		#endregion
		static MonthEdit() {
			RepositoryItemMonth.RegisterMonthEdit();
		}
	}
	#endregion
	#region WeekOfMonthEdit
	[ComVisible(false)]
	[ToolboxItem(true)]
	[Designer("DevExpress.XtraScheduler.Design.XtraSchedulerSuiteComboBoxEditDesigner," + AssemblyInfo.SRAssemblyXtraSchedulerDesign)]
	[ToolboxBitmap(typeof(SchedulerControl), "Bitmaps.weekOfMonthEdit.bmp")]
	public class WeekOfMonthEdit : ImageComboBoxEdit {
		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public WeekOfMonth WeekOfMonth {
			// Unboxes EditValue to WeekOfMonth, which throws if the editor holds no value or a
			// value of another type.
			get { return (WeekOfMonth)EditValue; }
			set { EditValue = value; }
		}
		public override string EditorTypeName { get { return GetType().Name; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new RepositoryItemWeekOfMonth Properties { get { return base.Properties as RepositoryItemWeekOfMonth; } }
		#endregion
		static WeekOfMonthEdit() {
			RepositoryItemWeekOfMonth.RegisterWeekOfMonthEdit();
		}
	}
	#endregion
	#region WeekDaysEdit
	[ComVisible(false)]
	[ToolboxItem(true)]
	[Designer("DevExpress.XtraScheduler.Design.XtraSchedulerSuiteComboBoxEditDesigner," + AssemblyInfo.SRAssemblyXtraSchedulerDesign)]
	[ToolboxBitmap(typeof(SchedulerControl), "Bitmaps.weekDaysEdit.bmp")]
	public class WeekDaysEdit : ImageComboBoxEdit {
		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public WeekDays DayOfWeek {
			// Unboxes EditValue to WeekDays. Throws on null or a different type, just as the other
			// typed getters do.
			get { return (WeekDays)EditValue; }
			set { EditValue = value; }
		}
		public override string EditorTypeName { get { return GetType().Name; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new RepositoryItemDayOfWeek Properties { get { return base.Properties as RepositoryItemDayOfWeek; } }
		#endregion
		/// <summary>
		/// Registers through RepositoryItemDayOfWeek, the repository item type that the Properties
		/// property exposes for this editor.
		/// </summary>
		static WeekDaysEdit() {
			RepositoryItemDayOfWeek.RegisterWeekDaysEdit();
		}
	}
	#endregion
}
