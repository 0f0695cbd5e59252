/*
 * Appointment stores an all-day flag and a status id, and each real change to either notifies the
 * owning collection through RaiseStateChanged. It writes itself as one XML element that carries
 * only the non-default attributes, and reads such an element back without raising any
 * notification. An appointment reaches its data-source row through the storage's appointment data
 * manager. AppointmentCollection passes insert and delete requests on to the storage's events, and
 * builds appointments from the Appointment children of an XML document's root.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;

namespace DevExpress.XtraScheduler {
	#region Appointment
	public class Appointment : PersistentObject {
		#region Fields
		bool allDay;
		int statusId;
		#endregion
		#region Properties
		[DescriptionAttribute("Gets or sets whether the appointment lasts all day.")]
		public bool AllDay {
			get { return allDay; }
			set {
				// Assigning the current value returns here, so a no-op assignment raises no
				// Changed notification.
				if (allDay == value) return;
				allDay = value;
				RaiseStateChanged(this, PersistentObjectState.Changed);
			}
		}
		[DescriptionAttribute("Gets or sets the identifier of the appointment's status.")]
		public int StatusId {
			get { return statusId; }
			set {
				if (statusId == value) return;
				statusId = value;
				RaiseStateChanged(this, PersistentObjectState.Changed);
			}
		}
		#endregion
		#region Xml
		protected override string GetXmlElementName() {
			return "Appointment";
		}
		/// <summary>
		/// Defaults are left out: a false AllDay and a zero StatusId add no attribute, so a default
		/// appointment serializes as a bare element.
		/// </summary>
		protected override XmlNodeInfo[] CreateXmlNodeInfoList() {
			ArrayList result = new ArrayList();
			if (AllDay)
				result.Add(new XmlNodeInfo(XmlNodeInfoType.Attribute, "AllDay", ObjectConverter.ObjectToString(AllDay)));
			if (StatusId != 0)
				result.Add(new XmlNodeInfo(XmlNodeInfoType.Attribute, "Status", ObjectConverter.ObjectToString(StatusId)));
			return (XmlNodeInfo[])result.ToArray(typeof(XmlNodeInfo));
		}
		public override void FromXml(string val) {
			// The setters below would raise Changed; the update holds that back, and
			// EndUpdate(false) in the finally drops it even when parsing throws, so loading never
			// notifies the owner.
			BeginUpdate();
			try {
				XmlDocument doc = new XmlDocument();
				// With no resolver, external resources named in the XML are not fetched while
				// loading.
				doc.XmlResolver = null;
				doc.LoadXml(val);
				XmlElement root = doc.DocumentElement;
				// An element with no attributes returns early, through the finally, and leaves the
				// current AllDay and StatusId as they were rather than resetting them.
				if (root.Attributes.Count == 0)
					return;
				XmlDeserializeHelper helper = new XmlDeserializeHelper(root.Attributes);
				AllDay = (bool)helper.DeserializeObject("AllDay", typeof(bool), false);
				StatusId = (int)helper.DeserializeObject("Status", typeof(int), 0);
			}
			finally {
				EndUpdate(false);
			}
		}
		#endregion
		/// <summary>
		/// The result is null without a storage, and also for an appointment the data manager
		/// recorded no row for.
		/// </summary>
		public override object GetRow(SchedulerStorage storage) {
			if (storage == null) return null;
			return storage.Appointments.DataManager.GetObjectRow(this);
		}
		public override object GetValue(SchedulerStorage storage, string columnName) {
			if (storage == null) return null;
			return storage.Appointments.DataManager.GetObjectValue(this, columnName);
		}
		/// <summary>
		/// Nothing is written without a storage, or when the data manager holds no row for this
		/// appointment.
		/// </summary>
		public override void SetValue(SchedulerStorage storage, string columnName, object val) {
			if (storage != null)
				storage.Appointments.DataManager.SetObjectValue(this, columnName, val);
		}
	}
	#endregion
	#region AppointmentCollection
	public class AppointmentCollection : PersistentObjectCollection {
		public AppointmentCollection(SchedulerStorage storage)
			: base(storage) {
		}
		[DescriptionAttribute("Provides indexed access to individual items in the collection.")]
		public Appointment this[int index] { get { return (Appointment)InnerList[index]; } }
		protected override void RaiseObjectInserting(PersistentObjectCancelEventArgs e) {
			Storage.RaiseAppointmentInserting(e);
		}
		protected override void RaiseObjectDeleting(PersistentObjectCancelEventArgs e) {
			Storage.RaiseAppointmentDeleting(e);
		}
		/// <summary>
		/// Reads the root's Appointment elements; one that fails to parse is dropped.
		/// </summary>
		protected override void ParseXml(XmlDocument doc) {
			// Only direct children of the root that are named Appointment are read; the root's own
			// name is not checked.
			foreach (XmlNode node in doc.DocumentElement.SelectNodes("Appointment")) {
				Appointment apt = new Appointment();
				try {
					apt.FromXml(node.OuterXml);
				}
				catch {
					continue;
				}
				// Add can still refuse the appointment if an inserting handler cancels it.
				Add(apt);
			}
		}
	}
	#endregion
}
