/*
 * A collection with a single change event that owners can listen to instead of the separate
 * CollectionBase hooks. The status and label collections and the persistent object collections
 * derive from it.
 */
using System;
using System.Collections;

namespace DevExpress.XtraScheduler {
	#region NotificationCollection
	/// <summary>
	/// Raises CollectionChanged after every insert, remove, set and clear.
	/// </summary>
	public class NotificationCollection : CollectionBase {
		public event EventHandler CollectionChanged;
		protected virtual void OnCollectionChanged() {
			if (CollectionChanged != null)
				CollectionChanged(this, EventArgs.Empty);
		}
		/// <summary>
		/// The base hook runs first, so handlers see the list already changed.
		/// </summary>
		protected override void OnInsertComplete(int index, object value) {
			base.OnInsertComplete(index, value);
			OnCollectionChanged();
		}
		protected override void OnRemoveComplete(int index, object value) {
			base.OnRemoveComplete(index, value);
			OnCollectionChanged();
		}
		protected override void OnSetComplete(int index, object oldValue, object newValue) {
			base.OnSetComplete(index, oldValue, newValue);
			OnCollectionChanged();
		}
		/// <summary>
		/// Clear raises one event for the whole list, not one per removed item.
		/// </summary>
		protected override void OnClearComplete() {
			base.OnClearComplete();
			OnCollectionChanged();
		}
	}
	#endregion
}
