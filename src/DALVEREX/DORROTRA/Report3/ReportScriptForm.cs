/*
 * Reads a report script stored as a user-defined document property of a Word template. LoadScript
 * shows a borderless, minimized form modally. Its Shown handler loads the template into the TX
 * Text Control, copies the property into script and closes the form, after which ShowDialog
 * returns and LoadScript reads script before the form is disposed.
 */
using Veldevik.Editor;
using Veldevik.Syntax;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TXTextControl.DocumentServer.Fields;

namespace DALVEREX.DORROTRA.Report3
{
    public class ReportScriptForm : Form
    {
        private string _templatefile;
        private System.ComponentModel.IContainer components = null;
        private TXTextControl.TextControl textControl1;
        public string script = baa.bgt.E();
        public static string LoadScript(string TemplateFile)
        {
            using (ReportScriptForm frm = new ReportScriptForm(TemplateFile))
            {
                frm.WindowState = FormWindowState.Minimized;
                // Blocks until ReportScriptForm_Shown calls Close.
                frm.ShowDialog();
    
                return frm.script;
            }
        }
    
        public ReportScriptForm(string TemplateFile)
        {
            InitializeComponent();
            _templatefile = TemplateFile;
        }
    
        /// <summary>
        /// A missing file gives baa.bgt.E(); if several properties match the key baa.bgt.dW(), the
        /// last one enumerated wins.
        /// </summary>
        private string loadScriptFromTemplate(string templatefile)
        {
            string s = baa.bgt.E();
            if (!File.Exists(templatefile))
                return s;
            TXTextControl.LoadSettings ls = new TXTextControl.LoadSettings();
            // Loaded as MSWord whatever the file extension; Load fills ls with the document's
            // user-defined properties.
            textControl1.Load(templatefile, TXTextControl.StreamType.MSWord, ls);
            if (ls.UserDefinedDocumentProperties != null)
                foreach (DictionaryEntry ent in ls.UserDefinedDocumentProperties)
                {
                    if (ent.Key.ToString() == baa.bgt.dW())
                        s = ent.Value.ToString();
                }
            return s;
        }
        private void ReportScriptForm_Shown(object sender, System.EventArgs e)
        {
            script = loadScriptFromTemplate(_templatefile);
            Close();
        }
    
        private void textControl1_Click(object sender, System.EventArgs e)
        {
        
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textControl1 = new TXTextControl.TextControl();
            this.SuspendLayout();
            // 
            // textControl1
            // 
            this.textControl1.Dock = DockStyle.Fill;
            this.textControl1.Font = new Font(baa.bgt.ao(), 10F);
            this.textControl1.FormattingPrinter = baa.bgt.Eu();
            this.textControl1.Location = new Point(0, 0);
            this.textControl1.Name = baa.bgt.EV();
            this.textControl1.Size = new Size(924, 707);
            this.textControl1.TabIndex = 0;
            this.textControl1.Text = baa.bgt.EV();
            this.textControl1.UserNames = null;
            this.textControl1.Click += new System.EventHandler(this.textControl1_Click);
            // 
            // ReportScriptForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(924, 707);
            this.Controls.Add(this.textControl1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = baa.bgt.Fk();
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = baa.bgt.Fk();
            this.Shown += new System.EventHandler(this.ReportScriptForm_Shown);
            this.ResumeLayout(false);
        }
    }
}
