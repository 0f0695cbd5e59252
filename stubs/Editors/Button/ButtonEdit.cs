// Stands in for the outside editors library's button edit: a text box with a button at its right end that
// raises ButtonClick.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls {
	public class ButtonPressedEventArgs : EventArgs {
	}
	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

namespace DevExpress.XtraEditors {
	public class ButtonEdit : TextBox {
		Button button = new Button();
		public event ButtonPressedEventHandler ButtonClick;
		public ButtonEdit() {
			button.Text = "...";
			button.Width = 22;
			button.Dock = DockStyle.Right;
			button.Cursor = Cursors.Default;
			button.Click += delegate { OnButtonClick(new ButtonPressedEventArgs()); };
			Controls.Add(button);
		}
		protected virtual void OnButtonClick(ButtonPressedEventArgs e) {
			if (ButtonClick != null)
				ButtonClick(this, e);
		}
	}
}
