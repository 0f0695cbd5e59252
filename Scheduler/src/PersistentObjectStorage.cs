/*
 * Holds one kind of scheduler persistent object together with the data manager that binds it to a
 * data source. Concrete storages supply both parts through the abstract factory methods, which the
 * constructor calls after the owning storage is set. The binding properties (DataSource,
 * DataMember, Mappings, CustomFieldMappings, AutoReload, UnboundMode) all forward to the data
 * manager, while Items, the indexer and Count read the collection. Dispose releases the data
 * manager, so the forwarding properties work only before disposal.
 */
#region using
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevExpress.Utils;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Data;
#endregion
namespace DevExpress.XtraScheduler {
	#region PersistentObjectStorage
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class PersistentObjectStorage : IDisposable {
		#region Fields
		SchedulerStorage storage;
		PersistentObjectCollection items;
		DataManager dataManager;
		#endregion
		/// <summary>
		/// The owning storage is stored first so that overrides of the factory methods can read
		/// Storage. Those overrides run before any derived constructor body, so they can't rely on
		/// derived fields. The collection is created before the data manager.
		/// </summary>
		protected PersistentObjectStorage(SchedulerStorage storage) {
			this.storage = storage;
			this.items = CreateCollection();
			this.dataManager = CreateDataManager();
		}
		#region Properties
		[
		DefaultValue(null),
		Description("Gets or sets the object used as the data source to store persistent objects (appointments or resources). "),
		Category("Data"),
		TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design")
		]
		public object DataSource { 
			get { return DataManager.DataSource; } 
			set { DataManager.DataSource = value; }  
		}
		[
		Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(UITypeEditor)),
		DefaultValue(""),
		Category("Data"),
		Description("Gets or sets the data source member which supplies data to the storage object.")
		]
		public string DataMember { 
			get { return DataManager.DataMember; } 
			set { DataManager.DataMember = value; } 
		}
		[
		Category("Data"),
		Description("Gets an object that allows the persistent properties of the persistent objects maintained by the current storage to be bound to appropriate fields in the data source."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public MappingInfoBase Mappings { get { return DataManager.MappingInfo; } }
		[
		Category("Data"),
		Description("Gets an object that allows the custom properties of the persistent objects maintained by the current storage to be bound to appropriate custom fields in the data source."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public MappingCollection CustomFieldMappings { get { return DataManager.CustomFieldMappings; } }
		[
		Browsable(false),
		Category("Data"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public PersistentObjectCollection Items { get { return this.items; } }
		[Description("Provides indexed access to individual items in the collection.")]
		public PersistentObject this[int index] { get { return Items[index]; } }
		[Browsable(false)]
		public int Count { get { return Items.Count; } }
		[
		Description("Gets or sets whether automatic data loading and reloading is enabled."),
		DefaultValue(true)
		]
		public bool AutoReload {
			get { return DataManager.AutoReload; }
			set { DataManager.AutoReload = value; }
		}
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public DataManager DataManager { get { return this.dataManager; } }
		protected SchedulerStorage Storage { get { return this.storage; } }
		[Browsable(false)]
		public bool UnboundMode { get { return DataManager.UnboundMode; } }
		#endregion
		protected abstract PersistentObjectCollection CreateCollection();
		protected abstract DataManager CreateDataManager();
		/// <summary>
		/// Only the explicit path releases the data manager; the finalizer passes false and leaves
		/// it alone. Nulling the field makes a second Dispose skip it.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if (disposing) {
				if (this.dataManager != null) {
					this.dataManager.Dispose();
					this.dataManager = null;
				}
			}
		}
		#region IDisposable Members
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		~PersistentObjectStorage() {
			Dispose(false);
		}
		#endregion
		/// <summary>
		/// Clears the item collection only; the data manager isn't called here.
		/// </summary>
		public void Clear() {
			Items.Clear();
		}
		/// <summary>
		/// Custom fields are created only for a non-null object that has none yet, so repeated
		/// calls don't rebuild fields already present.
		/// </summary>
		public void CreateCustomFields(PersistentObject obj) {
			if (obj != null && obj.CustomFields.Count <= 0)
				DataManager.CreateCustomFields(obj);
		}
	}
	#endregion
}
