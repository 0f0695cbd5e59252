/*
 * Keys that identify the bindable members of resources and appointments.
 */
using System;

namespace DevExpress.XtraScheduler.Native {
	public enum ResourceMappingType {
		Id,
		Caption,
		Color
	}
	public enum AppointmentMappingType {
		AllDay,
		Status
	}
}
