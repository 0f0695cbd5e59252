/*
 * Typed list of SchedulerTimeZone objects that allows duplicates. Add goes through
 * CollectionBase.List, so its insert hooks run, while AddRange and Sort work on InnerList directly
 * and skip them.
 */
#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;
using DevExpress.XtraScheduler;

#endregion

namespace DevExpress.XtraScheduler {
	#region SchedulerTimeZoneCollection
	public class SchedulerTimeZoneCollection : CollectionBase {
		#region Properties

		[
		Description("Provides indexed access to individual items in the collection.")
		]
		public SchedulerTimeZone this[int index] { get { return (SchedulerTimeZone)InnerList[index]; } }

		#endregion

		public int Add(SchedulerTimeZone tz) {
			return List.Add(tz);
		}
		internal void AddRange(SchedulerTimeZoneCollection coll) {
			InnerList.AddRange (coll);
		}
		internal void Sort(IComparer comparer) {
			InnerList.Sort (comparer);
		}
	}
	#endregion
}
