// Stands in for the outside editors library's image combo box settings and its editor registration table
// (editor type name to the settings type an editor of that name gets as its Properties).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemImageComboBox {
		ImageComboBoxItemCollection items = new ImageComboBoxItemCollection();
		ImageList smallImages;
		public event EventHandler SmallImagesChanged;
		public ImageComboBoxItemCollection Items { get { return items; } }
		public ImageList SmallImages {
			get { return smallImages; }
			set {
				smallImages = value;
				if (SmallImagesChanged != null)
					SmallImagesChanged(this, EventArgs.Empty);
			}
		}
	}
	public static class EditorRegistrationInfo {
		static readonly Dictionary<string, Type> items = new Dictionary<string, Type>();
		static EditorRegistrationInfo() {
			Register("ImageComboBoxEdit", typeof(RepositoryItemImageComboBox));
		}
		public static void Register(string editorTypeName, Type repositoryItemType) {
			lock (items)
				items[editorTypeName] = repositoryItemType;
		}
		public static RepositoryItemImageComboBox CreateRepositoryItem(string editorTypeName) {
			Type type;
			lock (items)
				type = items[editorTypeName];
			return (RepositoryItemImageComboBox)Activator.CreateInstance(type);
		}
	}
}
