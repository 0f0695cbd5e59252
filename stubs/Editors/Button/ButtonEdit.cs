// Stands in for the outside editors library's button edit: a text box with a button at its right end that
// raises ButtonClick.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls {
	public class ButtonPressedEventArgs : EventArgs {
	}
	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

namespace DevExpress.XtraEditors {
	public class ButtonEdit : Control {
		TextBox textBox = new TextBox();
		Button button = new Button();
		public event ButtonPressedEventHandler ButtonClick;
		public ButtonEdit() {
			textBox.Dock = DockStyle.Fill;
			button.Text = "...";
			button.Width = 24;
			// A smaller font, so the caption fits the text box's height.
			button.Font = new Font(button.Font.FontFamily, 7);
			button.Dock = DockStyle.Right;
			button.Click += delegate { OnButtonClick(new ButtonPressedEventArgs()); };
			Controls.Add(textBox);
			Controls.Add(button);
			Height = textBox.PreferredHeight;
		}
		public override string Text {
			get { return textBox.Text; }
			set { textBox.Text = value; }
		}
		protected virtual void OnButtonClick(ButtonPressedEventArgs e) {
			if (ButtonClick != null)
				ButtonClick(this, e);
		}
	}
}
