/*
 * Shows a recipe's ingredient weights scaled to a list of target batch weights in a read-only
 * grid, one column per target. On load, the target list is read from the weight-list file, one
 * weight per line, or else filled with ten defaults from 1000 to 10000 g. ReadOnlyRefresh then
 * builds the grid from that list. Adding and removing targets both edit the shared gridColumns
 * list and rebuild the grid. The list is written back to the same file when the form closes, so
 * changes carry over to the next opening.
 */
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class WeightGridForm : Form
    {
        /// <summary>
        /// Target total weights in grams. Each entry becomes one grid column after the two fixed
        /// ones, and the menu in btnSettings_MouseDown refers to entries by their position here.
        /// </summary>
        List<double> gridColumns = new List<double>();
        Recipe? recipe;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.DataGridView dataGridView;
        private DataGridViewTextBoxColumn Column1;
        private Button btnExport;
        private Button btnRefresh;
        private Button btnSettings;
        private Button btnColumnSettings;

        public WeightGridForm(Recipe r)
        {
            InitializeComponent();
            Translator.TranslateControl(this);

            recipe = r;
            // DoubleBuffered is not public on DataGridView, so it is switched on through
            // reflection.
            var propertyInfo = dataGridView.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance
            | BindingFlags.NonPublic);
            propertyInfo.SetValue(dataGridView, true, null);
            Text = r.Name;
        }

        [Obsolete]
        public static void Apply(Recipe2 r)
        {
        }

        /// <summary>
        /// Shows the form modally and disposes it afterwards; the FormClosing handler saves the
        /// target list before that.
        /// </summary>
        public static void Apply(Recipe r)
        {
            using (WeightGridForm form = new WeightGridForm(r))
            {
                form.ShowDialog();
            }
        }

        private void WeightGridForm_Load(object sender, EventArgs e)
        {
            ReadGridColumns();
            ReadOnlyRefresh();
        }

        /// <summary>
        /// Appends to gridColumns rather than replacing it, so it relies on running once, at load.
        /// An existing but empty file yields no target columns, leaving only the name and weight
        /// columns.
        /// </summary>
        private void ReadGridColumns()
        {
            var file = ICEAPI.WeightListFileName();

            if (!File.Exists(file))
            {
                gridColumns.Add(1000);
                gridColumns.Add(2000);
                gridColumns.Add(3000);
                gridColumns.Add(4000);
                gridColumns.Add(5000);
                gridColumns.Add(6000);
                gridColumns.Add(7000);
                gridColumns.Add(8000);
                gridColumns.Add(9000);
                gridColumns.Add(10000);
            }
            else
            {
                var lines = File.ReadAllLines(file);
                foreach (var line in lines)
                {
                    // Each line is parsed with the same ICEAPI.GetWeight used for typed weights
                    // elsewhere.
                    var v = ICEAPI.GetWeight(line);
                    gridColumns.Add(v);
                }
            }
        }

        /// <summary>
        /// Writes one value per line with the invariant culture so that ReadGridColumns can read it
        /// back on the next opening.
        /// </summary>
        void WriteGridColumns()
        {
            var s = new System.Text.StringBuilder();
            foreach (double c in gridColumns)
                s.AppendLine(c.ToString("R\0", CultureInfo.InvariantCulture));
            File.WriteAllText(ICEAPI.WeightListFileName(), s.ToString());
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            panelBottom.Focus();

            string fn = ICEAPI.ExcelFileName();
            // Yes goes to the CSV save dialog, No writes an Excel file under the default name and
            // opens it, and Cancel does nothing; No is the default button.
            var dlgRes = MessageBox.Show(LTF.SaveToFileQ, LTF.Save, MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (dlgRes == DialogResult.Cancel)
                return;
            else if (dlgRes == DialogResult.No)
            {
                fn = fn + ".xlsx";
                // The exported file is opened only when ExportToExcel reports success.
                if (ICEAPI.ExportToExcel(recipe.Name, dataGridView, fn))
                    ICEAPI.ProcessStart(fn, "");
            }
            else
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.FileName = recipe.Name + ".csv";
                saveFileDialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    ICEAPI.ExportToCSV(dataGridView, saveFileDialog.FileName);
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            panelBottom.Focus();
            // Hands the grid to ICEAPI instead of rebuilding it through ReadOnlyRefresh.
            ICEAPI.Refresh(recipe.Name, dataGridView);
        }

        private void MixWeightForm_FormClosing(object? sender, FormClosingEventArgs e)
        {
            // Runs on every close, however the form is closed.
            WriteGridColumns();
        }

        private void MixWeightForm_HelpButtonClicked(object? sender, System.ComponentModel.CancelEventArgs e)
        {
            // Setting Cancel stops the default help-cursor mode, and the help page is opened
            // instead.
            e.Cancel = true;
            ICEAPI.ProcessStart(@"https://www.mixcalc.example/MixCalculator/UserGridForm", "");
        }

        private void btnColumnSettings_Click(object sender, EventArgs e)
        {
            panelBottom.Focus();

            // 1000 is the value preset in the prompt; if the prompt is cancelled, the list is left
            // unchanged.
            double rb = 1000;
            if (!InputStringForm.GetDouble(LTF.Weight, ref rb))
                return;

            gridColumns.Add(rb);
            // Keeps the target columns in ascending order. Duplicates are not filtered, so adding
            // an existing weight gives two identical columns.
            gridColumns.Sort();
            ReadOnlyRefresh();
        }

        /// <summary>
        /// Rebuilds the grid from scratch: column 0 holds the name, column 1 the recipe's own
        /// weight, and then one column per gridColumns entry in list order, so an entry's cell
        /// index is 2 plus its position.
        /// </summary>
        private void ReadOnlyRefresh()
        {
            dataGridView.Rows.Clear();
            dataGridView.Columns.Clear();
            dataGridView.Columns.Add("Name", LTF.Name);
            dataGridView.Columns.Add("BoughtWeight", LTF.Weight + " (g)");

            foreach (var p in gridColumns)
            {
                dataGridView.Columns.Add("col" + p.ToString("R\0"), LTF.Weight + " (g)");
            }

            // Uses a space for digit grouping and a dot for decimals, whatever the current
            // culture.
            var itemFormat = new NumberFormatInfo();
            itemFormat.NumberGroupSeparator = " ";
            itemFormat.NumberDecimalSeparator = ".";

            foreach (var ingr in recipe.Ingredients)
            {
                var iIndex = dataGridView.Rows.Add();
                dataGridView.Rows[iIndex].Cells[0].Value = ingr.Name;
                dataGridView.Rows[iIndex].Cells[1].Value = ingr.WeightStr;

                int colIndex = 2;
                foreach (var g in gridColumns)
                {
                    // Example: with a mix weight of 2500 g and a target of 5000 g, the ratio is 2,
                    // so a 300 g ingredient shows 600.
                    double ratio = g / recipe.IMix.Weight;

                    var c1 = dataGridView.Rows[iIndex].Cells[colIndex];
                    c1.Value = (ingr.Weight * ratio).ToString("R\0", itemFormat);
                    colIndex++;
                }
            }

            // Total
            {
                // The Total row shows the mix weight and each target value itself instead of
                // summing the column.
                var iIndex = dataGridView.Rows.Add();
                dataGridView.Rows[iIndex].Cells[0].Value = LTF.Total;
                dataGridView.Rows[iIndex].Cells[1].Value = recipe.IMix.WeightStr;
                {
                    int colIndex = 2;
                    foreach (var g in gridColumns)
                    {
                        dataGridView.Rows[iIndex].Cells[colIndex].Value = g.ToString("R\0", itemFormat);
                        colIndex++;
                    }
                }

                // With sorting turned off, the ingredient rows followed by Total stay in order.
                // Auto-size is set to None and AutoResizeColumns then sizes the columns once to
                // their current content.
                foreach (DataGridViewColumn col in dataGridView.Columns)
                {
                    col.SortMode = DataGridViewColumnSortMode.NotSortable;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                }

                dataGridView.AutoResizeColumns();
            }
        }

        /// <summary>
        /// Opens a fresh menu on each press, listing the current target weights; clicking one
        /// removes it.
        /// </summary>
        private void btnSettings_MouseDown(object sender, MouseEventArgs e)
        {
            var itemFormat = new NumberFormatInfo();
            itemFormat.NumberGroupSeparator = " ";
            itemFormat.NumberDecimalSeparator = ".";

            panelBottom.Focus();

            var menu = new ContextMenuStrip();
            menu.ShowCheckMargin = false;
            menu.ShowImageMargin = false;

            for (int i = 0; i < gridColumns.Count; i++)
            {
                var col = gridColumns[i];

                var it = new ToolStripMenuItem(col.ToString("R\0", itemFormat),
                    null, new EventHandler(onItemClick));
                // The Tag stores the list index. It stays valid because the menu is rebuilt from
                // the current list every time.
                it.Tag = i;
                menu.Items.Add(it);
            }

            menu.Show(btnSettings, new Point(0, btnSettings.Height), ToolStripDropDownDirection.Default);

            void onItemClick(object? sender, EventArgs e)
            {
                var item = sender as ToolStripMenuItem;
                if (item == null)
                    return;
                var index = (int)item.Tag;
                gridColumns.RemoveAt(index);
                ReadOnlyRefresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. Column1 is only a placeholder, because ReadOnlyRefresh
        /// clears all columns at load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WeightGridForm));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.btnSettings = new Button();
            this.btnColumnSettings = new Button();
            this.btnRefresh = new Button();
            this.btnExport = new Button();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.dataGridView).BeginInit();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.btnSettings);
            this.panelBottom.Controls.Add(this.btnColumnSettings);
            this.panelBottom.Controls.Add(this.btnRefresh);
            this.panelBottom.Controls.Add(this.btnExport);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // btnSettings
            // 
            resources.ApplyResources(this.btnSettings, "btnSettings");
            this.btnSettings.FlatAppearance.BorderSize = 0;
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.MouseDown += new MouseEventHandler(this.btnSettings_MouseDown);
            // 
            // btnColumnSettings
            // 
            resources.ApplyResources(this.btnColumnSettings, "btnColumnSettings");
            this.btnColumnSettings.FlatAppearance.BorderSize = 0;
            this.btnColumnSettings.Name = "btnColumnSettings";
            this.btnColumnSettings.UseVisualStyleBackColor = true;
            this.btnColumnSettings.Click += new EventHandler(this.btnColumnSettings_Click);
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.FlatAppearance.BorderSize = 0;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // btnExport
            // 
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.Name = "btnExport";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            this.dataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.Azure;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = Color.Azure;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[] { this.Column1 });
            this.dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridView.EnableHeadersVisualStyles = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.ShowEditingIcon = false;
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // WeightGridForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.panelBottom);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WeightGridForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MixWeightForm_HelpButtonClicked);
            this.FormClosing += new FormClosingEventHandler(this.MixWeightForm_FormClosing);
            this.Load += new EventHandler(this.WeightGridForm_Load);
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.dataGridView).EndInit();
            this.ResumeLayout(false);
        }
    }
}
