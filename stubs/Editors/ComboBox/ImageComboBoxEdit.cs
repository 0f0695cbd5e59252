// Stands in for the outside editors library's image combo box editor: a drop-down list of its Properties' items,
// each drawn with its image and description; EditValue is the value of the selected item.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors {
	public class ImageComboBoxEdit : ComboBox {
		RepositoryItemImageComboBox properties;
		object editValue;
		int updateCount;
		public ImageComboBoxEdit() {
			DropDownStyle = ComboBoxStyle.DropDownList;
			DrawMode = DrawMode.OwnerDrawFixed;
			properties = EditorRegistrationInfo.CreateRepositoryItem(EditorTypeName);
			properties.Items.CollectionChanged += delegate { if (updateCount == 0) SyncItems(); };
			properties.SmallImagesChanged += delegate { Invalidate(); };
			SyncItems();
		}
		public virtual string EditorTypeName { get { return "ImageComboBoxEdit"; } }
		public RepositoryItemImageComboBox Properties { get { return properties; } }
		public virtual object EditValue {
			get { return editValue; }
			set {
				editValue = value;
				SelectedIndex = properties.Items.IndexOfValue(value);
			}
		}
		public new void BeginUpdate() {
			updateCount++;
			base.BeginUpdate();
		}
		public new void EndUpdate() {
			if (--updateCount == 0)
				SyncItems();
			base.EndUpdate();
		}
		void SyncItems() {
			Items.Clear();
			foreach (ImageComboBoxItem item in properties.Items)
				Items.Add(item);
			SelectedIndex = properties.Items.IndexOfValue(editValue);
		}
		protected override void OnSelectedIndexChanged(EventArgs e) {
			if (SelectedIndex >= 0)
				editValue = ((ImageComboBoxItem)Items[SelectedIndex]).Value;
			base.OnSelectedIndexChanged(e);
		}
		protected override void OnDrawItem(DrawItemEventArgs e) {
			e.DrawBackground();
			if (e.Index < 0 || e.Index >= Items.Count)
				return;
			ImageComboBoxItem item = (ImageComboBoxItem)Items[e.Index];
			Rectangle r = e.Bounds;
			ImageList images = properties.SmallImages;
			if (images != null && item.ImageIndex >= 0 && item.ImageIndex < images.Images.Count) {
				images.Draw(e.Graphics, r.X + 1, r.Y + (r.Height - images.ImageSize.Height) / 2, item.ImageIndex);
				r.X += images.ImageSize.Width + 4;
				r.Width -= images.ImageSize.Width + 4;
			}
			TextRenderer.DrawText(e.Graphics, item.Description, e.Font, r, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
			e.DrawFocusRectangle();
		}
	}
}
