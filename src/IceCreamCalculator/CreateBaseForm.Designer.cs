namespace IceCreamCalculator
{
    partial class CreateBaseForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateBaseForm));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            tc = new TabControl();
            tabPage1 = new TabPage();
            dgvMix = new DataGridView();
            colMix = new DataGridViewTextBoxColumn();
            tabPage2 = new TabPage();
            dgvFat = new DataGridView();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            panel1 = new Panel();
            cmdCancel = new Button();
            cmdOk = new Button();
            tc.SuspendLayout();
            tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvMix).BeginInit();
            tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvFat).BeginInit();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // tc
            // 
            tc.Controls.Add(tabPage1);
            tc.Controls.Add(tabPage2);
            resources.ApplyResources(tc, "tc");
            tc.Name = "tc";
            tc.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(dgvMix);
            resources.ApplyResources(tabPage1, "tabPage1");
            tabPage1.Name = "tabPage1";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // dgvMix
            // 
            dgvMix.AllowUserToAddRows = false;
            dgvMix.AllowUserToDeleteRows = false;
            dgvMix.AllowUserToResizeRows = false;
            dataGridViewCellStyle3.BackColor = Color.WhiteSmoke;
            dgvMix.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = Color.Azure;
            dataGridViewCellStyle4.Font = new Font(Misc.f, 8.25F);
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = Color.Azure;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            dgvMix.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(dgvMix, "dgvMix");
            dgvMix.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            dgvMix.Columns.AddRange(new DataGridViewColumn[] { colMix });
            dgvMix.EditMode = DataGridViewEditMode.EditOnEnter;
            dgvMix.EnableHeadersVisualStyles = false;
            dgvMix.Name = "dgvMix";
            dgvMix.ReadOnly = true;
            dgvMix.RowHeadersVisible = false;
            dgvMix.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            dgvMix.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvMix.ShowEditingIcon = false;
            // 
            // colMix
            // 
            colMix.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(colMix, "colMix");
            colMix.Name = "colMix";
            colMix.ReadOnly = true;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(dgvFat);
            resources.ApplyResources(tabPage2, "tabPage2");
            tabPage2.Name = "tabPage2";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // dgvFat
            // 
            dgvFat.AllowUserToAddRows = false;
            dgvFat.AllowUserToDeleteRows = false;
            dgvFat.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            dgvFat.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.Azure;
            dataGridViewCellStyle2.Font = new Font(Misc.f, 8.25F);
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = Color.Azure;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            dgvFat.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(dgvFat, "dgvFat");
            dgvFat.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            dgvFat.Columns.AddRange(new DataGridViewColumn[] { dataGridViewTextBoxColumn1 });
            dgvFat.EditMode = DataGridViewEditMode.EditOnEnter;
            dgvFat.EnableHeadersVisualStyles = false;
            dgvFat.Name = "dgvFat";
            dgvFat.ReadOnly = true;
            dgvFat.RowHeadersVisible = false;
            dgvFat.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            dgvFat.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvFat.ShowEditingIcon = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // panel1
            // 
            panel1.Controls.Add(cmdCancel);
            panel1.Controls.Add(cmdOk);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // cmdCancel
            // 
            resources.ApplyResources(cmdCancel, "cmdCancel");
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Name = "cmdCancel";
            cmdCancel.UseVisualStyleBackColor = true;
            // 
            // cmdOk
            // 
            resources.ApplyResources(cmdOk, "cmdOk");
            cmdOk.DialogResult = DialogResult.OK;
            cmdOk.Name = "cmdOk";
            cmdOk.UseVisualStyleBackColor = true;
            // 
            // CreateMixBaseForm
            // 
            AcceptButton = cmdOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cmdCancel;
            Controls.Add(tc);
            Controls.Add(panel1);
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CreateMixBaseForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            HelpButtonClicked += Form_HelpButtonClicked;
            Load += Form_Load;
            tc.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvMix).EndInit();
            tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvFat).EndInit();
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private TabControl tc;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private DataGridView dgvMix;
        private DataGridView dgvFat;
        private Panel panel1;
        private Button cmdCancel;
        private Button cmdOk;
        private DataGridViewTextBoxColumn colMix;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    }
}
