using System;
using System.Globalization;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraScheduler.UI {
	#region RepositoryItemAppointmentStatus
	public class RepositoryItemAppointmentStatus : RepositoryItemImageComboBox {
		public static void RegisterAppointmentStatusEdit() {
			// Registered under the editor class's name, so an editor of that name gets this
			// repository item.
			EditorRegistrationInfo.Register(typeof(AppointmentStatusEdit).Name, typeof(RepositoryItemAppointmentStatus));
		}
	}
	#endregion
	#region RepositoryItemAppointmentLabel
	public class RepositoryItemAppointmentLabel : RepositoryItemImageComboBox {
		public static void RegisterAppointmentLabelEdit() {
			EditorRegistrationInfo.Register(typeof(AppointmentLabelEdit).Name, typeof(RepositoryItemAppointmentLabel));
		}
	}
	#endregion
	#region RepositoryItemMonth
	public class RepositoryItemMonth : RepositoryItemImageComboBox {
		public RepositoryItemMonth() {
			DateTimeFormatInfo info = CultureInfo.CurrentCulture.DateTimeFormat;
			// Months 1 to 12 by their names in the current culture. Each item's value is the month
			// number, and -1 means no image.
			for (int month = 1; month <= 12; month++)
				Items.Add(new ImageComboBoxItem(info.GetMonthName(month), month, -1));
		}
		public static void RegisterMonthEdit() {
			EditorRegistrationInfo.Register(typeof(MonthEdit).Name, typeof(RepositoryItemMonth));
		}
	}
	#endregion
	#region RepositoryItemWeekOfMonth
	public class RepositoryItemWeekOfMonth : RepositoryItemImageComboBox {
		public RepositoryItemWeekOfMonth() {
			AddEnumItems(Items, typeof(WeekOfMonth));
		}
		// An item for each value of the enumeration, named as the value is.
		internal static void AddEnumItems(ImageComboBoxItemCollection items, Type enumType) {
			// Values come in numeric order, and combined flags are included. For WeekDays that
			// gives 1, 2, 4, 8, 16, 32, 62, 64, 65, 127.
			foreach (object value in Enum.GetValues(enumType))
				items.Add(new ImageComboBoxItem(value.ToString(), value, -1));
		}
		public static void RegisterWeekOfMonthEdit() {
			EditorRegistrationInfo.Register(typeof(WeekOfMonthEdit).Name, typeof(RepositoryItemWeekOfMonth));
		}
	}
	#endregion
	#region RepositoryItemDayOfWeek
	public class RepositoryItemDayOfWeek : RepositoryItemImageComboBox {
		public RepositoryItemDayOfWeek() {
			// Besides the single days, the items include the combined WeekendDays, WorkDays and
			// EveryDay.
			RepositoryItemWeekOfMonth.AddEnumItems(Items, typeof(WeekDays));
		}
		public static void RegisterWeekDaysEdit() {
			EditorRegistrationInfo.Register(typeof(WeekDaysEdit).Name, typeof(RepositoryItemDayOfWeek));
		}
	}
	#endregion
}
