/*
 * Fixed mappings between named scheduler properties and data-source values. Each has a constant
 * Name whose setter discards assignments, and each converts raw data values to the property's type
 * on write.
 */
using System;
using System.Drawing;
using DevExpress.XtraScheduler;

namespace DevExpress.XtraScheduler.Native {
	#region RequiredMappingSR
	public sealed class RequiredMappingSR {
		/// <summary>
		/// The name a resource data source must map, returned by
		/// ResourceMappingInfo.GetRequiredMappingNames.
		/// </summary>
		public const string Id = "Id";
	}
	#endregion
	#region ResourceCaptionMapping
	public class ResourceCaptionMapping : StringPropertyMapping {
		public ResourceCaptionMapping() {
		}
		public override string Name {
			get { return "Caption"; }
			set { }
		}
		protected override object GetValueCore(PersistentObject obj) {
			return ((Resource)obj).Caption;
		}
		protected override void SetValueCore(PersistentObject obj, object val) {
			((Resource)obj).Caption = ValueToString(val);
		}
	}
	#endregion
	#region ResourceColorMapping
	public class ResourceColorMapping : MappingBase {
		public ResourceColorMapping() {
		}
		public override string Name {
			get { return "Color"; }
			set { }
		}
		public override Type Type {
			get { return typeof(Color); }
		}
		protected override object GetValueCore(PersistentObject obj) {
			return ((Resource)obj).Color;
		}
		protected override void SetValueCore(PersistentObject obj, object val) {
			// Data values are read as OLE colors, laid out as 0x00BBGGRR. DBNull gives
			// Color.Empty, 255 gives red, and null converts to 0, which is black.
			int ole = val is DBNull ? 0 : Convert.ToInt32(val);
			((Resource)obj).Color = val is DBNull ? Color.Empty : ColorTranslator.FromOle(ole);
		}
	}
	#endregion
	#region ResourceIdMapping
	public class ResourceIdMapping : MappingBase {
		public ResourceIdMapping() {
		}
		public override string Name {
			get { return "Id"; }
			set { }
		}
		public override Type Type {
			get { return typeof(object); }
		}
		protected override object GetValueCore(PersistentObject obj) {
			return ((Resource)obj).Id;
		}
		/// <summary>
		/// The raw value goes to SetId without conversion, so the id keeps the data source's own
		/// type.
		/// </summary>
		protected override void SetValueCore(PersistentObject obj, object val) {
			((Resource)obj).SetId(val);
		}
	}
	#endregion
	#region AppointmentAllDayMapping
	public class AppointmentAllDayMapping : MappingBase {
		public AppointmentAllDayMapping() {
		}
		public override string Name {
			get { return "AllDay"; }
			set { }
		}
		public override Type Type {
			get { return typeof(bool); }
		}
		protected override object GetValueCore(PersistentObject obj) {
			return ((Appointment)obj).AllDay;
		}
		/// <summary>
		/// DBNull means false. Other values go through Convert.ToBoolean, so 1 or "True" give true.
		/// </summary>
		protected override void SetValueCore(PersistentObject obj, object val) {
			((Appointment)obj).AllDay = (val is DBNull) ? false : Convert.ToBoolean(val);
		}
	}
	#endregion
	#region AppointmentStatusMapping
	public class AppointmentStatusMapping : MappingBase {
		public AppointmentStatusMapping() {
		}
		public override string Name {
			get { return "Status"; }
			set { }
		}
		public override Type Type {
			get { return typeof(Int32); }
		}
		protected override object GetValueCore(PersistentObject obj) {
			return ((Appointment)obj).StatusId;
		}
		/// <summary>
		/// DBNull maps to status 0. Any other value must convert to Int32, and if that fails,
		/// MappingBase.SetValue swallows the error.
		/// </summary>
		protected override void SetValueCore(PersistentObject obj, object val) {
			((Appointment)obj).StatusId = (val is DBNull) ? 0 : Convert.ToInt32(val);
		}
	}
	#endregion
}
