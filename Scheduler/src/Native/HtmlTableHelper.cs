#region Using Directives

using System;
using System.Web.UI.WebControls;

#endregion

namespace DevExpress.XtraScheduler.Native {
	public class HtmlTableHelper {
		/// <summary>
		/// A non-breaking space keeps an empty cell drawn with its borders.
		/// </summary>
		public static void SetEmptyContent(TableCell cell) {
			cell.Text = "&nbsp;";
		}
	}
}
