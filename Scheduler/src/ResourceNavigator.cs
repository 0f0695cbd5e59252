using System;
using System.ComponentModel;
using DevExpress.XtraScheduler.UI;

namespace DevExpress.XtraScheduler {
	#region ResourceNavigator
	/// <summary>
	/// Owns the bar whose buttons page through its view's resources, and refreshes the bar's
	/// button states whenever the view, or the view's paging, storage or resources, change.
	/// </summary>
	public class ResourceNavigator {
		SchedulerViewBase view;
		SchedulerResourceNavigator control;
		public ResourceNavigator() {
			this.control = new SchedulerResourceNavigator(this);
		}
		#region Properties
		[DescriptionAttribute("Gets the bar that shows the navigator's buttons, for a form to host.")]
		public SchedulerResourceNavigator Control { get { return control; } }
		[DescriptionAttribute("Gets or sets the view whose resources the navigator pages through.")]
		public SchedulerViewBase View {
			get { return view; }
			set {
				if (view != null)
					view.Changed -= new EventHandler(OnViewChanged);
				view = value;
				if (view != null)
					view.Changed += new EventHandler(OnViewChanged);
				control.UpdateButtonsState();
			}
		}
		[DescriptionAttribute("Gets or sets whether the buttons are stacked top to bottom.")]
		public bool Vertical {
			get { return control.Vertical; }
			set { control.Vertical = value; }
		}
		#endregion
		void OnViewChanged(object sender, EventArgs e) {
			control.UpdateButtonsState();
		}
	}
	#endregion
}
