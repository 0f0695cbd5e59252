namespace DevExpress.XtraScheduler {
	/// <summary>
	/// Identifies a predefined time zone; Custom marks a zone set up field by field.
	/// </summary>
	public enum TimeZoneId {
		Custom,
		Greenwich
	}
}
