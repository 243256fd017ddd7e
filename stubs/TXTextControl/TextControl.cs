// Stands in for TX Text Control's TextControl (commercial, not available): a RichTextBox whose text loads and saves as RTF.
// Partial: the Report3 parts (Load from a .docx file, LoadSettings, DocumentServer) go in further files of this class.
using System;
using System.Windows.Forms;
using TXTextControl.Windows.Forms.Ribbon;

namespace TXTextControl
{
    public enum StringStreamType { RichTextFormat }

    public partial class TextControl : RichTextBox
    {
        Ribbon ribbon;
        StatusBar statusBar;

        public string FormattingPrinter { get; set; }
        public string[] UserNames { get; set; }

        public Ribbon Ribbon
        {
            get => ribbon;
            set { ribbon = value; if (value != null) value.TextControl = this; }
        }

        public StatusBar StatusBar
        {
            get => statusBar;
            set { statusBar = value; ShowPosition(); }
        }

        public void Load(string text, StringStreamType type)
        {
            if (string.IsNullOrEmpty(text))
                Clear();
            else
                Rtf = text;
            ShowPosition();
        }

        public void Save(out string text, StringStreamType type) => text = Rtf;

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            ShowPosition();
        }

        void ShowPosition()
        {
            if (statusBar == null)
                return;
            int line = GetLineFromCharIndex(SelectionStart);
            statusBar.Text = "Line " + (line + 1) + ", Column " + (SelectionStart - GetFirstCharIndexFromLine(line) + 1) + ", Zoom " + Math.Round(ZoomFactor * 100) + " %";
        }
    }

    // the line under the text that shows where the cursor is
    public partial class StatusBar : Label
    {
        public StatusBar()
        {
            TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        }
    }
}
