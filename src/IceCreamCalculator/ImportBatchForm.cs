/*
 * Loads tab-separated rows into a grid, where the first row supplies the column headers. It tries
 * to match each data row to a stored recipe by comparing every cell, ignoring case, against recipe
 * UserIDs, and colors matched rows green and unmatched rows red. Apply shows the dialog; Load
 * parses the rows and runs CheckRecipe, and OK builds and saves a batch from the matched rows.
 * Each row's Tag holds its matched Recipe, and a double-click or CheckRecipe sets it;
 * OkButton_Click reads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class ImportBatchForm : Form
    {
        private string[] _rows;
        /// <summary>
        /// Stays -1 until CheckRecipe finds a matching cell; it then holds the column of that cell
        /// in the last matched row, and the double-click handler uses it to prefill the flavor id.
        /// </summary>
        private int _importNrColIndex = -1;
        
        /// <summary>
        /// Set only by OkButton_Click, so Apply returns it only after OK.
        /// </summary>
        public BatchNr Batch;

        private IContainer components;
        private Panel bottomPanel;
        private DataGridView dgTable;
        private Button cancelButton;
        private Button okButton;
        private TextBox noteTB;
        private Label noteLabel;
        
        public ImportBatchForm(string[] rows)
        {
            InitializeComponent();
            
            Translator.TranslateControl(this);
            
            _rows = rows;
            
            // DoubleBuffered is protected on DataGridView, so reflection is the only way to switch
            // it on from outside.
            dgTable.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | 
                System.Reflection.BindingFlags.NonPublic).SetValue(dgTable, true, null);                        
        }
        
        public static BatchNr Apply(string[] rows)
        {
            using (var d = new ImportBatchForm(rows))
            {
                if (d.ShowDialog() == DialogResult.OK)
                {
                    return d.Batch;
                }
            }
            
            // Cancel or closing the dialog yields null.
            return null;
        }            
        
        private void ImportBatchForm_Load(object sender, EventArgs e)
        {
            var tableData = ParseTable(_rows, '\t');

            dgTable.Rows.Clear();
            dgTable.Columns.Clear();

            foreach (var tb in tableData[0])
            {
                dgTable.Columns.Add(tb, tb);
            }
            // This column is always appended after the imported ones, so "last cell" means the
            // recipe name and "second to last" means the last imported column.
            dgTable.Columns.Add("RecipeName", ICEL.recipeName);

            for (var i = 1; i < tableData.Count; i++)
            {
                // A row with the wrong cell count stops loading. Rows already added stay untagged
                // and uncolored, and CheckRecipe and column sizing are skipped.
                if (tableData[i].Count != tableData[0].Count)
                {
                    MessageBox.Show(ICEL.incorrectFlavorCount);
                    return;
                }                    
                
                var rowIndex = dgTable.Rows.Add();
                
                for (var j = 0; j < tableData[i].Count; j++)
                {
                    dgTable.Rows[rowIndex].Cells[j].Value = tableData[i][j];                    
                }
            }
            
            CheckRecipe();            
            
            foreach (DataGridViewColumn c in dgTable.Columns)
            {
                c.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                c.MinimumWidth = 50;
                c.FillWeight = 100;
                c.Width = c.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true);
            }            
            
            dgTable.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);            
        }

        private void CheckRecipe()
        {
            var all = Storage.Recipes.Values;
            
            var dict = new Dictionary<string, Recipe>();
            
            foreach (var r in all)
            {
                // Keys are upper-cased so matching ignores case; when two recipes share a UserID,
                // the later one wins.
                dict[r.UserID.ToUpperInvariant()] = r;
            }
            
            foreach (DataGridViewRow row in dgTable.Rows)
            {
                Recipe recipe = null;
                
                for (var i = 0; i < row.Cells.Count; i++)
                {
                    // The RecipeName cell is still empty here and is skipped along with any other
                    // null cell.
                    if (row.Cells[i].Value == null)
                        continue;
                    
                    var s = row.Cells[i].Value.ToString().ToUpperInvariant();

                    if (dict.ContainsKey(s))
                    {
                        _importNrColIndex = i;
                        recipe = dict[s];
                        // Only the leftmost matching cell in a row counts.
                        break;
                    }
                }
                
                if (recipe != null)
                {
                    row.Cells[row.Cells.Count - 1].Value = recipe.Name;
                    row.DefaultCellStyle.BackColor = Color.FromArgb(192, 255, 192);
                    row.DefaultCellStyle.SelectionBackColor = Color.FromArgb(152, 215, 152);
                    row.Tag = recipe;
                }
                else
                {
                    row.DefaultCellStyle.BackColor = Color.FromArgb(255, 192, 192);
                    row.DefaultCellStyle.SelectionBackColor = Color.FromArgb(215, 152, 152);
                }                
            }            
        }        
        
        private List<List<string>> ParseTable(string[] rows, char separator)
        {
            var res = new List<List<string>>();
            
            foreach (var s in rows)
            {
                var splitted = s.Split(separator);
                res.Add(new List<string>(splitted));
            }

            // Empty input still yields an empty header row, so tableData[0] exists and the grid
            // shows only the RecipeName column.
            if (res.Count <= 0)
            {
                res.Add(new List<string>());
            }

            return res;
        }

        private void DgTable_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {                        
            // Header double-clicks report row index -1.
            if (e.RowIndex < 0)
                return;
            
            var recipes = RecipeDBForm.Apply(true);
            
            if (recipes == null || recipes.Count <= 0)
                return;

            var row = dgTable.Rows[e.RowIndex];
            
            // Only the first recipe returned by the picker is used.
            row.Cells[row.Cells.Count - 1].Value = recipes[0].Name;
            row.DefaultCellStyle.BackColor = Color.FromArgb(192, 255, 192);
            row.DefaultCellStyle.SelectionBackColor = Color.FromArgb(152, 215, 152);
            row.Tag = recipes[0];            
            
            if (recipes[0].UserID != ICEL.noneUserImportId)
            {
                MessageBox.Show(ICEL.RecipeWithId + recipes[0].UserID);
            }
            
            var id = recipes[0].UserID;
            
            // The prefill comes from the detected import-number cell if a column was found;
            // otherwise it is the picked recipe's current UserID.
            if (_importNrColIndex >= 0)
            {
                id = row.Cells[_importNrColIndex].Value.ToString();
            }
            
            if (InputStringForm.Apply(ICEL.flavorId, ref id, false))
            {
                // The new id is saved only when the input dialog is confirmed.
                recipes[0].UserID = id;
                recipes[0].UpdateSQL(true, true);
            }            
        }        

        private void ImportBatchForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling the event stops WinForms from entering its "?" help-cursor mode.
            e.Cancel = true;
            
            ICEAPI.ProcessStart(
                "https://docs.example/importing-batches-from-a-local-ice-cream-machine/", 
                ICEL.noneUserImportId);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            bottomPanel.Focus();
            
            // Example: headers "Nr", "Name", "Weight" plus RecipeName make four columns, so nr = 2
            // selects "Weight".
            var nr = dgTable.Columns.Count - 2;
            
            var data = new List<KeyValuePair<Recipe, double>>();
            
            foreach (DataGridViewRow row in dgTable.Rows)
            {
                // Red rows have no Tag and are silently left out of the batch.
                var recipe = row.Tag as Recipe;

                if (recipe != null)
                {
                    // A weight that fails to parse shows a message and drops only that row; the
                    // batch is still created.
                    if (ICEAPI.GetWeight(row.Cells[nr].Value.ToString(), out var weight1))
                    {
                        data.Add(new KeyValuePair<Recipe, double>(recipe, weight1));
                    }
                    else
                    {
                        MessageBox.Show(ICEL.couldNotConvertWeightImport);
                    }
                }                
            }
            
            var batch = new BatchNr();
            batch.Data = BatchNr.GenerateBatchNrString(data);
            batch.Date = DateTime.Now;
            batch.Note = noteTB.Text;
            batch.Tags = new List<Tag>();
            // The batch is saved here. okButton's DialogResult closes the dialog after this
            // handler, so Batch is set before Apply reads it.
            batch.InsertSQL();          
            
            Batch = batch;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is read-only, so cell values change only through code. AcceptButton and
        /// CancelButton map Enter and Escape to OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            var alternatingCellStyle = new DataGridViewCellStyle();
            var headerCellStyle = new DataGridViewCellStyle();
            bottomPanel = new Panel();
            cancelButton = new Button();
            okButton = new Button();
            dgTable = new DataGridView();
            noteLabel = new Label();
            noteTB = new TextBox();
            bottomPanel.SuspendLayout();
            ((ISupportInitialize)dgTable).BeginInit();
            SuspendLayout();

            bottomPanel.Controls.Add(noteTB);
            bottomPanel.Controls.Add(noteLabel);
            bottomPanel.Controls.Add(cancelButton);
            bottomPanel.Controls.Add(okButton);
            bottomPanel.Dock = DockStyle.Bottom;
            bottomPanel.Location = new Point(0, 484);
            bottomPanel.Name = "bottomPanel";
            bottomPanel.Size = new Size(985, 73);
            bottomPanel.TabIndex = 0;

            cancelButton.Anchor = AnchorStyles.None;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(496, 37);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 1;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;

            okButton.Anchor = AnchorStyles.None;
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(414, 38);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 0;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += OkButton_Click;

            dgTable.AllowUserToAddRows = false;
            dgTable.AllowUserToDeleteRows = false;
            dgTable.AllowUserToResizeRows = false;
            alternatingCellStyle.BackColor = Color.WhiteSmoke;
            dgTable.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = Color.Azure;
            headerCellStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            headerCellStyle.ForeColor = SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            dgTable.ColumnHeadersDefaultCellStyle = headerCellStyle;
            dgTable.ColumnHeadersHeight = 24;
            dgTable.Dock = DockStyle.Fill;
            dgTable.EditMode = DataGridViewEditMode.EditOnEnter;
            dgTable.EnableHeadersVisualStyles = false;
            dgTable.Location = new Point(0, 0);
            dgTable.Name = "dgTable";
            dgTable.ReadOnly = true;
            dgTable.RowHeadersVisible = false;
            dgTable.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            dgTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgTable.ShowEditingIcon = false;
            dgTable.Size = new Size(985, 484);
            dgTable.TabIndex = 211;
            dgTable.CellMouseDoubleClick += DgTable_CellMouseDoubleClick;

            noteLabel.Location = new Point(17, 6);
            noteLabel.Name = "noteLabel";
            noteLabel.Size = new Size(100, 23);
            noteLabel.TabIndex = 2;
            noteLabel.Text = "Note:";
            noteLabel.TextAlign = ContentAlignment.MiddleRight;

            noteTB.Location = new Point(122, 7);
            noteTB.Name = "noteTB";
            noteTB.Size = new Size(148, 20);
            noteTB.TabIndex = 3;

            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new Size(985, 557);
            Controls.Add(dgTable);
            Controls.Add(bottomPanel);
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ImportBatchForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Import batch";
            HelpButtonClicked += ImportBatchForm_HelpButtonClicked;
            Load += ImportBatchForm_Load;
            bottomPanel.ResumeLayout(false);
            bottomPanel.PerformLayout();
            ((ISupportInitialize)dgTable).EndInit();
            ResumeLayout(false);
        }
    }
}
