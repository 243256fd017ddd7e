/*
 * Shows a dictionary of tag/value pairs in a read-only two-column grid inside a modal dialog.
 * Apply builds the form and the constructor stores the dictionary, and the Load handler then fills
 * the rows, so the dictionary must be supplied before the form is shown. Double-clicking a row
 * copies its tag to the clipboard, and typing a character scrolls to the first tag that starts
 * with it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
namespace IceCreamCalculator
{
    /// <summary>
    /// Report tags form.
    /// </summary>
    public partial class ReportTagsForm : System.Windows.Forms.Form
    {
        Dictionary<string, string> tags;
        public ReportTagsForm(Dictionary<string,string> tags)
        {
            InitializeComponent();
            Translator.TranslateControl(this);
            // DoubleBuffered is a non-public property of the grid, so it can only be switched on
            // from outside through reflection.
            System.Reflection.PropertyInfo doubleBufferPropertyInfo = dataGridView.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            doubleBufferPropertyInfo.SetValue(dataGridView, true, null);
            // The dictionary is only stored here; rows are built later in the Load handler.
            this.tags = tags;
        }

        public static void Apply(Dictionary<string, string> tags)
        {
            using (ReportTagsForm rf = new ReportTagsForm(tags))
            {
                // Blocks until the dialog closes. The result is ignored, and the using block
                // disposes the form afterwards.
                rf.ShowDialog();
                return;
            }
        }

        private void ReportTagsForm_Load(object sender, EventArgs e)
        {
            // Clearing first means the grid holds only the dictionary's pairs, in its enumeration
            // order.
            dataGridView.Rows.Clear();
            foreach (KeyValuePair<string,string> kvp in tags)
            {
                // The next lines overwrite both cells explicitly, whatever Add put in them.
                int index = dataGridView.Rows.Add(kvp);
                dataGridView.Rows[index].Cells[0].Value=kvp.Key;
                dataGridView.Rows[index].Cells[0].Style.Font = new Font( dataGridView.DefaultCellStyle.Font, FontStyle.Bold);
                dataGridView.Rows[index].Cells[1].Value=kvp.Value;
            }
        }

        private void dataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e) //нажатие на ячейку произвольной строки при щелчке по таблице
        {
            // A double click on the column header gives RowIndex -1 and is ignored.
            if (e.RowIndex < 0) return;
            string text = dataGridView.Rows[e.RowIndex].Cells[0].Value.ToString();
            Clipboard.SetText(text);
            var messageForm=ICEAPI.ShowInfoMessage(text+"\n\n"+LTF.CopiedToClipoard, false);
            // The UI thread sleeps here, so the info message stays up for about half a second
            // before it is disposed.
            Thread.Sleep(500);
            messageForm.Dispose();
        }

        private void ReportTagsForm_HelpButtonClicked(object? sender, CancelEventArgs e)
        {
            // Cancelling stops the default help-cursor mode, and the help page opens instead.
            e.Cancel=true;
            ICEAPI.ProcessStart ("https://docs.example/help-start/calculator/?lang=en#view-rescale", "");
        }

        private void dataGridView_KeyPress(object sender, KeyPressEventArgs e) //перемещение по таблице нажатием на клавишу
        {
            // Both sides are upper-cased invariantly, so matching ignores case. This only scrolls
            // and does not change the selection. When no tag matches, nothing happens.
            string ch = e.KeyChar.ToString().ToUpperInvariant();
            foreach (DataGridViewRow row in dataGridView.Rows)
                if ((row.Cells[0].Value.ToString()).ToUpperInvariant().StartsWith(ch))
                {
                    dataGridView.FirstDisplayedScrollingRowIndex = row.Index;
                    break;
                }
        }
    }
}
