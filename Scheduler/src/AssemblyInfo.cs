namespace DevExpress.XtraScheduler {
	#region AssemblyInfo
	public static class AssemblyInfo {
		// The design-time assembly, as the type-converter strings of this library name it.
		public const string SRAssemblyXtraSchedulerDesign = "DevExpress.XtraScheduler.v6.1.Design";
	}
	#endregion
	#region SchedulerControl
	// Named by the editors' toolbox bitmap attributes only.
	public class SchedulerControl {
	}
	#endregion
}
