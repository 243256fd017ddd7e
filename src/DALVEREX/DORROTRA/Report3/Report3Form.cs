/*
 * A report window around a TX Text Control editor. MakeReport loads the Word template and, when
 * EditTemplate is set, mail-merges MainDataSet into it using the per-column formats in
 * fieldformat. It then applies the table formats stored in the template. Show builds the report
 * before the window appears, and OnLoad then saves, prints or closes it as the flags ask. The
 * toolbar's table and field menus are rebuilt on each MakeReport, and choosing an entry edits a
 * format and rebuilds the report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TXTextControl;
using TXTextControl.DocumentServer;

namespace DALVEREX.DORROTRA.Report3
{
    // The report window: loads the Word template, fills its merge fields and tables from MainDataSet (EditTemplate, set from
    // RunReport3.Apply's runreport; otherwise the template is shown unfilled), formats its tables, saves/prints the result.
    public class Report3Form : Form
    {
        public string TemplateFile = "", ResultFileName = "", ReportName = "";
        public DataSet MainDataSet = new DataSet(), MainDataSetBeforeScript;
        /// <summary>
        /// Formats are keyed by table name, then by column name. MakeReport adds an automatic
        /// format for each dataset column that has none.
        /// </summary>
        public Dictionary<string, Dictionary<string, MergeFieldFormat>> fieldformat = new Dictionary<string, Dictionary<string, MergeFieldFormat>>();
        public bool AutoPrint, EditTemplate = true, SilentMode, AutoSave, QuitAfterScript;

        /// <summary>
        /// Read-only, so the user cannot type into the report.
        /// </summary>
        readonly TextControl textControl1 = new TextControl { Dock = DockStyle.Fill, ReadOnly = true };
        readonly ToolStripDropDownButton tableButton = new ToolStripDropDownButton("Table format");
        readonly ToolStripDropDownButton fieldButton = new ToolStripDropDownButton("Field format");

        public Report3Form()
        {
            var bar = new ToolStrip();
            bar.Items.Add("Save as...", null, (s, e) =>
            {
                using (var d = new SaveFileDialog { Filter = "Word document|*.docx", FileName = ResultFileName })
                    if (d.ShowDialog() == DialogResult.OK)
                        textControl1.Save(d.FileName, StreamType.MSWord);
            });
            bar.Items.Add("Print", null, (s, e) => textControl1.Print(ReportName));
            bar.Items.Add(tableButton);
            bar.Items.Add(fieldButton);
            bar.Items.Add("Data", null, (s, e) => DBPropForm.Apply(MainDataSet));
            Controls.Add(textControl1);
            Controls.Add(bar);
            Size = new System.Drawing.Size(900, 700);
        }

        // runs a report script (IronPython); the script reaches the data and this window through `icc` (ICCPyAPI)
        public void RunScript(string script)
        {
            // Each call creates a fresh engine and scope, so no script variables carry over
            // between calls. Errors the script raises reach the caller.
            var engine = IronPython.Hosting.Python.CreateEngine();
            var scope = engine.CreateScope();
            scope.SetVariable("icc", new ICCPyAPI(MainDataSet, this));
            engine.Execute(script, scope);
        }

        // builds the report before showing it, so that a template that can't be read is reported to the caller
        public new void Show()
        {
            Text = ReportName;
            MakeReport();
            base.Show();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (AutoSave)
                textControl1.Save(ResultFileName, StreamType.MSWord);
            if (AutoPrint)
                textControl1.Print(ReportName);
            // BeginInvoke posts Close to run after loading finishes, which is after the save and
            // print above.
            if (SilentMode)
                BeginInvoke(new Action(Close));
        }

        public void MakeReport()
        {
            // The template is reloaded on every call, so each rebuild starts from the unfilled
            // template and merges and formats are not applied twice.
            textControl1.Load(TemplateFile, StreamType.MSWord, new LoadSettings());
            if (EditTemplate)
            {
                foreach (DataTable t in MainDataSet.Tables)
                    foreach (DataColumn c in t.Columns)
                    {
                        if (!fieldformat.ContainsKey(t.TableName))
                            fieldformat[t.TableName] = new Dictionary<string, MergeFieldFormat>();
                        // Existing non-null formats are kept. Missing or null ones get an
                        // automatic format for the column's data type.
                        if (!fieldformat[t.TableName].TryGetValue(c.ColumnName, out var f) || f == null)
                            fieldformat[t.TableName][c.ColumnName] = MergeFieldFormat.AsAuto(c.DataType);
                    }
                var mm = new MailMerge { TextComponent = textControl1 };
                // Each merged field takes the format that Format finds for its name, if there is
                // one.
                mm.FieldMerging += (s, f) => Format(f.Name)?.Set(f);
                mm.Merge(MainDataSet);
            }
            var tables = textControl1.Tables;
            // Only tables whose description starts with the tag carry a stored format.
            foreach (var t in tables)
                if (t.Description?.StartsWith(TableFormat.Tag) == true)
                    TableFormat.Load(t.Description).Apply(t);

            tableButton.DropDownItems.Clear();
            for (int i = 0; i < tables.Count; i++)
            {
                // Each pass makes its own copy of i. Without it, every lambda would capture the
                // single loop variable, and every menu item would open table tables.Count.
                int n = i;
                tableButton.DropDownItems.Add("Table " + (i + 1), null, (s, e) => FormatTable(n));
            }
            fieldButton.DropDownItems.Clear();
            foreach (var t in fieldformat)
                foreach (var c in t.Value.Keys)
                {
                    string name = t.Key + "." + c;
                    fieldButton.DropDownItems.Add(name, null, (s, e) => EditField(name));
                }
        }

        MergeFieldFormat Format(string name)
        {
            // Example: Orders.Total gives table Orders and column Total. A name without a dot
            // gives a null table and the whole name as column, and the first match in
            // fieldformat's enumeration is used.
            int dot = name.IndexOf('.');
            string table = dot < 0 ? null : name.Substring(0, dot), column = name.Substring(dot + 1);
            foreach (var t in fieldformat)
                if ((table == null || t.Key == table) && t.Value.TryGetValue(column, out var f) && f != null)
                    return f;
            return null;
        }

        void EditField(string name)
        {
            string table = name.Substring(0, name.IndexOf('.')), column = name.Substring(table.Length + 1);
            var t = MainDataSet.Tables[table];
            // The first row's value serves as the dialog's sample, or null when the table, the
            // column or any rows are missing.
            object val = t != null && t.Columns.Contains(column) && t.Rows.Count > 0 ? t.Rows[0][column] : null;
            if (FieldPropertiesForm.Edit(name, fieldformat[table][column], val))
                MakeReport();
        }

        // chooses a standard format for table i of the template and keeps it in the template (the table's description)
        void FormatTable(int i)
        {
            // Works on a separate copy of the template rather than the merged document, so the
            // chosen format is saved into the template file.
            using (var tpl = new TextControl())
            {
                tpl.Load(TemplateFile, StreamType.MSWord, new LoadSettings());
                var t = tpl.Tables[i];
                var cur = t.Description?.StartsWith(TableFormat.Tag) == true ? TableFormat.Load(t.Description) : null;
                using (var frm = new SelectStandardTableForm(cur, SelectStandardTableForm.LoadStandardFormats().ToDictionary(f => f.Name)))
                {
                    if (frm.ShowDialog(this) != DialogResult.OK)
                        return;
                    // Removing or resetting clears the description, so MakeReport no longer
                    // formats that table.
                    t.Description = frm.RemoveFormat || frm.ResetTable ? "" : frm.Current.Save();
                }
                tpl.Save(TemplateFile, StreamType.MSWord);
            }
            MakeReport();
        }
    }
}
