/*
 * Lists the productions passed in, oldest first, each with the total weight of one ingredient in
 * its flattened recipe and its date. Each grid row keeps its Production in the first cell's Tag.
 * Double-clicking a row and the batch button both read the Production back from that Tag. The
 * batch button maps every stored batch to the recipe IDs it yields, gathers the batches for the
 * selected rows' recipes, and opens them as a sorted list of distinct IDs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class TrackProdForm : Form
    {
        private List<Production> prods;
        /// <summary>
        /// This is the ingredient ID whose weight is summed for each row.
        /// </summary>
        private int ingredientid = 0;

        private IContainer? components = null;
        private DataGridView dataGridView;
        private Label label;
        private Button closeButton;
        private DataGridViewTextBoxColumn nameColumn;
        private DataGridViewTextBoxColumn weightColumn;
        private DataGridViewTextBoxColumn dateColumn;
        private Button batchButton;

        public TrackProdForm(List<Production> prods, string caption, int ingredientid)
        {
            InitializeComponent();
            Translator.TranslateControl(this);
            this.prods = prods;
            label.Text = caption;
            this.ingredientid = ingredientid;
        }

        public static void Apply(List<Production> prods, string caption, int ingredientid)
        {
            using TrackProdForm form = new(prods, caption, ingredientid);
            form.ShowDialog();
        }

        private void TrackProdForm_Load(object? sender, EventArgs e)
        {
            dataGridView.Rows.Clear();
            // List.Sort reorders the caller's list in place, ascending by date.
            prods.Sort((a, b) => a.date.CompareTo(b.date));
            foreach (Production p in prods)
            {
                double w = CalcWeight(ingredientid, p);
                int idx = dataGridView.Rows.Add();
                dataGridView.Rows[idx].Cells[0].Value = p.Name;
                dataGridView.Rows[idx].Cells[0].ToolTipText = p.Info(false);
                // The weight uses one decimal and the invariant culture, so 12.345 becomes "12.3"
                // in every locale.
                dataGridView.Rows[idx].Cells[1].Value = w.ToString("0.0", CultureInfo.InvariantCulture);
                dataGridView.Rows[idx].Cells[2].Value = p.date.ToShortDateString();
                // The Production stored here is how the double-click and batch handlers find a
                // row's source object.
                dataGridView.Rows[idx].Cells[0].Tag = p;
                
            }
        }

        private double CalcWeight(int id, Production p)
        {
            Recipe r = p.GetRecipe(true);
            // The weight is summed only after Flatten, so it counts the ingredients as they appear
            // in the flattened recipe.
            r.Flatten();
            double w = 0.0;
            foreach (Ingredient i in r.Ingredients)
            {
                // Every matching entry is added, so entries of 100 and 50 give 150, and a recipe
                // without the ingredient gives 0.
                if (i.ID == id)
                    w += i.Weight;
            }
            return w;
        }

        private void dataGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void dataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A row index of -1 means the column header was double-clicked.
            if (e.RowIndex < 0)
                return;
            Production? p = (Production?)dataGridView.Rows[e.RowIndex].Cells[0].Tag;
            if (p == null)
                return;
            // The out flag is ignored, and the grid is not reloaded after the edit panel closes.
            EditProdPanel.Apply(p, Control.MousePosition, out bool dummy, true);
        }

        private void TrackProdForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            ICEAPI.ProcessStart(@"https://icecream.example/software/icecream/trackprod.html", String.Empty);
        }

        private void batchButton_Click(object sender, EventArgs e)
        {
            Form form = ICEAPI.ShowInfoMessage(LTF.Working + "...", false);
            List<int> batchIds = new List<int>();
            Dictionary<int, List<int>> recipeIdIngredBatchMap = new Dictionary<int, List<int>>();

            // A batch's DBID is added once per pair returned by FromBatchNr. The same ID can
            // therefore appear more than once under one recipe.
            foreach (var batch in Storage.Batches.Values)
            {
                foreach (KeyValuePair<Recipe, double> kvp in batch.FromBatchNr())
                {
                    Recipe r = kvp.Key;
                    if (!recipeIdIngredBatchMap.ContainsKey(r.ID))
                    {
                        recipeIdIngredBatchMap[r.ID] = new List<int>();
                    }
                    recipeIdIngredBatchMap[r.ID].Add(batch.DBID);
                }
            }

            // Only selected rows count, so with no selection BatchnrForm receives an empty list.
            foreach (DataGridViewRow row in dataGridView.SelectedRows)
            {
                Production? p = row.Cells[0].Tag as Production;
                if (p == null)
                    continue;

                if (recipeIdIngredBatchMap.ContainsKey(p.r.ID))
                {
                    batchIds.AddRange(recipeIdIngredBatchMap[p.r.ID]);
                }
            }
            // Remove duplicates
            batchIds.Sort();
            // Distinct keeps the first occurrence of each ID, so after the sort [7, 3, 7] becomes
            // [3, 7].
            batchIds = batchIds.Distinct().ToList();
            // The "working" message is closed before the batch dialog opens.
            form.Dispose();
            BatchnrForm.Apply(batchIds);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TrackProdForm));
            dataGridView = new DataGridView();
            nameColumn = new DataGridViewTextBoxColumn();
            weightColumn = new DataGridViewTextBoxColumn();
            dateColumn = new DataGridViewTextBoxColumn();
            label = new Label();
            closeButton = new Button();
            batchButton = new Button();
            ((ISupportInitialize)dataGridView).BeginInit();
            SuspendLayout();
            // 
            // dataGridView
            // 
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            dataGridView.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = Color.WhiteSmoke;
            dataGridView.AlternatingRowsDefaultCellStyle = alternatingStyle;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = Color.Azure;
            headerStyle.Font = new Font(Control.DefaultFont.FontFamily, 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            dataGridView.ColumnHeadersDefaultCellStyle = headerStyle;
            resources.ApplyResources(dataGridView, "dataGridView");
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridView.Columns.AddRange(new DataGridViewColumn[] { nameColumn, weightColumn, dateColumn });
            dataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            dataGridView.EnableHeadersVisualStyles = false;
            dataGridView.Name = "dataGridView";
            dataGridView.ReadOnly = true;
            dataGridView.RowHeadersVisible = false;
            dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView.ShowEditingIcon = false;
            dataGridView.CellDoubleClick += dataGridView_CellContentDoubleClick;
            dataGridView.CellMouseDoubleClick += dataGridView_CellMouseDoubleClick;
            // 
            // nameColumn
            // 
            nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(nameColumn, "nameColumn");
            nameColumn.Name = "nameColumn";
            nameColumn.ReadOnly = true;
            nameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // weightColumn
            // 
            weightColumn.FillWeight = 20F;
            resources.ApplyResources(weightColumn, "weightColumn");
            weightColumn.Name = "weightColumn";
            weightColumn.ReadOnly = true;
            weightColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dateColumn
            // 
            dateColumn.FillWeight = 20F;
            resources.ApplyResources(dateColumn, "dateColumn");
            dateColumn.Name = "dateColumn";
            dateColumn.ReadOnly = true;
            dateColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // label
            // 
            resources.ApplyResources(label, "label");
            label.Name = "label";
            // 
            // closeButton
            // 
            closeButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(closeButton, "closeButton");
            closeButton.Name = "closeButton";
            closeButton.UseVisualStyleBackColor = true;
            // 
            // batchButton
            // 
            resources.ApplyResources(batchButton, "batchButton");
            batchButton.Name = "batchButton";
            batchButton.UseVisualStyleBackColor = true;
            batchButton.Click += batchButton_Click;
            // 
            // TrackProdForm
            // 
            AcceptButton = closeButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeButton;
            Controls.Add(batchButton);
            Controls.Add(closeButton);
            Controls.Add(label);
            Controls.Add(dataGridView);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TrackProdForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            HelpButtonClicked += TrackProdForm_HelpButtonClicked;
            Load += TrackProdForm_Load;
            ((ISupportInitialize)dataGridView).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
