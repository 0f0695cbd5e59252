// Stands in for the outside editors library's image combo box items: a description, a value and an image index.
using System;
using System.Collections;

namespace DevExpress.XtraEditors.Controls {
	public class ImageComboBoxItem {
		string description;
		object value;
		int imageIndex;
		public ImageComboBoxItem(string description, object value, int imageIndex) {
			this.description = description;
			this.value = value;
			this.imageIndex = imageIndex;
		}
		public string Description { get { return description; } }
		public object Value { get { return value; } }
		public int ImageIndex { get { return imageIndex; } }
		public override string ToString() { return description; }
	}
	public class ImageComboBoxItemCollection : CollectionBase {
		public event EventHandler CollectionChanged;
		public ImageComboBoxItem this[int index] { get { return (ImageComboBoxItem)List[index]; } }
		public int Add(ImageComboBoxItem item) { return List.Add(item); }
		// Index of the first item holding the value, or -1.
		public int IndexOfValue(object value) {
			for (int i = 0; i < Count; i++)
				if (Equals(this[i].Value, value))
					return i;
			return -1;
		}
		protected override void OnInsertComplete(int index, object value) { RaiseChanged(); }
		protected override void OnRemoveComplete(int index, object value) { RaiseChanged(); }
		protected override void OnSetComplete(int index, object oldValue, object newValue) { RaiseChanged(); }
		protected override void OnClearComplete() { RaiseChanged(); }
		void RaiseChanged() {
			if (CollectionChanged != null)
				CollectionChanged(this, EventArgs.Empty);
		}
	}
}
