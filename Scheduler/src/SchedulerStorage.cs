using System;
using System.ComponentModel;
using DevExpress.XtraScheduler.Data;

namespace DevExpress.XtraScheduler {
	#region SchedulerStorage
	/// <summary>
	/// Holds the resources and appointments, and raises the events that let a handler cancel the
	/// insertion or deletion of one.
	/// </summary>
	public class SchedulerStorage {
		ResourceStorage resources;
		AppointmentStorage appointments;
		public SchedulerStorage() {
			// Both storages get this storage, so their collections raise their inserting and
			// deleting events through it.
			this.resources = new ResourceStorage(this);
			this.appointments = new AppointmentStorage(this);
		}
		#region Properties
		[DescriptionAttribute("Gets the storage of resources.")]
		public ResourceStorage Resources { get { return resources; } }
		[DescriptionAttribute("Gets the storage of appointments.")]
		public AppointmentStorage Appointments { get { return appointments; } }
		#endregion
		#region Events
		public event PersistentObjectCancelEventHandler ResourceInserting;
		public event PersistentObjectCancelEventHandler ResourceDeleting;
		public event PersistentObjectCancelEventHandler AppointmentInserting;
		public event PersistentObjectCancelEventHandler AppointmentDeleting;
		/// <summary>
		/// A handler sets e.Cancel to refuse the insertion. Every Raise method works the same way.
		/// </summary>
		protected internal virtual void RaiseResourceInserting(PersistentObjectCancelEventArgs e) {
			Raise(ResourceInserting, e);
		}
		protected internal virtual void RaiseResourceDeleting(PersistentObjectCancelEventArgs e) {
			Raise(ResourceDeleting, e);
		}
		protected internal virtual void RaiseAppointmentInserting(PersistentObjectCancelEventArgs e) {
			Raise(AppointmentInserting, e);
		}
		protected internal virtual void RaiseAppointmentDeleting(PersistentObjectCancelEventArgs e) {
			Raise(AppointmentDeleting, e);
		}
		/// <summary>
		/// With no handler, Cancel stays false and the operation goes ahead.
		/// </summary>
		void Raise(PersistentObjectCancelEventHandler handler, PersistentObjectCancelEventArgs e) {
			if (handler != null)
				handler(this, e);
		}
		#endregion
	}
	#endregion
	#region ResourceStorage
	public class ResourceStorage : PersistentObjectStorage {
		public ResourceStorage(SchedulerStorage storage)
			: base(storage) {
		}
		/// <summary>
		/// Returns the same collection as base.Items, typed as the ResourceCollection that
		/// CreateCollection made.
		/// </summary>
		[Browsable(false)]
		public new ResourceCollection Items { get { return (ResourceCollection)base.Items; } }
		protected override PersistentObjectCollection CreateCollection() {
			return new ResourceCollection(Storage);
		}
		protected override DataManager CreateDataManager() {
			// Items is the ResourceCollection from CreateCollection, so the manager fills exactly
			// the collection this storage exposes.
			return new ResourceDataManager(Items);
		}
	}
	#endregion
	#region AppointmentStorage
	public class AppointmentStorage : PersistentObjectStorage {
		/// <summary>
		/// Statuses and labels are not bound to the data source, so a reload leaves them untouched.
		/// </summary>
		AppointmentStatusCollection statuses = new AppointmentStatusCollection();
		AppointmentLabelCollection labels = new AppointmentLabelCollection();
		public AppointmentStorage(SchedulerStorage storage)
			: base(storage) {
		}
		[DescriptionAttribute("Gets the appointment statuses.")]
		public AppointmentStatusCollection Statuses { get { return statuses; } }
		[DescriptionAttribute("Gets the appointment labels.")]
		public AppointmentLabelCollection Labels { get { return labels; } }
		protected override PersistentObjectCollection CreateCollection() {
			return new AppointmentCollection(Storage);
		}
		protected override DataManager CreateDataManager() {
			return new AppointmentDataManager(base.Items);
		}
	}
	#endregion
}
