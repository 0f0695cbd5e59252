/*
 * Base class for mappings whose property is a string. It converts data values so that DBNull and
 * null both become empty strings.
 */
using System;
using DevExpress.XtraScheduler.Localization;
using DevExpress.XtraScheduler.Native;

namespace DevExpress.XtraScheduler {
	public abstract class StringPropertyMapping : MappingBase {
		protected StringPropertyMapping() { }
		public override Type Type { get { return typeof(string); } }
		protected string ValueToString(object val) {
			if (val is DBNull)
				return string.Empty;
			return Convert.ToString(val);
		}
	}
}
