using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.XtraScheduler {
	#region SchedulerViewBase
	/// <summary>
	/// Shows a page of its storage's visible resources: ResourcesPerPage of them from
	/// FirstVisibleResourceIndex on. Each setter stores the value and raises Changed.
	/// </summary>
	public class SchedulerViewBase {
		SchedulerStorage storage;
		int firstVisibleResourceIndex;
		/// <summary>
		/// Starts at one resource per page.
		/// </summary>
		int resourcesPerPage = 1;
		public SchedulerViewBase(SchedulerStorage storage) {
			Storage = storage;
		}
		#region Properties
		[DescriptionAttribute("Gets or sets the storage whose resources the view shows.")]
		public SchedulerStorage Storage {
			get { return storage; }
			set {
				// Unhooks from the old storage so that its resource changes no longer reach this
				// view.
				if (storage != null)
					storage.Resources.Items.CollectionChanged -= new EventHandler(OnResourcesChanged);
				storage = value;
				if (storage != null)
					storage.Resources.Items.CollectionChanged += new EventHandler(OnResourcesChanged);
				// Changed is raised even when the storage is the same. No handler is attached yet
				// when the constructor sets it.
				RaiseChanged();
			}
		}
		[DescriptionAttribute("Gets or sets the index of the first visible resource the view shows.")]
		public int FirstVisibleResourceIndex {
			get { return firstVisibleResourceIndex; }
			set {
				// The index is stored as given, with no check against the number of resources. The
				// same holds for ResourcesPerPage.
				firstVisibleResourceIndex = value;
				RaiseChanged();
			}
		}
		[DescriptionAttribute("Gets or sets how many resources the view shows at a time.")]
		public int ResourcesPerPage {
			get { return resourcesPerPage; }
			set {
				resourcesPerPage = value;
				RaiseChanged();
			}
		}
		#endregion
		#region Notifications
		public event EventHandler Changed;
		void OnResourcesChanged(object sender, EventArgs e) {
			RaiseChanged();
		}
		protected void RaiseChanged() {
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
		#endregion
		/// <summary>
		/// The storage's resources whose Visible is true, in storage order.
		/// </summary>
		protected internal virtual List<Resource> GetVisibleResourcesCore() {
			List<Resource> result = new List<Resource>();
			// The storage must not be null here.
			foreach (Resource resource in storage.Resources.Items)
				if (resource.Visible)
					result.Add(resource);
			return result;
		}
	}
	#endregion
}
