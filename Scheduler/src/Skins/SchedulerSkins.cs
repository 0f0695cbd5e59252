namespace DevExpress.Skins {
	/// <summary>
	/// Names of the skin elements the scheduler's view infos are drawn with.
	/// </summary>
	public class SchedulerSkins {
		public const string SkinRulerHourLine = "RulerHourLine";
		public const string SkinRulerMinLine = "RulerMinLine";
	}
}
