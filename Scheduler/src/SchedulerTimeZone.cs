/*
 * Describes a time zone as a fixed UTC offset plus yearly daylight rules, and converts times with
 * it through the overridden TimeZone methods. The daylight and standard dates act as rules: their
 * month, time of day and day number pick a weekday occurrence in any year. GetDaylightChanges
 * turns those rules into a DaylightTime that CalculateUtcOffset tests. Setting any settings
 * property switches Id to Custom, while setting Id to a preset copies that preset's values in.
 * Only Custom zones serialize their settings.
 */
#region Using Directives

using System;
using System.Globalization;
using System.ComponentModel;
using System.Xml.Serialization;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Native;
#endregion

namespace DevExpress.XtraScheduler {
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)), ]
	public class SchedulerTimeZone : TimeZone, ICloneable {
		/// <summary>
		/// These defaults initialize the fields and are also used by the ShouldSerialize and Reset
		/// methods.
		/// </summary>
		static readonly TimeSpan defaultUtcOffset = TimeSpan.Zero;
		static readonly TimeSpan defaultStandardBias = TimeSpan.Zero;
		static readonly TimeSpan defaultDaylightBias = TimeSpan.Zero;
		static readonly DateTime defaultStandardDate = DateTime.MinValue;
		static readonly DateTime defaultDaylightDate = DateTime.MinValue;

		const string defaultStandardName = "";
		const string defaultDaylightName = "";
		const string defaultDisplayName = "";

		string standardName = defaultStandardName, daylightName = defaultDaylightName;
		string displayName = defaultDisplayName;
		TimeSpan utcOffset = defaultUtcOffset;
		TimeSpan standardBias = defaultStandardBias, daylightBias = defaultDaylightBias;
		DateTime standardDate = defaultStandardDate, daylightDate = defaultDaylightDate;
		DayOfWeek standardDayOfWeek = DayOfWeek.Sunday, daylightDayOfWeek = DayOfWeek.Sunday;
		TimeZoneId id = TimeZoneId.Custom;

		public SchedulerTimeZone() {
		}

		#region Public Properties

		[
		Description("Gets the standard name of the time zone."),
		Browsable(false)
		]
		public override string StandardName { get { return standardName; } }

		[
		Browsable(false),
		]
		public override string DaylightName { get { return daylightName; } }

		[
		RefreshProperties(RefreshProperties.All),
		Description("Gets or sets the name of the time zone which will be used when the current date belongs to the standard time period.")
		]
		public string StandardZoneName {
			get {
				return standardName;
			}
			set {
				// Assigning the current value returns early, so it does not turn a preset zone
				// into Custom. The other setters follow the same rule.
				if (standardName == value)
					return;
				standardName = value;
				id = TimeZoneId.Custom;
			}
		}

		[
		Description("Gets or sets the name of the time zone which will be used when the current date belongs to the daylight saving time period."),
		RefreshProperties(RefreshProperties.All)
		]
		public string DaylightZoneName {
			get {
				return daylightName;
			}
			set {
				if (daylightName == value)
					return;
				daylightName = value;
				id = TimeZoneId.Custom;
			}
		}

		[
		Description("Gets or sets the display name for this time zone."),
		RefreshProperties(RefreshProperties.All)
		]
		public string DisplayName {
			get { return displayName; }
			set {
				if (displayName == value)
					return;
				displayName = value;
				id = TimeZoneId.Custom;
			}
		}

		[
		RefreshProperties(RefreshProperties.All),
		Description("Gets or sets the UTC offset for this time zone.")
		]
		public TimeSpan UtcOffset {
			get {
				return utcOffset;
			}
			set {
				if (utcOffset == value)
					return;
				utcOffset = value;
				id = TimeZoneId.Custom;
			}
		}

		[
		Description("Gets or sets the time offset for the standard time period."),
		RefreshProperties(RefreshProperties.All)
		]
		public TimeSpan StandardBias {
			get {
				return standardBias;
			}
			set {
				if (standardBias == value)
					return;
				standardBias = value;
				id = TimeZoneId.Custom;
			}
		}

		[
		Description("Gets or sets the time offset for the daylight saving time period."),
		RefreshProperties(RefreshProperties.All)
		]
		public TimeSpan DaylightBias {
			get {
				return daylightBias;
			}
			set {
				if (daylightBias == value)
					return;
				daylightBias = value;
				id = TimeZoneId.Custom;
			}
		}

		[
		RefreshProperties(RefreshProperties.All),
		Description("Gets or sets the date on which standard time starts and daylight saving time ends.")
		]
		public DateTime StandardDate {
			get {
				return standardDate;
			}
			set {
				if (standardDate == value)
					return;
				standardDate = value;
				id = TimeZoneId.Custom;
			}
		}

		[
		RefreshProperties(RefreshProperties.All),
		Description("Gets or sets the date when daylight saving time starts and standard time ends.")
		]
		public DateTime DaylightDate {
			get {
				return daylightDate;
			}
			set {
				if (daylightDate == value)
					return;
				daylightDate = value;
				id = TimeZoneId.Custom;
			}
		}

		[
		RefreshProperties(RefreshProperties.All),
		Description("Gets or sets the ID value of the time zone."),
		DefaultValue(TimeZoneId.Custom)
		]
		public TimeZoneId Id {
			get {
				return id;
			}
			set {
				if (id == value)
					return;
				id = value;
				// For a preset Id, the preset instance's values, Id included, are copied in. An Id
				// missing from the table leaves the other values unchanged, and setting Custom
				// keeps the current values.
				if (id != TimeZoneId.Custom) 			  
				{
					SchedulerTimeZone tz = (SchedulerTimeZone)SchedulerTimeZoneHelper.TimeZonesHT[id];
					if (tz != null)
						tz.CopyTo(this);
				}
			}
		}

		/// <summary>
		/// Unlike the public setters, these do not reset Id to Custom.
		/// </summary>
		internal DayOfWeek StandardDayOfWeek { get { return standardDayOfWeek; } set { standardDayOfWeek = value; } }
		internal DayOfWeek DaylightDayOfWeek { get { return daylightDayOfWeek; } set { daylightDayOfWeek = value; } }
		/// <summary>
		/// Compares only the two rule dates; the weekday fields are not considered.
		/// </summary>
		internal bool CanAdjustDaylightSettings { get { return DaylightDate != StandardDate; } }

		#endregion

		#region Implementation

		/// <summary>
		/// Settings of a preset are not serialized, because Id alone restores them through its
		/// setter.
		/// </summary>
		bool ShouldSerializeStandardZoneName() { return (id == TimeZoneId.Custom) && (standardName != defaultStandardName); }
		bool ShouldSerializeDaylightZoneName() { return (id == TimeZoneId.Custom) && (daylightName != defaultDaylightName); }
		bool ShouldSerializeDisplayName() { return (id == TimeZoneId.Custom) && (displayName != defaultDisplayName); }
		bool ShouldSerializeUtcOffset() { return (id == TimeZoneId.Custom) && (utcOffset != defaultUtcOffset); }
		bool ShouldSerializeStandardBias() { return (id == TimeZoneId.Custom) && (standardBias != defaultStandardBias); }
		bool ShouldSerializeDaylightBias() { return (id == TimeZoneId.Custom) && (daylightBias != defaultDaylightBias); }
		bool ShouldSerializeStandardDate() { return (id == TimeZoneId.Custom) && (standardDate != defaultStandardDate); }
		bool ShouldSerializeDaylightDate() { return (id == TimeZoneId.Custom) && (daylightDate != defaultDaylightDate); }

		void ResetUtcOffset() { utcOffset = defaultUtcOffset; }
		void ResetStandardBias() { standardBias = defaultStandardBias; }
		void ResetDaylightBias() { daylightBias = defaultDaylightBias; }
		void ResetStandardDate() { standardDate = defaultStandardDate; }
		void ResetDaylightDate() { daylightDate = defaultDaylightDate; }

		/// <summary>
		/// Names and display name are not compared, so zones that differ only in names are equal.
		/// </summary>
		public override bool Equals(object obj) {
			SchedulerTimeZone tz = obj as SchedulerTimeZone;
			if (tz == null)
				return false;
			return (tz.Id == this.Id) &&
				 (tz.UtcOffset == this.UtcOffset) &&
				 (tz.StandardBias == this.StandardBias) &&
				 (tz.DaylightBias == this.DaylightBias) &&
				 (tz.StandardDate == this.StandardDate) &&
				 (tz.DaylightDate == this.DaylightDate) &&
				 (tz.StandardDayOfWeek == StandardDayOfWeek) &&
				 (tz.DaylightDayOfWeek == DaylightDayOfWeek);
		}
		/// <summary>
		/// Built from fields that Equals compares, so equal zones hash alike.
		/// </summary>
		public override int GetHashCode() {
			return ((int)id) ^ utcOffset.GetHashCode();
		}

		/// <summary>
		/// Writes the fields directly, Id included, so the setters do not reset Id to Custom.
		/// </summary>
		void CopyTo(SchedulerTimeZone tz) {
			tz.standardName = this.standardName;
			tz.daylightName = this.daylightName;
			tz.displayName = this.displayName;
			tz.utcOffset = this.utcOffset;
			tz.standardBias = this.standardBias;
			tz.daylightBias = this.daylightBias;
			tz.standardDate = this.standardDate;
			tz.daylightDate = this.daylightDate;
			tz.standardDayOfWeek = this.standardDayOfWeek;
			tz.daylightDayOfWeek = this.daylightDayOfWeek;
			tz.id = this.id;
		}
		#endregion

		#region ICloneable Members

		public object Clone() {
			SchedulerTimeZone tz = new SchedulerTimeZone();
			this.CopyTo (tz);
			return tz;
		}

		#endregion

		/// <summary>
		/// Returns Delta when time falls inside the daylight period, and zero otherwise, including
		/// for a null or zero-length period. A positive Delta moves the start later; a negative one
		/// moves the end later by its size. For example, Start 02:00, End 03:00 on a later day and
		/// Delta 1 h give a period from 03:00 to 03:00 on the end day.
		/// </summary>
		internal static TimeSpan CalculateUtcOffset(DateTime time, DaylightTime daylightTimes) {
			if (daylightTimes != null && daylightTimes.Start != daylightTimes.End) {
				DateTime daylightStart;
				DateTime daylightEnd;
				if (daylightTimes.Delta.Ticks > 0) {
					daylightStart = daylightTimes.Start + daylightTimes.Delta;
					daylightEnd = daylightTimes.End;
				}
				else {
					daylightStart = daylightTimes.Start;
					daylightEnd = daylightTimes.End - daylightTimes.Delta;
				}
				// A start later than the end means the period wraps the year end, so times before
				// the end or from the start onward are inside it.
				if (daylightStart > daylightEnd) {
					if (time < daylightEnd || time >= daylightStart)
						return daylightTimes.Delta;
				}
				else if (time >= daylightStart && time < daylightEnd)
					return daylightTimes.Delta;
			}
			return TimeSpan.Zero;
		}
		/// <summary>
		/// Uses the rules for the year of the given time.
		/// </summary>
		public override TimeSpan GetUtcOffset(DateTime time) {
			return GetUtcOffset(time, GetDaylightChanges(time.Year));
		}
		/// <summary>
		/// Delta from GetDaylightChanges is standardBias minus daylightBias. A standardBias of 0
		/// and a daylightBias of -1 h therefore add 1 h to utcOffset inside the period.
		/// </summary>
		public TimeSpan GetUtcOffset(DateTime time, DaylightTime daylightInterval) {
			TimeSpan span = CalculateUtcOffset(time, daylightInterval);
			return utcOffset + span;
		}
		/// <summary>
		/// The base class converts with the machine's zone; this one adds UtcOffset and, inside
		/// the daylight period, Delta. The period's edges are wall-clock times, so the standard
		/// time is moved by Delta before CalculateUtcOffset checks it.
		/// </summary>
		public override DateTime ToLocalTime(DateTime time) {
			DateTime standardTime = new DateTime(time.Ticks + utcOffset.Ticks);
			DaylightTime daylightTimes = GetDaylightChanges(standardTime.Year);
			return standardTime + CalculateUtcOffset(standardTime + daylightTimes.Delta, daylightTimes);
		}
		/// <summary>
		/// Reads the rule from d, keeping its month and time of day. d.Day is used as the
		/// occurrence number, not as a day of the month.
		/// </summary>
		DateTime GetDayOfWeek(DateTime d, int year, DayOfWeek dayOfWeek) {
			return GetDayOfWeek(year, d.Month, dayOfWeek, d.Day, d.Hour, d.Minute, d.Second, d.Millisecond);
		}
		static DateTime GetDayOfWeek(int year, int month, DayOfWeek targetDayOfWeek, int numberOfDayOfWeek, int hour, int minute, int second, int millisecond) {
			DateTime dt;
			int totalDays;
			// Values 1 to 4 pick the nth occurrence; anything above 4 picks the last occurrence in
			// the month. If the 1st is a Wednesday (3) and the target is Sunday (0), -3 + 7 = 4,
			// and adding 7 for the second occurrence gives 11 days, landing on the 12th.
			if (numberOfDayOfWeek <= 4) {
				dt = new DateTime(year, month, 1, hour, minute, second, millisecond);
				int currentDayOfWeek = (int)dt.DayOfWeek;
				totalDays = (int)targetDayOfWeek - currentDayOfWeek;
				if (totalDays < 0)
					totalDays += 7;
				totalDays += 7 * (numberOfDayOfWeek - 1);
				if (totalDays > 0)
					dt = dt.AddDays(totalDays);
				return dt;
			}
			else {
				// Steps back from the last day of the month to the nearest target weekday on or
				// before it.
				dt = new DateTime(year, month, DateTime.DaysInMonth(year, month), hour, minute, second, millisecond);
				int currentDayOfWeek = (int)dt.DayOfWeek;
				totalDays = currentDayOfWeek - (int)targetDayOfWeek;
				if (totalDays < 0)
					totalDays += 7;
				if (totalDays > 0)
					dt = dt.AddDays(-totalDays);
				return dt;
			}
		}
		public override DaylightTime GetDaylightChanges(int year) {
			TimeSpan daylightDifference = standardBias - daylightBias;
			// With the default minimum dates (month 1, day 1) and Sunday weekdays, both edges are
			// the first Sunday of January at midnight. Start then equals end, so no daylight
			// offset applies.
			DateTime start = GetDayOfWeek(daylightDate, year, daylightDayOfWeek);
			DateTime end = GetDayOfWeek(standardDate, year, standardDayOfWeek);
			return new DaylightTime(start, end, daylightDifference);
		}

		/// <summary>
		/// Builds the Greenwich preset. Its equal minimum dates mean its -1 h daylight bias never
		/// takes effect.
		/// </summary>
		internal static SchedulerTimeZone CreateGreenwichTimeZone() {
			SchedulerTimeZone greenwichTimeZone = new SchedulerTimeZone();
			greenwichTimeZone.standardName = "Greenwich Standard Time";
			greenwichTimeZone.daylightName = "Greenwich Daylight Time";
			greenwichTimeZone.displayName = "(GMT) Casablanca, Monrovia";
			greenwichTimeZone.utcOffset = TimeSpan.Zero;
			greenwichTimeZone.standardBias = TimeSpan.Zero;
			greenwichTimeZone.daylightBias = TimeSpan.FromHours (-1);
			greenwichTimeZone.standardDate = DateTime.MinValue;
			greenwichTimeZone.daylightDate = DateTime.MinValue;
			greenwichTimeZone.standardDayOfWeek = DayOfWeek.Sunday;
			greenwichTimeZone.daylightDayOfWeek = DayOfWeek.Sunday;
			greenwichTimeZone.id = TimeZoneId.Greenwich;

			return greenwichTimeZone;
		}
	}
}
