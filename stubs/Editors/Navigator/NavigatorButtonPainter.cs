// Stands in for the outside editors library's navigator button painting: a button frame and its
// glyph, drawn in code from the helper's DefaultIndex.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing {
	public static class NavigatorButtonPainter {
		// indexes from 13 on are the first 13 glyphs turned to point up and down
		const int VerticalIndex = 13;
		// glyph outlines, as (along, across) pairs pointing forward: an arrow, a page, an arrow to a bar
		static readonly int[][][] shapes = {
			new[] { new[] { -2, -4, 2, 0, -2, 4 } },
			new[] { new[] { -4, -4, 0, 0, -4, 4 }, new[] { 0, -4, 4, 0, 0, 4 } },
			new[] { new[] { -3, -4, 1, 0, -3, 4 }, new[] { 2, -4, 4, -4, 4, 4, 2, 4 } } };

		public static void Draw(Graphics g, NavigatorObjectViewInfo info) {
			Rectangle r = info.Bounds;
			ControlPaint.DrawButton(g, r, info.Button.State ? ButtonState.Normal : ButtonState.Inactive);
			int index = info.Button.Helper.DefaultIndex, kind = index % VerticalIndex;
			bool down = index >= VerticalIndex;
			int cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2;
			using (Brush brush = new SolidBrush(info.Button.State ? SystemColors.ControlText : SystemColors.GrayText)) {
				if (kind >= (int)NavigatorButtonType.Append) {
					g.FillRectangle(brush, cx - 4, cy - 1, 9, 2);
					if (kind == (int)NavigatorButtonType.Append) g.FillRectangle(brush, cx - 1, cy - 4, 2, 9);
					return;
				}
				// First, PrevPage and Prev point back, mirroring Last, NextPage and Next
				int dir = kind < (int)NavigatorButtonType.Next ? -1 : 1;
				foreach (int[] shape in shapes[dir < 0 ? 2 - kind : kind - 3]) {
					Point[] points = new Point[shape.Length / 2];
					for (int i = 0; i < points.Length; i++) {
						int along = shape[2 * i] * dir, across = shape[2 * i + 1];
						points[i] = down ? new Point(cx + across, cy + along) : new Point(cx + along, cy + across);
					}
					g.FillPolygon(brush, points);
				}
			}
		}
	}
}
