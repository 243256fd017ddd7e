using System.ComponentModel;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    partial class BakersPercentageForm
    {
        private IContainer? components = null;
        private DataGridView dataGridView = null!;
        private DataGridViewTextBoxColumn columnName = null!;
        private DataGridViewTextBoxColumn columnWeight = null!;
        private DataGridViewTextBoxColumn columnPercent = null!;
        private Panel panelBottom = null!;
        private Button buttonCancel = null!;
        private CheckBox checkBoxNormalize = null!;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BakersPercentageForm));
            dataGridView = new DataGridView();
            columnName = new DataGridViewTextBoxColumn();
            columnWeight = new DataGridViewTextBoxColumn();
            columnPercent = new DataGridViewTextBoxColumn();
            panelBottom = new Panel();
            checkBoxNormalize = new CheckBox();
            buttonCancel = new Button();
            ((ISupportInitialize)dataGridView).BeginInit();
            panelBottom.SuspendLayout();
            SuspendLayout();
            // 
            // dataGridView
            // 
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            dataGridView.AllowUserToResizeColumns = false;
            dataGridView.AllowUserToResizeRows = false;
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView.Columns.AddRange(new DataGridViewColumn[] { columnName, columnWeight, columnPercent });
            resources.ApplyResources(dataGridView, "dataGridView");
            dataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            dataGridView.Name = "dataGridView";
            dataGridView.ReadOnly = true;
            dataGridView.RowHeadersVisible = false;
            dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridView.ShowEditingIcon = false;
            // 
            // columnName
            // 
            columnName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(columnName, "columnName");
            columnName.Name = "columnName";
            columnName.ReadOnly = true;
            columnName.Resizable = DataGridViewTriState.True;
            columnName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // columnWeight
            // 
            resources.ApplyResources(columnWeight, "columnWeight");
            columnWeight.Name = "columnWeight";
            columnWeight.ReadOnly = true;
            columnWeight.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // columnPercent
            // 
            resources.ApplyResources(columnPercent, "columnPercent");
            columnPercent.Name = "columnPercent";
            columnPercent.ReadOnly = true;
            columnPercent.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // panelBottom
            // 
            panelBottom.Controls.Add(checkBoxNormalize);
            panelBottom.Controls.Add(buttonCancel);
            resources.ApplyResources(panelBottom, "panelBottom");
            panelBottom.Name = "panelBottom";
            // 
            // checkBoxNormalize
            // 
            resources.ApplyResources(checkBoxNormalize, "checkBoxNormalize");
            checkBoxNormalize.Name = "checkBoxNormalize";
            checkBoxNormalize.UseVisualStyleBackColor = true;
            checkBoxNormalize.CheckedChanged += new System.EventHandler(checkBoxNormalize_CheckedChanged);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // BakersPercentageForm
            // 
            AcceptButton = buttonCancel;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            Controls.Add(dataGridView);
            Controls.Add(panelBottom);
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "BakersPercentageForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            HelpButtonClicked += new CancelEventHandler(BakersPercentageForm_HelpButtonClicked);
            Load += new System.EventHandler(BakersPercentageForm_Load);
            ((ISupportInitialize)dataGridView).EndInit();
            panelBottom.ResumeLayout(false);
            panelBottom.PerformLayout();
            ResumeLayout(false);
        }
    }
}
