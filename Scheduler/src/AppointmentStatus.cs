/*
 * Statuses and labels are named colours that share a base holding a display name and a colour, and
 * that base paints a solid swatch of the colour. Two typed collections hold them, and through
 * NotificationCollection each raises CollectionChanged on every change.
 */
using System;
using System.Drawing;

namespace DevExpress.XtraScheduler {
	#region AppointmentColorObject
	/// <summary>
	/// A named colour that the editors show as a small image beside its name.
	/// </summary>
	public abstract class AppointmentColorObject {
		string displayName;
		Color color;
		protected AppointmentColorObject(string displayName, Color color) {
			this.displayName = displayName;
			this.color = color;
		}
		public string DisplayName { get { return displayName; } }
		public Color Color { get { return color; } }
		/// <summary>
		/// The whole bitmap is filled with the colour. The Graphics and the brush are disposed
		/// before returning, and the caller owns the bitmap.
		/// </summary>
		public Bitmap CreateBitmap(int width, int height) {
			Bitmap bitmap = new Bitmap(width, height);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			using (SolidBrush brush = new SolidBrush(color))
				graphics.FillRectangle(brush, 0, 0, width, height);
			return bitmap;
		}
	}
	#endregion
	#region AppointmentStatus
	public class AppointmentStatus : AppointmentColorObject {
		public AppointmentStatus(string displayName, Color color) : base(displayName, color) {
		}
	}
	#endregion
	#region AppointmentLabel
	public class AppointmentLabel : AppointmentColorObject {
		public AppointmentLabel(string displayName, Color color) : base(displayName, color) {
		}
	}
	#endregion
	#region AppointmentStatusCollection
	public class AppointmentStatusCollection : NotificationCollection {
		public AppointmentStatus this[int index] { get { return (AppointmentStatus)List[index]; } }
		/// <summary>
		/// Returns the index of the new item, and CollectionChanged has already been raised by
		/// then.
		/// </summary>
		public int Add(AppointmentStatus status) {
			return List.Add(status);
		}
	}
	#endregion
	#region AppointmentLabelCollection
	public class AppointmentLabelCollection : NotificationCollection {
		public AppointmentLabel this[int index] { get { return (AppointmentLabel)List[index]; } }
		public int Add(AppointmentLabel label) {
			return List.Add(label);
		}
	}
	#endregion
}
