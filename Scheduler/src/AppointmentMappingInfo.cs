/*
 * AppointmentMappingInfo holds the data-source member names that an appointment's AllDay and
 * Status are bound to, and raises Changed whenever one of them changes. It gives its base the
 * member names, either the ones set here or the defaults "AllDay" and "Status", and turns them
 * into mapping objects. A mapping is created only for a non-empty member.
 */
using System;
using System.Collections;
using System.ComponentModel;
using DevExpress.XtraScheduler.Data;
using DevExpress.XtraScheduler.Native;

namespace DevExpress.XtraScheduler {
	/// <summary>
	/// Maps an appointment's AllDay and Status to data-source members. None is required.
	/// </summary>
	public class AppointmentMappingInfo : MappingInfoBase {
		string allDay = string.Empty;
		string status = string.Empty;
		public AppointmentMappingInfo(AppointmentDataManager dataManager)
			: base(dataManager) {
		}
		#region Properties
		[
		DefaultValue(""),
		Description("Gets or sets the data field which an appointment's Appointment.AllDay property is bound to.")
		]
		public string AllDay {
			get { return allDay; }
			set {
				if (allDay == value)
					return;
				allDay = value;
				RaiseChanged();
			}
		}
		[
		DefaultValue(""),
		Description("Gets or sets the data field which an appointment's Appointment.StatusId property is bound to.")
		]
		public string Status {
			get { return status; }
			set {
				if (status == value)
					return;
				status = value;
				RaiseChanged();
			}
		}
		#endregion
		/// <summary>
		/// Any other type gives null, which AddMapping skips.
		/// </summary>
		MappingBase CreateMapping(AppointmentMappingType type) {
			switch (type) {
				case AppointmentMappingType.AllDay:
					return new AppointmentAllDayMapping();
				case AppointmentMappingType.Status:
					return new AppointmentStatusMapping();
				default:
					return null;
			}
		}
		/// <summary>
		/// The empty array means a load never fails for a missing appointment mapping.
		/// </summary>
		public override string[] GetRequiredMappingNames() {
			return new string[0];
		}
		/// <summary>
		/// The base passes useDefault only while both properties are empty. For example, with
		/// AllDay = "IsAllDay" and Status empty, the hash holds "IsAllDay" and "", so only the
		/// AllDay mapping is created.
		/// </summary>
		protected internal override Hashtable CreateMemberHash(bool useDefault) {
			Hashtable list = new Hashtable();
			list[AppointmentMappingType.AllDay] = useDefault ? "AllDay" : AllDay;
			list[AppointmentMappingType.Status] = useDefault ? "Status" : Status;
			return list;
		}
		/// <summary>
		/// Convert.ToString turns a missing entry into an empty string, which AddMapping skips.
		/// </summary>
		protected internal override ICollection CreateMappingsCore(Hashtable memberHash) {
			ArrayList mappings = new ArrayList();
			AddMapping(mappings, CreateMapping(AppointmentMappingType.AllDay), Convert.ToString(memberHash[AppointmentMappingType.AllDay]));
			AddMapping(mappings, CreateMapping(AppointmentMappingType.Status), Convert.ToString(memberHash[AppointmentMappingType.Status]));
			return mappings;
		}
	}
}
