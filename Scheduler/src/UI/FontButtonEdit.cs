/*
 * Holds a chosen font and shows it as the editor text, formatted from a localized string with the
 * rounded point size and font name. Clicking any editor button opens a font dialog seeded with the
 * current font, and unless it is cancelled the dialog's font is assigned back. Assigning a
 * different font refreshes the text and raises SelectedFontChanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler.Localization;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraScheduler.UI {
    #region FontButtonEdit
    [ToolboxItem(false)]
    internal class FontButtonEdit : XtraEditors.ButtonEdit {
        Font selectedFont;
        EventHandler onSelectedFontChanged;
        public FontButtonEdit() {
            SubscribeEvents();
        }
        public event EventHandler SelectedFontChanged { add { onSelectedFontChanged += value; } remove { onSelectedFontChanged -= value; } }
        void RaiseSelectedFontChangedEvent() {
            if (onSelectedFontChanged != null)
                onSelectedFontChanged(this, new EventArgs());
        }
        public Font SelectedFont {
            get { return selectedFont; }
            set {
                // Reference comparison, so reassigning the same font skips the text update and the
                // event.
                if (selectedFont == value)
                    return;
                selectedFont = value;
                UpdateSelectedFont();
                RaiseSelectedFontChangedEvent();
            }
        }
        void SubscribeEvents() {
            ButtonClick +=new ButtonPressedEventHandler(btnClick);
        }
        void UnsubscribeEvents() {
            ButtonClick -= new ButtonPressedEventHandler(btnClick);
        }
        void UpdateSelectedFont() {
            // Adding 0.5 before truncation rounds to the nearest point: 8.25 gives 8, 9.75 gives
            // 10.
            int fontSize = (int)(SelectedFont.SizeInPoints + 0.5);
            Text = String.Format(SchedulerLocalizer.GetString(SchedulerStringId.PrintPageSetupFormatTabControlSizeAndFontName), fontSize, SelectedFont.Name);
        }
        void btnClick(Object sender, ButtonPressedEventArgs e) {
            FontDialog dlg = new FontDialog();
            dlg.Font = SelectedFont;
            DialogResult dr = dlg.ShowDialog();
            // Only Cancel discards the choice; any other result applies dlg.Font.
            if (dr == DialogResult.Cancel) {
                dlg.Dispose();
                return;
            }
            // Assigning through the property updates the text and raises the change event.
            SelectedFont = dlg.Font;
            dlg.Dispose();
        }
    }
    #endregion
}
