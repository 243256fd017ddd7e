namespace IceCreamCalculator
{
	partial class OnlineDatabaseForm
	{
		private System.ComponentModel.IContainer components = null;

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
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OnlineDatabaseForm));
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.colOnline = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.panel1 = new System.Windows.Forms.Panel();
			this.bClose = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.bUpdateFromOnline = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.AllowUserToResizeColumns = false;
			this.dataGridView1.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.Azure;
			dataGridViewCellStyle2.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Azure;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(this.dataGridView1, nameof(dataGridView1));
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colOnline,
			this.colLocal,
			this.colStatus});
			this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dataGridView1.EnableHeadersVisualStyles = false;
			this.dataGridView1.Name = nameof(dataGridView1);
			this.dataGridView1.ReadOnly = true;
			this.dataGridView1.RowHeadersVisible = false;
			this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView1.ShowEditingIcon = false;
			this.dataGridView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDoubleClick);
			// 
			// colOnline
			// 
			resources.ApplyResources(this.colOnline, nameof(colOnline));
			this.colOnline.Name = nameof(colOnline);
			this.colOnline.ReadOnly = true;
			// 
			// colLocal
			// 
			this.colLocal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colLocal.FillWeight = 20F;
			resources.ApplyResources(this.colLocal, nameof(colLocal));
			this.colLocal.Name = nameof(colLocal);
			this.colLocal.ReadOnly = true;
			// 
			// colStatus
			// 
			resources.ApplyResources(this.colStatus, nameof(colStatus));
			this.colStatus.Name = nameof(colStatus);
			this.colStatus.ReadOnly = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.bClose);
			resources.ApplyResources(this.panel1, nameof(panel1));
			this.panel1.Name = nameof(panel1);
			// 
			// bClose
			// 
			this.bClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.bClose, nameof(bClose));
			this.bClose.Name = nameof(bClose);
			this.bClose.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.bUpdateFromOnline);
			resources.ApplyResources(this.panel2, nameof(panel2));
			this.panel2.Name = nameof(panel2);
			// 
			// bUpdateFromOnline
			// 
			resources.ApplyResources(this.bUpdateFromOnline, nameof(bUpdateFromOnline));
			this.bUpdateFromOnline.Name = nameof(bUpdateFromOnline);
			this.bUpdateFromOnline.UseVisualStyleBackColor = true;
			this.bUpdateFromOnline.Click += new System.EventHandler(this.bUpdateFromOnline_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, nameof(label1));
			this.label1.Name = nameof(label1);
			// 
			// OnlineDatabaseForm
			// 
			this.AcceptButton = this.bClose;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bClose;
			this.Controls.Add(this.dataGridView1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = nameof(OnlineDatabaseForm);
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OnlineDatabaseForm_HelpButtonClicked);
			this.Load += new System.EventHandler(this.Form_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.DataGridViewTextBoxColumn colOnline;
		private System.Windows.Forms.DataGridViewTextBoxColumn colLocal;
		private System.Windows.Forms.DataGridViewTextBoxColumn colStatus;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button bClose;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button bUpdateFromOnline;
		private System.Windows.Forms.Label label1;
	}
}
