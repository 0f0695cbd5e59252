#region Using Directives

using System;
using System.Collections;

#endregion

namespace DevExpress.XtraScheduler.Native {
	/// <summary>
	/// The predefined time zones, keyed by their TimeZoneId; setting a zone's Id copies from them.
	/// </summary>
	public class SchedulerTimeZoneHelper {
		static readonly Hashtable timeZonesHT = CreateTimeZones();

		public static Hashtable TimeZonesHT { get { return timeZonesHT; } }

		static Hashtable CreateTimeZones() {
			Hashtable ht = new Hashtable();
			SchedulerTimeZone greenwich = SchedulerTimeZone.CreateGreenwichTimeZone();
			ht.Add(greenwich.Id, greenwich);
			return ht;
		}
	}
}
