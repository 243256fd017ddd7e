/*
 * Runs a modal dialog for editing a chart's list of data items in a grid, with controls to add,
 * edit, reorder, delete and clear rows, set the chart's description and toggle its balance order.
 * Each grid row keeps its DataItem in the row's Tag, and the display cells are rebuilt from that
 * Tag by DesignChartForm_Load, EditRow and AddButton_Click. OkButton_Click then rebuilds
 * chart.Items from the Tags in the grid's current row order and saves the chart. The static Apply
 * overloads open the dialog and report whether it closed with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class DesignChartForm : Form
    {
        /// <summary>
        /// The chart being edited; rows are loaded from its Items, and OkButton_Click writes them
        /// back.
        /// </summary>
        public Chart chart;
        /// <summary>
        /// May be null when passed in; DesignChartForm_Load and AddButton_Click replace null with a
        /// new Recipe before use.
        /// </summary>
        private Recipe recipe;
        /// <summary>
        /// Filled by DesignChartForm_Load from the recipe; EditRow uses it, so EditRow depends on
        /// Load having run first.
        /// </summary>
        private Dictionary<String, RecipeData> recipeData;
        private IContainer components;
        private DataGridView dataGridView;
        private Button moveDownButton;
        private Button moveUpButton;
        private Button deleteButton;
        private Button okButton;
        private Button cancelButton;
        private Button clearButton;
        private ToolTip toolTip;
        private Button addButton;
        private Button descriptionButton;
        private Panel spacerPanel;
        private Button editButton;
        private DataGridViewTextBoxColumn dataColumn;
        private DataGridViewTextBoxColumn captionColumn;
        private DataGridViewTextBoxColumn minColumn;
        private DataGridViewTextBoxColumn maxColumn;
        private DataGridViewTextBoxColumn scaleColumn;
        private CheckBox balanceOrderCheckBox;
        private Button copyButton;

        #region Constructor

        public DesignChartForm(Chart chart, Recipe r)
        {
            // The controls must exist before TranslateControl can walk them, so this call stays
            // ahead of it.
            this.InitializeComponent();
            Translator.TranslateControl(this);
            this.chart = chart;
            this.Text = chart.Name;

            this.recipe = r;
        }

        #endregion

        #region Apply

        [Obsolete("Apply is deprecated, please use Chart instead of ICCChart.")]
        public static bool Apply(ICCChart chart, Recipe r)
        {
            // the window's chart file: designed as its database twin (same name), then written back to its file
            if (chart == null)
                return false;
            // The copy takes the ID of the first stored chart whose name matches, or -1 when none
            // does.
            Chart c = new Chart(chart) { ID = global::A.DataStore.ChartsById.Values.FirstOrDefault(x => x.Name == chart.Name)?.ID ?? -1 };
            if (!Apply(c, r))
                return false;
            // Items, description and balance order are copied back only on OK, and only then is
            // the file rewritten.
            chart.Data = c.Items;
            chart.Description = c.Info;
            chart.BalanceOrder = c.BalanceOrder;
            chart.SaveToFile(chart.FileName);
            return true;
        }

        public static bool Apply(Chart chart, Recipe r)
        {
            if (chart == null)
                return false;

            using (DesignChartForm designChartForm = new DesignChartForm(chart, r))
            {
                // okButton has DialogResult.OK, so its Click handler has already saved the chart
                // by the time ShowDialog returns here.
                if (designChartForm.ShowDialog() == DialogResult.OK)
                    return true;
            }
            return false;
        }

        #endregion

        private void DesignChartForm_Load(object sender, EventArgs e)
        {
            // The grid is cleared so the rows always mirror chart.Items, even if the form loads a
            // second time.
            this.clearButton.Enabled = (this.moveUpButton.Enabled = (this.moveDownButton.Enabled = (this.deleteButton.Enabled = (this.addButton.Enabled = true))));
            this.dataGridView.Rows.Clear();
            this.balanceOrderCheckBox.Checked = this.chart.BalanceOrder;
            if (this.recipe == null)
                this.recipe = new Recipe();
            this.recipe.Calc();
            // A data name missing from this dictionary gets red text, marking an item the current
            // recipe does not produce.
            this.recipeData = this.recipe.GetDataDict(true);
            foreach (DataItem dataItem in this.chart.Items)
            {
                int index = this.dataGridView.Rows.Add();
                this.dataGridView.Rows[index].Cells[0].Value = Translator.GetString(dataItem.DataName);
                this.dataGridView.Rows[index].Cells[1].Value = dataItem.Caption;
                if (!this.recipeData.ContainsKey(dataItem.DataName))
                {
                    this.dataGridView.Rows[index].Cells[0].Style.ForeColor = Color.Red;
                }
                if (dataItem.IsTemperature)
                {
                    // Temperatures are shown through CtoFstr. An unused limit shows as an empty
                    // cell rather than a number.
                    this.dataGridView.Rows[index].Cells[2].Value = dataItem.UseMin ? ICEAPI.CtoFstr(dataItem.Min) : "";
                    this.dataGridView.Rows[index].Cells[3].Value = dataItem.UseMax ? ICEAPI.CtoFstr(dataItem.Max) : "";
                }
                else
                {
                    // "#0.00##" shows two to four decimals in the invariant culture, so 2.5
                    // becomes "2.50" and 0.125 becomes "0.125".
                    this.dataGridView.Rows[index].Cells[2].Value = dataItem.UseMin ? dataItem.Min.ToString("#0.00##", System.Globalization.CultureInfo.InvariantCulture) : "";
                    this.dataGridView.Rows[index].Cells[3].Value = dataItem.UseMax ? dataItem.Max.ToString("#0.00##", System.Globalization.CultureInfo.InvariantCulture) : "";
                }
                this.dataGridView.Rows[index].Cells[4].Value = dataItem.Scale.ToString("#0.00##", System.Globalization.CultureInfo.InvariantCulture);
                // The Tag is what OkButton_Click reads back; the cell text is only for display.
                this.dataGridView.Rows[index].Tag = dataItem;
            }
            this.okButton.Focus();
            // A green button signals that the chart has a description; an empty description
            // restores the default look.
            if (chart.Info == String.Empty)
            {
                this.descriptionButton.UseVisualStyleBackColor = true;
                this.descriptionButton.BackColor = SystemColors.Control;
            }
            else
            {
                this.descriptionButton.BackColor = Color.FromArgb(0xC0, 0xFF, 0xC0);
            }
            this.toolTip.SetToolTip(this.descriptionButton, this.chart.Info);
        }

        /// <summary>
        /// Loads the chart file when it exists; otherwise names the chart "Ice Cream" in ICCForm
        /// and returns the built-in ice cream chart.
        /// </summary>
        public static ICCChart GetChart()
        {
            String filename = ICEAPI.ChartFileName();
            if (System.IO.File.Exists(filename))
                return ICCChart.LoadFromFile(filename);
            else
            {
                ICCForm.ChartName = "Ice Cream";
                return ICCChart.GetChartIceCream();
            }
        }

        private void MoveUpButton_Click(object sender, EventArgs e)
        {
            this.spacerPanel.Focus();
            DataGridView dataGridView = this.dataGridView;
            try
            {
                // With no cell selected, SelectedCells[0] throws, and the empty catch turns the
                // click into a no-op.
                int index = dataGridView.SelectedCells[0].OwningRow.Index;
                if (index == 0)
                    return;
                DataGridViewRow dataGridViewRow = dataGridView.Rows[index];
                // The row object is removed and reinserted one slot higher, so its Tag moves with
                // it. A row at index 3 ends up at 2 and becomes the selection.
                dataGridView.Rows.Remove(dataGridViewRow);
                dataGridView.Rows.Insert(index - 1, dataGridViewRow);
                dataGridView.ClearSelection();
                dataGridView.Rows[index - 1].Cells[0].Selected = true;
            }
            catch
            {
            }
        }

        private void MoveDownButton_Click(object sender, EventArgs e)
        {
            this.spacerPanel.Focus();
            DataGridView grid = this.dataGridView;
            try
            {
                int count = grid.Rows.Count;
                int index = grid.SelectedCells[0].OwningRow.Index;
                // The last row cannot move down; with 5 rows, index 4 stops here.
                if (index >= count - 1)
                    return;
                DataGridViewRow row = grid.Rows[index];
                grid.Rows.Remove(row);
                grid.Rows.Insert(index + 1, row);
                grid.ClearSelection();
                grid.Rows[index + 1].Cells[0].Selected = true;
            }
            catch
            {
            }
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            this.spacerPanel.Focus();
            DataGridView grid = this.dataGridView;
            try
            {
                int count = grid.Rows.Count;
                int index = grid.SelectedCells[0].OwningRow.Index;
                if (index > count - 1)
                    return;
                DataGridViewRow row = grid.Rows[index];
                grid.Rows.Remove(row);
                grid.ClearSelection();
                // After deleting the last row, the selection moves to the new last row: with 5
                // rows, deleting index 4 selects index 3. If the grid is now empty, Rows[0] throws
                // and the catch ignores it.
                if (index > grid.Rows.Count - 1)
                    --index;
                if (index < 0)
                    index = 0;
                grid.Rows[index].Cells[0].Selected = true;
            }
            catch
            {
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Items are rebuilt in grid order, so the move buttons decide the saved order. Rows
            // without a DataItem Tag are dropped.
            this.chart.Items.Clear();
            foreach (DataGridViewRow row in this.dataGridView.Rows)
            {
                DataItem dataItem = row.Tag as DataItem;
                if (dataItem != null)
                    this.chart.Items.Add(dataItem);
            }
            this.chart.BalanceOrder = this.balanceOrderCheckBox.Checked;
            this.chart.Save();
        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            this.spacerPanel.Focus();
            // Only the grid is cleared here; chart.Items stays unchanged until OK rebuilds it from
            // the now empty grid.
            this.dataGridView.Rows.Clear();
        }

        private void DataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only the min and max columns (indexes 2 and 3) are checked. Text that GetWeight
            // cannot parse cancels validation and keeps the cell in edit mode.
            if (e.ColumnIndex == 2 || e.ColumnIndex == 3)
            {
                if (e.FormattedValue != null)
                {
                    Double value;
                    e.Cancel = !ICEAPI.GetWeight(e.FormattedValue.ToString(), out value);
                }
            }
        }

        private void ToolTip_Popup(object sender, PopupEventArgs e)
        {
            // The handler is detached while it replaces the tip text with its translation, then
            // attached again.
            this.toolTip.Popup -= this.ToolTip_Popup;
            this.toolTip.SetToolTip(e.AssociatedControl, Translator.GetString(this.toolTip.GetToolTip(e.AssociatedControl)));
            this.toolTip.Popup += this.ToolTip_Popup;
        }

        private void DescriptionButton_Click(object sender, EventArgs e)
        {
            this.spacerPanel.Focus();
            // Through ref, the dialog writes straight into chart.Info instead of waiting for
            // OkButton_Click.
            InputTextForm.Apply(LTF.Info, ref this.chart.Info);
            this.toolTip.SetToolTip(this.descriptionButton, this.chart.Info);
            if (chart.Info == String.Empty)
            {
                this.descriptionButton.UseVisualStyleBackColor = true;
                this.descriptionButton.BackColor = SystemColors.Control;
                return;
            }
            this.descriptionButton.BackColor = Color.FromArgb(0xC0, 0xFF, 0xC0);
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            this.spacerPanel.Focus();
            if (this.recipe == null)
                this.recipe = new Recipe();
            int index = -1;
            // One row is added per data name the selection dialog returns. index ends at the last
            // added row, or stays -1 when nothing was chosen.
            foreach (String str in SelectDataForm2.Apply(this.recipe, true, false, true))
            {
                // The new item uses the same string for both its data name and its caption.
                DataItem dataItem = new DataItem(str, str, 0.0, 0.0, false, false, 1.0, false, false, true);
                int rowIndex = this.dataGridView.Rows.Add();
                this.dataGridView.Rows[rowIndex].Cells[0].Value = Translator.GetString(dataItem.DataName);
                this.dataGridView.Rows[rowIndex].Cells[1].Value = dataItem.Caption;
                this.dataGridView.Rows[rowIndex].Cells[2].Value = dataItem.UseMin ? dataItem.Min.ToString("#0.00##", System.Globalization.CultureInfo.InvariantCulture) : "";
                this.dataGridView.Rows[rowIndex].Cells[3].Value = dataItem.UseMax ? dataItem.Max.ToString("#0.00##", System.Globalization.CultureInfo.InvariantCulture) : "";
                this.dataGridView.Rows[rowIndex].Cells[4].Value = dataItem.Scale.ToString("#0.00##", System.Globalization.CultureInfo.InvariantCulture);
                this.dataGridView.Rows[rowIndex].Tag = dataItem;
                index = rowIndex;
            }
            if (index < 0)
                return;
            this.dataGridView.ClearSelection();
            this.dataGridView.Rows[index].Selected = true;
            // Setting CurrentCell lets EditButton_Click act on the newly added row right away.
            this.dataGridView.CurrentCell = this.dataGridView.Rows[index].Cells[0];
        }

        private void DesignChartForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling stops the default help behaviour and opens the external help page in its
            // place.
            e.Cancel = true;
            ICEAPI.ProcessStart("https://icecream-help.example/", "");
        }

        private void DataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A negative row index means the double click hit the column header.
            if (e.RowIndex < 0)
                return;
            this.EditRow(e.RowIndex);
        }

        private void EditRow(int rowIndex)
        {
            DataItem tag = this.dataGridView.Rows[rowIndex].Tag as DataItem;
            // The cells are refreshed only when the edit dialog returns true; otherwise the row is
            // left as it was.
            if (tag == null || !DataPanelEditForm.Apply(tag, this.recipe))
                return;
            this.dataGridView.Rows[rowIndex].Cells[0].Value = Translator.GetString(tag.DataName);
            this.dataGridView.Rows[rowIndex].Cells[1].Value = tag.Caption;
            if (!this.recipeData.ContainsKey(tag.DataName))
            {
                this.dataGridView.Rows[rowIndex].Cells[0].Style.ForeColor = Color.Red;
            }
            else
            {
                // Black is set explicitly so that a row marked red earlier is cleared once its
                // data name is valid again.
                this.dataGridView.Rows[rowIndex].Cells[0].Style.ForeColor = Color.Black;
            }
            if (tag.IsTemperature)
            {
                this.dataGridView.Rows[rowIndex].Cells[2].Value = tag.UseMin ? ICEAPI.CtoFstr(tag.Min) : "";
                this.dataGridView.Rows[rowIndex].Cells[3].Value = tag.UseMax ? ICEAPI.CtoFstr(tag.Max) : "";
            }
            else
            {
                this.dataGridView.Rows[rowIndex].Cells[2].Value = tag.UseMin ? tag.Min.ToString("#0.00##", System.Globalization.CultureInfo.InvariantCulture) : "";
                this.dataGridView.Rows[rowIndex].Cells[3].Value = tag.UseMax ? tag.Max.ToString("#0.00##", System.Globalization.CultureInfo.InvariantCulture) : "";
            }
            this.dataGridView.Rows[rowIndex].Cells[4].Value = tag.Scale.ToString("#0.00##", System.Globalization.CultureInfo.InvariantCulture);
        }

        private void EditButton_Click(object sender, EventArgs e)
        {
            this.spacerPanel.Focus();
            // CurrentRow is null when the grid has no rows.
            if (this.dataGridView.CurrentRow == null || this.dataGridView.CurrentRow.Index < 0)
                return;
            this.EditRow(this.dataGridView.CurrentRow.Index);
        }

        private void CopyButton_Click(object sender, EventArgs e)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(Translator.GetString("Name") + ": " + this.chart.Name);
            foreach (DataGridViewRow row in this.dataGridView.Rows)
            {
                DataItem tag = row.Tag as DataItem;
                // Each row produces a line such as "Fat - 10.00-16.00". These values use the
                // current culture, not the invariant one, and are printed even when a limit is
                // unused.
                stringBuilder.AppendLine($"{Translator.GetString(tag.DataName)} - {tag.Min:#0.00##}-{tag.Max:#0.00##}");
            }
            Clipboard.SetText(stringBuilder.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the ToolTip, so disposing it releases the tooltip as well.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Full-row selection with MultiSelect off gives the handlers a single selected row.
        /// Columns are not sortable, so row order comes only from the move buttons. The Enter and
        /// Escape keys map to the OK and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(DesignChartForm));
            this.dataGridView = new DataGridView();
            this.dataColumn = new DataGridViewTextBoxColumn();
            this.captionColumn = new DataGridViewTextBoxColumn();
            this.minColumn = new DataGridViewTextBoxColumn();
            this.maxColumn = new DataGridViewTextBoxColumn();
            this.scaleColumn = new DataGridViewTextBoxColumn();
            this.moveDownButton = new Button();
            this.moveUpButton = new Button();
            this.deleteButton = new Button();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.clearButton = new Button();
            this.toolTip = new ToolTip(this.components);
            this.addButton = new Button();
            this.editButton = new Button();
            this.descriptionButton = new Button();
            this.spacerPanel = new Panel();
            this.balanceOrderCheckBox = new CheckBox();
            this.copyButton = new Button();
            ((ISupportInitialize)this.dataGridView).BeginInit();
            this.SuspendLayout();
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeColumns = false;
            this.dataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            this.dataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.Azure;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = Color.Azure;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            componentResourceManager.ApplyResources(this.dataGridView, "chartDataGridView");
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[]
            {
                this.dataColumn,
                this.captionColumn,
                this.minColumn,
                this.maxColumn,
                this.scaleColumn
            });
            this.dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridView.EnableHeadersVisualStyles = false;
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "chartDataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.ShowEditingIcon = false;
            this.dataGridView.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.DataGridView_CellMouseDoubleClick);
            this.dataGridView.CellValidating += new DataGridViewCellValidatingEventHandler(this.DataGridView_CellValidating);
            this.dataColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            componentResourceManager.ApplyResources(this.dataColumn, "chartName");
            this.dataColumn.Name = "chartName";
            this.dataColumn.ReadOnly = true;
            this.dataColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.captionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            componentResourceManager.ApplyResources(this.captionColumn, "name");
            this.captionColumn.Name = "name";
            this.captionColumn.ReadOnly = true;
            this.captionColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            componentResourceManager.ApplyResources(this.minColumn, "min");
            this.minColumn.Name = "min";
            this.minColumn.ReadOnly = true;
            this.minColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            componentResourceManager.ApplyResources(this.maxColumn, "max");
            this.maxColumn.Name = "max";
            this.maxColumn.ReadOnly = true;
            this.maxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            componentResourceManager.ApplyResources(this.scaleColumn, "scale");
            this.scaleColumn.Name = "scale";
            this.scaleColumn.ReadOnly = true;
            this.scaleColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.moveDownButton.FlatAppearance.BorderSize = 0;
            componentResourceManager.ApplyResources(this.moveDownButton, "dataUpButton");
            this.moveDownButton.Name = "dataUpButton";
            this.toolTip.SetToolTip(this.moveDownButton, componentResourceManager.GetString("dataUpButton.ToolTip"));
            this.moveDownButton.UseVisualStyleBackColor = true;
            this.moveDownButton.Click += new EventHandler(this.MoveDownButton_Click);
            this.moveUpButton.FlatAppearance.BorderSize = 0;
            componentResourceManager.ApplyResources(this.moveUpButton, "dataDownButton");
            this.moveUpButton.Name = "dataDownButton";
            this.toolTip.SetToolTip(this.moveUpButton, componentResourceManager.GetString("dataDownButton.ToolTip"));
            this.moveUpButton.UseVisualStyleBackColor = true;
            this.moveUpButton.Click += new EventHandler(this.MoveUpButton_Click);
            this.deleteButton.FlatAppearance.BorderSize = 0;
            componentResourceManager.ApplyResources(this.deleteButton, "dataDeleteButton");
            this.deleteButton.Name = "dataDeleteButton";
            this.toolTip.SetToolTip(this.deleteButton, componentResourceManager.GetString("dataDeleteButton.ToolTip"));
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new EventHandler(this.DeleteButton_Click);
            this.okButton.DialogResult = DialogResult.OK;
            componentResourceManager.ApplyResources(this.okButton, "dataClearButton");
            this.okButton.Name = "dataClearButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.OkButton_Click);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            componentResourceManager.ApplyResources(this.cancelButton, "dataResetButton");
            this.cancelButton.Name = "dataResetButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            componentResourceManager.ApplyResources(this.clearButton, "editButton");
            this.clearButton.Name = "editButton";
            this.toolTip.SetToolTip(this.clearButton, componentResourceManager.GetString("editButton.ToolTip"));
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new EventHandler(this.ClearButton_Click);
            this.toolTip.Popup += new PopupEventHandler(this.ToolTip_Popup);
            this.addButton.FlatAppearance.BorderSize = 0;
            componentResourceManager.ApplyResources(this.addButton, "dataAddButton");
            this.addButton.Name = "dataAddButton";
            this.toolTip.SetToolTip(this.addButton, componentResourceManager.GetString("dataAddButton.ToolTip"));
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new EventHandler(this.AddButton_Click);
            componentResourceManager.ApplyResources(this.editButton, "copyButton");
            this.editButton.Name = "copyButton";
            this.toolTip.SetToolTip(this.editButton, componentResourceManager.GetString("copyButton.ToolTip"));
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new EventHandler(this.EditButton_Click);
            componentResourceManager.ApplyResources(this.descriptionButton, "descriptionButton");
            this.descriptionButton.Name = "descriptionButton";
            this.descriptionButton.UseVisualStyleBackColor = true;
            this.descriptionButton.Click += new EventHandler(this.DescriptionButton_Click);
            componentResourceManager.ApplyResources(this.spacerPanel, "Spacer");
            this.spacerPanel.Name = "Spacer";
            componentResourceManager.ApplyResources(this.balanceOrderCheckBox, "balanceOrderCheckBox");
            this.balanceOrderCheckBox.Name = "balanceOrderCheckBox";
            this.balanceOrderCheckBox.UseVisualStyleBackColor = true;
            this.copyButton.FlatAppearance.BorderSize = 0;
            componentResourceManager.ApplyResources(this.copyButton, "helpButton");
            this.copyButton.Name = "helpButton";
            this.copyButton.UseVisualStyleBackColor = true;
            this.copyButton.Click += new EventHandler(this.CopyButton_Click);
            this.AcceptButton = this.okButton;
            componentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.copyButton);
            this.Controls.Add(this.balanceOrderCheckBox);
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.spacerPanel);
            this.Controls.Add(this.descriptionButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.clearButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.moveDownButton);
            this.Controls.Add(this.moveUpButton);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.dataGridView);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChartForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new CancelEventHandler(this.DesignChartForm_HelpButtonClicked);
            this.Load += new EventHandler(this.DesignChartForm_Load);
            ((ISupportInitialize)this.dataGridView).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
