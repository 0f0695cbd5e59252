using System;
using System.Collections;
using System.ComponentModel;
using DevExpress.XtraScheduler.Data;

namespace DevExpress.XtraScheduler {
	#region MappingInfoBase
	/// <summary>
	/// The member names a storage's objects are bound to. Each change raises Changed, on which the
	/// data manager reloads.
	/// </summary>
	public abstract class MappingInfoBase {
		DataManager dataManager;
		protected MappingInfoBase(DataManager dataManager) {
			this.dataManager = dataManager;
		}
		#region Notifications
		internal event EventHandler Changed;
		protected void RaiseChanged() {
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
		#endregion
		public abstract string[] GetRequiredMappingNames();
		protected internal abstract Hashtable CreateMemberHash(bool useDefault);
		protected internal abstract ICollection CreateMappingsCore(Hashtable memberHash);
		/// <summary>
		/// A null mapping or an empty member adds nothing.
		/// </summary>
		protected void AddMapping(ArrayList target, MappingBase mapping, string member) {
			if (mapping == null || string.IsNullOrEmpty(member))
				return;
			mapping.Member = member;
			target.Add(mapping);
		}
		/// <summary>
		/// The default member names apply while no member is set at all. A required mapping left
		/// out throws an error that names it.
		/// </summary>
		protected internal ICollection CreateMappings() {
			bool useDefault = true;
			foreach (object member in CreateMemberHash(false).Values)
				if (!string.IsNullOrEmpty(Convert.ToString(member)))
					useDefault = false;
			ICollection mappings = CreateMappingsCore(CreateMemberHash(useDefault));
			ArrayList names = new ArrayList();
			foreach (MappingBase mapping in mappings)
				names.Add(mapping.Name);
			foreach (string name in GetRequiredMappingNames())
				if (!names.Contains(name))
					throw new InvalidOperationException(string.Format("The required mapping '{0}' is not set.", name));
			return mappings;
		}
	}
	#endregion
}
