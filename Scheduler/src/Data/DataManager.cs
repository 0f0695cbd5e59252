/*
 * DataManager binds a storage's collection to a data source. A change to DataSource, DataMember, a
 * mapping name or the custom field mappings reloads the collection, but only while AutoReload is
 * on and a source is set. Load builds the mappings, then clears the collection and the row table.
 * It then creates one object per source row, fills its mapped members and custom fields, and
 * records the row for each object the collection accepts. Afterwards objects read and write their
 * row's columns through GetObjectValue and SetObjectValue. The resource and appointment managers
 * each choose the mapping info, the custom field mappings and the object type.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using DevExpress.XtraScheduler;

namespace DevExpress.XtraScheduler.Data {
	#region IDataManagerProvider
	public interface IDataManagerProvider {
		DataManager DataManager { get; }
	}
	#endregion
	#region DataManager
	/// <summary>
	/// Fills a storage's collection with one new object per data-source row, each mapped member
	/// set through its mapping, and keeps every object with its row.
	/// </summary>
	public abstract class DataManager : IDisposable {
		#region Fields
		PersistentObjectCollection items;
		object dataSource;
		string dataMember = string.Empty;
		bool autoReload = true;
		MappingInfoBase mappingInfo;
		CustomFieldMappingCollectionBase customFieldMappings;
		/// <summary>
		/// Maps each loaded object to the source row it came from; it is refilled on every Load.
		/// </summary>
		Hashtable rows = new Hashtable();
		#endregion
		/// <summary>
		/// The factory overrides run from here, before any derived constructor body has run, so
		/// they must not rely on derived fields.
		/// </summary>
		protected DataManager(PersistentObjectCollection items) {
			this.items = items;
			this.mappingInfo = CreateMappingInfo();
			this.mappingInfo.Changed += new EventHandler(OnBindingChanged);
			this.customFieldMappings = CreateCustomFieldMappings();
			this.customFieldMappings.CollectionChanged += new EventHandler(OnBindingChanged);
		}
		#region Properties
		/// <summary>
		/// A DataTable, a DataView, a DataSet whose table DataMember names, or an IList of objects.
		/// </summary>
		public object DataSource {
			get { return dataSource; }
			set {
				// The source is compared by reference, so assigning the same source again does not
				// reload.
				if (dataSource == value)
					return;
				dataSource = value;
				OnBindingChanged(this, EventArgs.Empty);
			}
		}
		public string DataMember {
			get { return dataMember; }
			set {
				if (dataMember == value)
					return;
				dataMember = value;
				OnBindingChanged(this, EventArgs.Empty);
			}
		}
		/// <summary>
		/// Turning AutoReload on does not load by itself; the next binding change does.
		/// </summary>
		public bool AutoReload {
			get { return autoReload; }
			set { autoReload = value; }
		}
		/// <summary>
		/// With no source there is nothing to load from, so binding changes are ignored.
		/// </summary>
		public bool UnboundMode { get { return dataSource == null; } }
		public MappingInfoBase MappingInfo { get { return mappingInfo; } }
		public CustomFieldMappingCollectionBase CustomFieldMappings { get { return customFieldMappings; } }
		#endregion
		protected abstract MappingInfoBase CreateMappingInfo();
		protected abstract CustomFieldMappingCollectionBase CreateCustomFieldMappings();
		protected abstract PersistentObject CreateObject();
		void OnBindingChanged(object sender, EventArgs e) {
			if (AutoReload && !UnboundMode)
				Load();
		}
		/// <summary>
		/// A DataSet goes to its table named by DataMember. A DataTable is an IListSource and
		/// yields its view. Anything that ends up not being an IList gives null, and Load then
		/// leaves the collection empty.
		/// </summary>
		IList GetList() {
			object source = dataSource;
			if (source is DataSet)
				source = ((DataSet)source).Tables[dataMember];
			if (source is IListSource)
				source = ((IListSource)source).GetList();
			return source as IList;
		}
		/// <summary>
		/// Members the row lacks are skipped. The mappings are made first, so a required one left
		/// out throws before the collection is touched.
		/// </summary>
		void Load() {
			ICollection mappings = MappingInfo.CreateMappings();
			items.Clear();
			rows.Clear();
			IList list = GetList();
			if (list == null)
				return;
			foreach (object row in list) {
				PersistentObject obj = CreateObject();
				foreach (MappingBase mapping in mappings)
					SetMappedValue(obj, row, mapping);
				// Every mapped custom field is first created as null, so its name exists on the
				// object even when the row lacks that member.
				CreateCustomFields(obj);
				foreach (CustomFieldMappingBase mapping in customFieldMappings)
					SetMappedValue(obj, row, mapping);
				// An object an inserting handler rejects gets -1 from Add and no row entry, so it
				// is dropped.
				if (items.Add(obj) >= 0)
					rows[obj] = row;
			}
		}
		void SetMappedValue(PersistentObject obj, object row, MappingBase mapping) {
			// The member is looked up by property name through TypeDescriptor; for a DataRowView
			// those properties are the table's columns.
			PropertyDescriptor column = GetColumn(row, mapping.Member);
			if (column != null)
				mapping.SetValue(obj, column.GetValue(row));
		}
		static PropertyDescriptor GetColumn(object row, string columnName) {
			return TypeDescriptor.GetProperties(row)[columnName];
		}
		public void CreateCustomFields(PersistentObject obj) {
			foreach (CustomFieldMappingBase mapping in customFieldMappings)
				obj.CustomFields[mapping.Name] = null;
		}
		#region Rows
		public object GetObjectRow(PersistentObject obj) {
			return rows[obj];
		}
		public object GetObjectValue(PersistentObject obj, string columnName) {
			object row = GetObjectRow(obj);
			// An object with no recorded row, whether unbound or never loaded, reads null.
			return row == null ? null : GetColumn(row, columnName).GetValue(row);
		}
		public void SetObjectValue(PersistentObject obj, string columnName, object val) {
			object row = GetObjectRow(obj);
			// The value goes straight into the source row, not into the object's own properties.
			if (row != null)
				GetColumn(row, columnName).SetValue(row, val);
		}
		#endregion
		/// <summary>
		/// Stops listening to the mappings and lets go of the source and the rows.
		/// </summary>
		public void Dispose() {
			// Removing a newly created delegate works because delegates compare equal by target
			// and method.
			this.mappingInfo.Changed -= new EventHandler(OnBindingChanged);
			this.customFieldMappings.CollectionChanged -= new EventHandler(OnBindingChanged);
			this.dataSource = null;
			this.rows.Clear();
		}
	}
	#endregion
	#region ResourceDataManager
	public class ResourceDataManager : DataManager {
		public ResourceDataManager(PersistentObjectCollection items)
			: base(items) {
		}
		protected override MappingInfoBase CreateMappingInfo() {
			return new ResourceMappingInfo(this);
		}
		protected override CustomFieldMappingCollectionBase CreateCustomFieldMappings() {
			return new ResourceCustomFieldMappingCollection(this);
		}
		protected override PersistentObject CreateObject() {
			return new Resource();
		}
	}
	#endregion
	#region AppointmentDataManager
	/// <summary>
	/// Pairs AppointmentMappingInfo with new Appointment objects; ResourceDataManager does the same
	/// with resources.
	/// </summary>
	public class AppointmentDataManager : DataManager {
		public AppointmentDataManager(PersistentObjectCollection items)
			: base(items) {
		}
		protected override MappingInfoBase CreateMappingInfo() {
			return new AppointmentMappingInfo(this);
		}
		protected override CustomFieldMappingCollectionBase CreateCustomFieldMappings() {
			return new AppointmentCustomFieldMappingCollection(this);
		}
		protected override PersistentObject CreateObject() {
			return new Appointment();
		}
	}
	#endregion
}
