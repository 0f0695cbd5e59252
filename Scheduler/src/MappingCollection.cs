/*
 * Keeps mappings in a list plus a Hashtable keyed by each mapping's Name, and the insert, remove
 * and clear hooks keep the two in step. The same mapping object cannot be added twice, because
 * lookup is by reference. Two different mappings that share a Name both stay in the list, and the
 * hash points at the later one. The custom-field collections also subscribe to each mapping's
 * Changed event and set themselves as its DataManager provider. That way, editing a mapping
 * becomes a change notification for the whole collection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using DevExpress.Utils.Design;
using DevExpress.XtraScheduler.Data;
using DevExpress.XtraScheduler.Native;

namespace DevExpress.XtraScheduler {
	#region MappingCollection
	[ListBindable(BindableSupport.No)]
	public class MappingCollection : NotificationCollection {
		/// <summary>
		/// The key is a mapping's Name, and the value is the last mapping inserted with that Name.
		/// </summary>
		Hashtable nameHash;
		public MappingCollection() {
			this.nameHash = new Hashtable();
		}
		protected Hashtable NameHash { get { return nameHash; } }
		#region public virtal
		[DescriptionAttribute("Provides access to individual items in the collection by their names.")]
		public MappingBase this[int index] {
			get {
				// An index outside the list returns null instead of throwing.
				if (index < 0 || index >= Count)
					return null;
				return (MappingBase)List[index];
			}
		}
		[DescriptionAttribute("Provides access to individual items in the collection by their names.")]
		public MappingBase this[string name] {
			get {
				// A name with no entry gives null. A null name throws, because Hashtable rejects
				// null keys.
				return NameHash[name] as MappingBase;
			}
		}
		public int IndexOf(MappingBase mapping) {
			return List.IndexOf(mapping);
		}
		public void AddRange(ICollection c) {
			foreach (MappingBase item in c) 
				Add(item);
		}
		/// <summary>
		/// If the mapping is already present, this returns its existing position instead of adding
		/// it again. For example, adding the same object twice when it sits first returns 0 both
		/// times.
		/// </summary>
		public int Add(MappingBase mapping) {
			if (IndexOf(mapping) < 0)
				return List.Add(mapping);
			return IndexOf(mapping);
		}
		public void Insert(int index, MappingBase mapping) {
			// A mapping that is already in the list is ignored, not moved to the new index.
			if (IndexOf(mapping) < 0)
				List.Insert(index, mapping);
		}
		#region Complete
		protected override void OnInsertComplete(int index, object value) {
			base.OnInsertComplete(index, value);
			MappingBase item = value as MappingBase;
			// This overwrites any earlier entry with the same Name, so lookup by name finds the
			// newest mapping.
			NameHash[item.Name] = item;
		}
		#endregion
		public void Remove(MappingBase mapping) {
			List.Remove(mapping);
		}
		#region Complete
		protected override void OnRemoveComplete(int index, object value) {
			base.OnRemoveComplete(index, value);
			MappingBase item = value as MappingBase;
			// The entry goes only if it is this mapping, not a later one with the same Name.
			if (NameHash[item.Name] == item)
				NameHash.Remove(item.Name);
		}
		protected override void OnClearComplete() {
			base.OnClearComplete();
			// This runs after the list is emptied, so the whole hash is cleared at once.
			NameHash.Clear();
		}
		#endregion
		#endregion
	}
	#endregion
	#region CustomFieldMappingCollectionBase
	[TypeConverter(typeof(UniversalCollectionTypeConverter))]
	public class CustomFieldMappingCollectionBase : MappingCollection, IDataManagerProvider {
		#region Fields
		/// <summary>
		/// Reachable only through the explicit IDataManagerProvider member, and passed on to each
		/// mapping when the collection sets itself as that mapping's provider.
		/// </summary>
		DataManager dataManager;
		#endregion
		public CustomFieldMappingCollectionBase(DataManager dataManager) {
			this.dataManager = dataManager;
		}
		#region Properties
		[DescriptionAttribute("Provides access to individual items in the collection by their names.")]
		public new CustomFieldMappingBase this[int index] {
			get {
				// The cast lets null through, so an out-of-range index still gives null.
				return (CustomFieldMappingBase)base[index];
			}
		}
		[DescriptionAttribute("Provides access to individual items in the collection by their names.")]
		public new CustomFieldMappingBase this[string name] {
			get {
				return NameHash[name] as CustomFieldMappingBase;
			}
		}
		#endregion
		#region IDataManagerProvider
		DataManager IDataManagerProvider.DataManager { get { return dataManager; } }
		#endregion
		#region Overrides
		protected override void OnInsertComplete(int index, object value) {
			base.OnInsertComplete(index, value);
			CustomFieldMappingBase item = value as CustomFieldMappingBase;
			item.Changed += new EventHandler(OnMappingChanged);
			// From here on, the mapping's DataManager resolves to this collection's dataManager.
			item.DataManagerProvider = this;
		}
		protected override void OnRemoveComplete(int index, object value) {
			base.OnRemoveComplete(index, value);
			CustomFieldMappingBase item = value as CustomFieldMappingBase;
			// A new delegate for the same method and target compares equal to the old one, so this
			// removes the handler added on insert.
			item.Changed -= new EventHandler(OnMappingChanged);
		}
		/// <summary>
		/// Handlers are detached before base.OnClear, while the items can still be reached by
		/// index.
		/// </summary>
		protected override void OnClear() {
			for (int i = Count - 1; i >= 0; i--) {
				this[i].Changed -= new EventHandler(OnMappingChanged);
			}
			base.OnClear();
		}
		#endregion
		#region Events
		/// <summary>
		/// A Name or Member change in any contained mapping is reported as a change of the
		/// collection.
		/// </summary>
		void OnMappingChanged(object sender, EventArgs e) {
			OnCollectionChanged();
		}
		#endregion
		/// <summary>
		/// Hides the base Add so it accepts only custom field mappings. The typed subclasses narrow
		/// it further in the same way.
		/// </summary>
		public new int Add(CustomFieldMappingBase mapping) {
			return base.Add(mapping);
		}
	}
	#endregion
	#region AppointmentCustomFieldMappingCollection
	public class AppointmentCustomFieldMappingCollection : CustomFieldMappingCollectionBase {
		public AppointmentCustomFieldMappingCollection(AppointmentDataManager dataManager)
			: base(dataManager) {
		}
		[DescriptionAttribute("Provides access to individual items in the collection by their names.")]
		public new AppointmentCustomFieldMapping this[int index] {
			get {
				return (AppointmentCustomFieldMapping)base[index];
			}
		}
		[DescriptionAttribute("Provides access to individual items in the collection by their names.")]
		public new AppointmentCustomFieldMapping this[string name] {
			get {
				return NameHash[name] as AppointmentCustomFieldMapping;
			}
		}
		public new int Add(AppointmentCustomFieldMapping mapping) {
			return base.Add(mapping);
		}
	}
	#endregion
	#region ResourceCustomFieldMappingCollection
	public class ResourceCustomFieldMappingCollection : CustomFieldMappingCollectionBase {
		public ResourceCustomFieldMappingCollection(ResourceDataManager dataManager)
			: base(dataManager) {
		}
		public new ResourceCustomFieldMapping this[int index] {
			get {
				return (ResourceCustomFieldMapping)base[index];
			}
		}
		public new ResourceCustomFieldMapping this[string name] {
			get {
				return NameHash[name] as ResourceCustomFieldMapping;
			}
		}
		public new int Add(ResourceCustomFieldMapping mapping) {
			return base.Add(mapping);
		}
	}
	#endregion
}
