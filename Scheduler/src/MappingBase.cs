/*
 * Base class for objects that move one property value between a scheduler object and a data-source
 * member; subclasses supply the typed read and write.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraScheduler.Localization;
using DevExpress.XtraScheduler.Native;

namespace DevExpress.XtraScheduler {
	#region MappingBase
	public abstract class MappingBase {
		string member = string.Empty;
		/// <summary>
		/// This calls the overridden Name, so a fixed-name subclass starts with Member equal to its
		/// name. For example, ResourceCaptionMapping starts with Member "Caption".
		/// </summary>
		protected MappingBase() {
			this.member = Name;
		}
		[
		DescriptionAttribute("Gets or sets the name of the property which should be mapped to a specific member in a datasource.")
		]
		public abstract string Name { get; set;}
		[
		DescriptionAttribute("Gets or sets the name of the member in a datasource which should be mapped to the specific property.")
		]
		public virtual string Member {
			get { return member; }
			set {
				member = value;
			}
		}
		[
		Browsable(false),
		]
		public abstract Type Type { get;}
		/// <summary>
		/// Any exception from GetValueCore, such as a failed cast, comes back as null. SetValue
		/// likewise drops write failures.
		/// </summary>
		public object GetValue(PersistentObject obj) {
			try {
				return GetValueCore(obj);
			}
			catch {
				return null;
			}
		}
		public void SetValue(PersistentObject obj, object val) {
			try {
				SetValueCore(obj, val);
			}
			catch {
			}
		}
		protected abstract object GetValueCore(PersistentObject obj);
		protected abstract void SetValueCore(PersistentObject obj, object val);
	}
	#endregion
}
