using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    partial class RescaleForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private DataGridView dataGridView1;
        private Panel panel1;
        private Button buttonCancel;
        private Button okButton;
        private Label label1;
        private Label labelTW;
        private TextBox textWeight;
        private DataGridViewCheckBoxColumn lockColumn;
        private DataGridViewTextBoxColumn DGVColumnIngr;
        private DataGridViewTextBoxColumn DGVColumnWcur;
        private DataGridViewTextBoxColumn DGVColumnWc;
        private DataGridViewTextBoxColumn DGVColumnWi;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RescaleForm));
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            dataGridView1 = new DataGridView();
            panel1 = new Panel();
            labelTW = new Label();
            label1 = new Label();
            textWeight = new TextBox();
            buttonCancel = new Button();
            okButton = new Button();
            lockColumn = new DataGridViewCheckBoxColumn();
            DGVColumnIngr = new DataGridViewTextBoxColumn();
            DGVColumnWcur = new DataGridViewTextBoxColumn();
            DGVColumnWc = new DataGridViewTextBoxColumn();
            DGVColumnWi = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)dataGridView1).BeginInit();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // dataGridView1
            // 
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToResizeColumns = false;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.Azure;
            dataGridViewCellStyle2.Font = new Font("Times New Roman", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(dataGridView1, "dataGridView1");
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] { lockColumn, DGVColumnIngr, DGVColumnWcur, DGVColumnWc, DGVColumnWi });
            dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
            dataGridView1.EnableHeadersVisualStyles = false;
            dataGridView1.MultiSelect = false;
            dataGridView1.Name = "dataGridView1";
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dataGridView1.ShowEditingIcon = false;
            dataGridView1.CellContentClick += dataGridView_CellContentClick;
            dataGridView1.CellEndEdit += dataGridView_CellValidated;
            dataGridView1.CellValidating += dataGridView_CellValidating;
            dataGridView1.CellValueChanged += dataGridView_CellValueChanged;
            dataGridView1.CurrentCellChanged += dataGridView_CurrentCellChanged;
            dataGridView1.CurrentCellDirtyStateChanged += dataGridView_CurrentCellDirtyStateChanged;
            // 
            // panel1
            // 
            panel1.Controls.Add(labelTW);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(textWeight);
            panel1.Controls.Add(buttonCancel);
            panel1.Controls.Add(okButton);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // labelTW
            // 
            resources.ApplyResources(labelTW, "labelTW");
            labelTW.Name = "labelTW";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // textWeight
            // 
            resources.ApplyResources(textWeight, "textWeight");
            textWeight.BackColor = Color.FromArgb(192,255,192);
            textWeight.BorderStyle = BorderStyle.FixedSingle;
            textWeight.Name = "textWeight";
            textWeight.Validating += Form_CancelButtonClosing;
            textWeight.Validated += AllChecked;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(okButton, "okButton");
            okButton.DialogResult = DialogResult.OK;
            okButton.Name = "okButton";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += okButton_Click;
            // 
            // lockColumn
            // 
            resources.ApplyResources(lockColumn, "lockColumn");
            lockColumn.Name = "lockColumn";
            // 
            // DGVColumnIngr
            // 
            DGVColumnIngr.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(DGVColumnIngr, "DGVColumnIngr");
            DGVColumnIngr.Name = "DGVColumnIngr";
            DGVColumnIngr.ReadOnly = true;
            DGVColumnIngr.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // DGVColumnWcur
            // 
            resources.ApplyResources(DGVColumnWcur, "DGVColumnWcur");
            DGVColumnWcur.Name = "DGVColumnWcur";
            DGVColumnWcur.ReadOnly = true;
            DGVColumnWcur.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // DGVColumnWc
            // 
            dataGridViewCellStyle3.BackColor = Color.FromArgb(192, 255, 192);
            DGVColumnWc.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(DGVColumnWc, "DGVColumnWc");
            DGVColumnWc.Name = "DGVColumnWc";
            DGVColumnWc.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // DGVColumnWi
            // 
            dataGridViewCellStyle4.BackColor = Color.FromArgb(192, 255, 192);
            DGVColumnWi.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(DGVColumnWi, "DGVColumnWi");
            DGVColumnWi.Name = "DGVColumnWi";
            // 
            // RescaleForm
            // 
            resources.ApplyResources(this, "$this");
            AcceptButton = okButton;
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            Controls.Add(dataGridView1);
            Controls.Add(panel1);
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RescaleForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            HelpButtonClicked += RescaleForm_HelpButtonClicked;
            Load += RescaleForm_Load;
            Shown += RescaleForm_Shown;
            ((ISupportInitialize)dataGridView1).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }        

        #endregion
    }
}
