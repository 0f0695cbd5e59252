// Stands in for the outside utility library's appearance object: a font and text measuring with it.
using System.Drawing;

namespace DevExpress.Utils {
	public class AppearanceObject {
		public Font Font { get; set; } = SystemFonts.DefaultFont;
		public SizeF CalcTextSize(Graphics g, string s, int width) { return g.MeasureString(s, Font, width); }
	}
}
