/*
 * Stored objects and their collections. An object holds custom field values and the collection
 * that owns it. State changes go from the object to its owner, which removes the object on Deleted
 * unless a deleting handler cancels. BeginUpdate and EndUpdate nest through a counter and hold
 * back notifications, keeping only the latest one. Collections ask the storage before inserting,
 * set and clear Owner as items come and go, and write their items as elements inside an Items
 * root.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using DevExpress.Utils.Serializing;

namespace DevExpress.XtraScheduler {
	#region PersistentObjectState
	public enum PersistentObjectState {
		Changed,
		Deleted
	}
	#endregion
	#region PersistentObjectCancelEventArgs
	public delegate void PersistentObjectCancelEventHandler(object sender, PersistentObjectCancelEventArgs e);
	/// <summary>
	/// Setting Cancel to true stops the insert or the removal the event announces.
	/// </summary>
	public class PersistentObjectCancelEventArgs : CancelEventArgs {
		PersistentObject obj;
		public PersistentObjectCancelEventArgs(PersistentObject obj) {
			this.obj = obj;
		}
		public PersistentObject Object { get { return obj; } }
	}
	#endregion
	#region CustomFieldCollection
	/// <summary>
	/// Values by field name. An unknown name reads null; setting one adds it.
	/// </summary>
	public class CustomFieldCollection {
		Hashtable fields = new Hashtable();
		public object this[string name] {
			get { return fields[name]; }
			set { fields[name] = value; }
		}
		public int Count { get { return fields.Count; } }
	}
	#endregion
	#region PersistentObject
	public abstract class PersistentObject {
		#region Fields
		CustomFieldCollection customFields = new CustomFieldCollection();
		PersistentObjectCollection owner;
		int updateCount;
		/// <summary>
		/// Only the latest notification raised during an update is kept; null means none is held.
		/// </summary>
		PersistentObjectState? heldState;
		#endregion
		#region Properties
		[DescriptionAttribute("Gets the custom fields of the object.")]
		public CustomFieldCollection CustomFields { get { return customFields; } }
		internal PersistentObjectCollection Owner {
			get { return owner; }
			set { owner = value; }
		}
		#endregion
		#region Update
		public void BeginUpdate() {
			updateCount++;
		}
		/// <summary>
		/// Leaving the outermost update raises the last notification held back meanwhile when
		/// raiseHeld is true, and drops it otherwise.
		/// </summary>
		public void EndUpdate(bool raiseHeld) {
			// Calls nest: after two BeginUpdate calls, the first EndUpdate leaves the count at 1
			// and returns, and only the second one goes on.
			if (--updateCount > 0)
				return;
			// The held state is cleared before raising, so it is raised at most once.
			PersistentObjectState? state = heldState;
			heldState = null;
			if (raiseHeld && state.HasValue)
				RaiseStateChanged(this, state.Value);
		}
		/// <summary>
		/// Tells the owning collection, which removes a Deleted object. Held back while updating.
		/// </summary>
		protected internal void RaiseStateChanged(PersistentObject obj, PersistentObjectState state) {
			// A later state overwrites an earlier one. Changed followed by Deleted keeps Deleted,
			// and Deleted followed by Changed keeps Changed.
			if (updateCount > 0) {
				heldState = state;
				return;
			}
			// An object that is in no collection notifies no one.
			if (owner != null)
				owner.OnObjectStateChanged(obj, state);
		}
		#endregion
		/// <summary>
		/// The deletion goes through the owner, so an object with no owner, or whose deleting event
		/// is cancelled, stays where it is.
		/// </summary>
		public virtual void Delete() {
			RaiseStateChanged(this, PersistentObjectState.Deleted);
		}
		#region Xml
		protected abstract string GetXmlElementName();
		protected abstract XmlNodeInfo[] CreateXmlNodeInfoList();
		public abstract void FromXml(string val);
		/// <summary>
		/// One element named by GetXmlElementName with an attribute for each node info.
		/// </summary>
		public string ToXml() {
			XmlDocument doc = new XmlDocument();
			XmlElement element = doc.CreateElement(GetXmlElementName());
			foreach (XmlNodeInfo info in CreateXmlNodeInfoList())
				element.SetAttribute(info.Name, Convert.ToString(info.Value, CultureInfo.InvariantCulture));
			return element.OuterXml;
		}
		#endregion
		public abstract object GetRow(SchedulerStorage storage);
		public abstract object GetValue(SchedulerStorage storage, string columnName);
		public abstract void SetValue(SchedulerStorage storage, string columnName, object val);
	}
	#endregion
	#region PersistentObjectCollection
	public abstract class PersistentObjectCollection : NotificationCollection {
		SchedulerStorage storage;
		protected PersistentObjectCollection(SchedulerStorage storage) {
			this.storage = storage;
		}
		#region Properties
		[DescriptionAttribute("Gets the storage the collection belongs to.")]
		public SchedulerStorage Storage { get { return storage; } }
		[DescriptionAttribute("Provides indexed access to individual items in the collection.")]
		public PersistentObject this[int index] { get { return (PersistentObject)InnerList[index]; } }
		#endregion
		#region Methods
		/// <summary>
		/// Returns -1 and adds nothing when an inserting handler cancels.
		/// </summary>
		public int Add(PersistentObject obj) {
			PersistentObjectCancelEventArgs e = new PersistentObjectCancelEventArgs(obj);
			RaiseObjectInserting(e);
			if (e.Cancel)
				return -1;
			// List.Add runs the insert hooks, which raise CollectionChanged and then set Owner.
			return List.Add(obj);
		}
		public int IndexOf(PersistentObject obj) {
			return List.IndexOf(obj);
		}
		protected abstract void RaiseObjectInserting(PersistentObjectCancelEventArgs e);
		protected abstract void RaiseObjectDeleting(PersistentObjectCancelEventArgs e);
		/// <summary>
		/// Only Deleted has an effect here; Changed notifications are ignored.
		/// </summary>
		internal void OnObjectStateChanged(PersistentObject obj, PersistentObjectState state) {
			if (state != PersistentObjectState.Deleted)
				return;
			PersistentObjectCancelEventArgs e = new PersistentObjectCancelEventArgs(obj);
			RaiseObjectDeleting(e);
			if (!e.Cancel)
				List.Remove(obj);
		}
		/// <summary>
		/// The base call raises CollectionChanged before Owner is set, so handlers see the new item
		/// still without an owner.
		/// </summary>
		protected override void OnInsertComplete(int index, object value) {
			base.OnInsertComplete(index, value);
			((PersistentObject)value).Owner = this;
		}
		protected override void OnRemoveComplete(int index, object value) {
			base.OnRemoveComplete(index, value);
			((PersistentObject)value).Owner = null;
		}
		/// <summary>
		/// Owners are cleared before the list empties, because the items can no longer be reached
		/// after the clear completes.
		/// </summary>
		protected override void OnClear() {
			foreach (PersistentObject obj in InnerList)
				obj.Owner = null;
			base.OnClear();
		}
		#region Xml
		/// <summary>
		/// Nothing is cleared first, so parsed items are added to those already in the collection.
		/// </summary>
		public void FromXml(string val) {
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(val);
			ParseXml(doc);
		}
		protected abstract void ParseXml(XmlDocument doc);
		/// <summary>
		/// Every item's element inside one root element.
		/// </summary>
		public string ToXml() {
			XmlDocument doc = new XmlDocument();
			// The root's name is not checked when parsing, so any root works for FromXml.
			XmlElement root = doc.CreateElement("Items");
			foreach (PersistentObject obj in InnerList)
				root.InnerXml += obj.ToXml();
			return root.OuterXml;
		}
		#endregion
		#endregion
	}
	#endregion
}
