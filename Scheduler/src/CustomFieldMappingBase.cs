/*
 * Maps a user-named custom field of a resource or appointment to a data-source member. Setting
 * Name or Member to a different value raises the internal Changed event, which lets an owning
 * collection learn about edits. Reads and writes go through the object's CustomFields, indexed by
 * Name. The DataManager exposed through IDataManagerProvider comes from whichever provider was
 * assigned, normally the collection that holds the mapping.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils.Design;
using DevExpress.XtraScheduler.Native;
using DevExpress.XtraScheduler.Data;

namespace DevExpress.XtraScheduler {
	#region CustomFieldMappingBase
	[TypeConverter(typeof(UniversalTypeConverter))]
	public abstract class CustomFieldMappingBase : MappingBase, IDataManagerProvider {
		#region Fields
		string name = string.Empty;
		IDataManagerProvider dataManagerProvider;
		#endregion
		#region Notifications
		EventHandler onChanged;
		internal event EventHandler Changed {
			add { onChanged += value; }
			remove { onChanged -= value; }
		}
		internal void RaiseChanged() {
			if (onChanged != null)
				onChanged(this, EventArgs.Empty);
		}
		#endregion
		/// <summary>
		/// The name field initializer runs before MappingBase's constructor, so the Member that
		/// constructor copies from Name starts empty for this type.
		/// </summary>
		protected CustomFieldMappingBase() {
		}
		/// <summary>
		/// Name is written to the field directly. Member goes through its property, but no Changed
		/// handler can be attached yet.
		/// </summary>
		protected CustomFieldMappingBase(string name, string member) {
			this.name = name;
			this.Member = member;
		}
		#region Properties
		[DefaultValue("")]
		[DescriptionAttribute("Gets or sets the name of the property which should be mapped to a specific member in a datasource.")]
		public override string Name {
			get { return name; }
			// Assigning an equal string does nothing, so handlers see only real changes.
			set {
				if (name == value)
					return;
				name = value;
				RaiseChanged();
			}
		}
		[DescriptionAttribute("Gets the type of this custom field mapping object.")]
		public override Type Type {
			// A custom field has no fixed type, so object is reported whatever the member holds.
			get { return typeof(object); }
		}
		[
		DefaultValue(""),
		DescriptionAttribute("Gets or sets the name of the member in a datasource which should be mapped to a specific property."),
		TypeConverter("DevExpress.XtraScheduler.Design.ColumnNameConverter,DevExpress.XtraScheduler.v6.1.Design")
		]
		public override string Member {
			get { return base.Member; }
			set {
				if (base.Member == value)
					return;
				base.Member = value;
				RaiseChanged();
			}
		}
		#endregion
		#region IDataManagerProvider Members
		internal IDataManagerProvider DataManagerProvider {
			get { return dataManagerProvider; }
			set { dataManagerProvider = value; }
		}
		/// <summary>
		/// This returns null until a provider is set. After that it asks the provider on every
		/// read.
		/// </summary>
		DataManager IDataManagerProvider.DataManager {
			get { return dataManagerProvider == null ? null : dataManagerProvider.DataManager; }
		}
		#endregion
	}
	#endregion
	#region ResourceCustomFieldMapping
	public class ResourceCustomFieldMapping : CustomFieldMappingBase {
		public ResourceCustomFieldMapping() {
		}
		public ResourceCustomFieldMapping(string name, string member)
			: base(name, member) {
		}
		/// <summary>
		/// Name is the key into CustomFields. If obj is not a Resource the cast throws, and
		/// MappingBase.GetValue turns that into null.
		/// </summary>
		protected override object GetValueCore(PersistentObject obj) {
			return ((Resource)obj).CustomFields[Name];
		}
		protected override void SetValueCore(PersistentObject obj, object val) {
			((Resource)obj).CustomFields[Name] = val;
		}
	}
	#endregion
	#region AppointmentCustomFieldMapping
	public class AppointmentCustomFieldMapping : CustomFieldMappingBase {
		public AppointmentCustomFieldMapping() {
		}
		public AppointmentCustomFieldMapping(string name, string member)
			: base(name, member) {
		}
		protected override object GetValueCore(PersistentObject obj) {
			return ((Appointment)obj).CustomFields[Name];
		}
		protected override void SetValueCore(PersistentObject obj, object val) {
			((Appointment)obj).CustomFields[Name] = val;
		}
	}
	#endregion
}
