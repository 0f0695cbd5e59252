// Stands in for the outside editors library's navigator view infos: where each button of a bar
// lies, and the across layout of the buttons.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.XtraEditors.ViewInfo {
	public class NavigatorObjectViewInfo {
		public NavigatorObjectViewInfo(NavigatorButtonBase button) { Button = button; }
		public NavigatorButtonBase Button { get; private set; }
		// room for a glyph and the button's frame
		public Size MinSize { get { return new Size(20, 20); } }
		public Rectangle Bounds { get; set; }
	}

	public class NavigatorObjectViewInfoCollection : List<NavigatorObjectViewInfo> { }

	public class NavigatorButtonsViewInfo {
		NavigatorButtonsBase buttons;
		NavigatorObjectViewInfoCollection viewInfos = new NavigatorObjectViewInfoCollection();
		public NavigatorButtonsViewInfo(NavigatorButtonsBase buttons) { this.buttons = buttons; }
		public NavigatorButtonsBase Buttons { get { return buttons; } }
		public Rectangle Bounds { get; set; }
		// the buttons as last laid out, in order
		public NavigatorObjectViewInfoCollection ViewInfos { get { return viewInfos; } }

		// lays the buttons side by side over the full height, sharing the width beyond their minimum
		public virtual void CheckSize(ref Size size) {
			Clear();
			NavigatorObjectViewInfoCollection items = new NavigatorObjectViewInfoCollection();
			int minWidth = 0, minHeight = 0;
			foreach (NavigatorButtonBase button in CreateButtonList())
				AddButtonViewInfo(button, items, ref minWidth, ref minHeight);
			size = new Size(Math.Max(size.Width, minWidth), Math.Max(size.Height, minHeight));
			int extra = size.Width - minWidth, x = Bounds.X;
			for (int i = 0; i < items.Count; i++) {
				int width = items[i].MinSize.Width + extra / items.Count + (i < extra % items.Count ? 1 : 0);
				items[i].Bounds = new Rectangle(x, Bounds.Y, width, size.Height);
				x += width;
			}
		}
		protected virtual void ApplyViewInfoMinSize(NavigatorObjectViewInfo viewInfo, ref int minWidth, ref int minHeight) {
			minWidth += viewInfo.MinSize.Width;
			minHeight = Math.Max(minHeight, viewInfo.MinSize.Height);
		}
		protected void Clear() { viewInfos.Clear(); }
		protected ArrayList CreateButtonList() { return new ArrayList(buttons.ButtonCollection); }
		protected void AddButtonViewInfo(NavigatorButtonBase button, NavigatorObjectViewInfoCollection items, ref int minWidth, ref int minHeight) {
			NavigatorObjectViewInfo viewInfo = new NavigatorObjectViewInfo(button);
			items.Add(viewInfo);
			viewInfos.Add(viewInfo);
			ApplyViewInfoMinSize(viewInfo, ref minWidth, ref minHeight);
		}
		public NavigatorButtonBase ButtonAt(Point point) {
			foreach (NavigatorObjectViewInfo viewInfo in viewInfos)
				if (viewInfo.Bounds.Contains(point)) return viewInfo.Button;
			return null;
		}
	}
}
