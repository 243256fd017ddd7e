namespace IceCreamCalculator
{
	partial class InterpolateForm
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
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
			btnChooseA = new System.Windows.Forms.Button();
			btnChooseB = new System.Windows.Forms.Button();
			labA = new System.Windows.Forms.Label();
			labB = new System.Windows.Forms.Label();
			tbValue = new System.Windows.Forms.TrackBar();
			table = new System.Windows.Forms.DataGridView();
			Ingredient = new System.Windows.Forms.DataGridViewTextBoxColumn();
			Weight = new System.Windows.Forms.DataGridViewTextBoxColumn();
			chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
			labPercentB = new System.Windows.Forms.Label();
			labPercentA = new System.Windows.Forms.Label();
			btnOK = new System.Windows.Forms.Button();
			btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)tbValue).BeginInit();
			((System.ComponentModel.ISupportInitialize)table).BeginInit();
			((System.ComponentModel.ISupportInitialize)chart).BeginInit();
			SuspendLayout();
			// 
			// btnChooseA
			// 
			btnChooseA.Location = new System.Drawing.Point(12, 12);
			btnChooseA.Name = "btnChooseA";
			btnChooseA.Size = new System.Drawing.Size(75, 23);
			btnChooseA.TabIndex = 0;
			btnChooseA.Text = "A...";
			btnChooseA.UseVisualStyleBackColor = true;
			btnChooseA.Click += btnChooseA_Click;
			// 
			// btnChooseB
			// 
			btnChooseB.Location = new System.Drawing.Point(93, 12);
			btnChooseB.Name = "btnChooseB";
			btnChooseB.Size = new System.Drawing.Size(75, 23);
			btnChooseB.TabIndex = 1;
			btnChooseB.Text = "B...";
			btnChooseB.UseVisualStyleBackColor = true;
			btnChooseB.Click += btnChooseB_Click;
			// 
			// labA
			// 
			labA.AutoSize = true;
			labA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			labA.Location = new System.Drawing.Point(12, 67);
			labA.Name = "labA";
			labA.Size = new System.Drawing.Size(55, 13);
			labA.TabIndex = 2;
			labA.Text = "(не задано)";
			// 
			// labB
			// 
			labB.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			labB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			labB.Location = new System.Drawing.Point(467, 67);
			labB.Name = "labB";
			labB.Size = new System.Drawing.Size(308, 23);
			labB.TabIndex = 3;
			labB.Text = "(не задано)";
			labB.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbValue
			// 
			tbValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			tbValue.Location = new System.Drawing.Point(13, 83);
			tbValue.Maximum = 100;
			tbValue.Name = "tbValue";
			tbValue.Size = new System.Drawing.Size(762, 45);
			tbValue.TabIndex = 4;
			tbValue.ValueChanged += tbValue_ValueChanged;
			// 
			// table
			// 
			table.AllowUserToAddRows = false;
			table.AllowUserToDeleteRows = false;
			table.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
			table.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			table.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.Azure;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			table.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			table.ColumnHeadersHeight = 24;
			table.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			table.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { Ingredient, Weight });
			table.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			table.EnableHeadersVisualStyles = false;
			table.Location = new System.Drawing.Point(12, 134);
			table.Name = "table";
			table.ReadOnly = true;
			table.RowHeadersVisible = false;
			table.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
			table.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			table.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			table.ShowEditingIcon = false;
			table.Size = new System.Drawing.Size(763, 292);
			table.TabIndex = 214;
			// 
			// Ingredient
			// 
			Ingredient.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			Ingredient.HeaderText = "Ингредиент";
			Ingredient.MinimumWidth = 200;
			Ingredient.Name = "Ingredient";
			Ingredient.ReadOnly = true;
			// 
			// Weight
			// 
			Weight.FillWeight = 20F;
			Weight.HeaderText = "Количество";
			Weight.MinimumWidth = 100;
			Weight.Name = "Weight";
			Weight.ReadOnly = true;
			// 
			// chart
			// 
			chart.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			chart.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.TopBottom;
			chart.BackSecondaryColor = System.Drawing.Color.FromArgb(0xE0, 0xE0, 0xE0);
			chart.BorderlineColor = System.Drawing.Color.LightGray;
			chart.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
			chartArea1.Area3DStyle.LightStyle = System.Windows.Forms.DataVisualization.Charting.LightStyle.Realistic;
			chartArea1.Area3DStyle.WallWidth = 3;
			chartArea1.AxisX.MajorGrid.Enabled = false;
			chartArea1.AxisY.MajorGrid.Enabled = false;
			chartArea1.AxisY.Maximum = 100;
			chartArea1.AxisY.Minimum = 0;
			chartArea1.AxisY.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
			chartArea1.AxisY.TitleAlignment = System.Drawing.StringAlignment.Near;
			chartArea1.BackColor = System.Drawing.Color.White;
			chartArea1.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.TopBottom;
			chartArea1.BackSecondaryColor = System.Drawing.Color.FromArgb(0xE0, 0xE0, 0xE0);
			chartArea1.Name = "ChartArea1";
			chart.ChartAreas.Add(chartArea1);
			chart.Location = new System.Drawing.Point(12, 437);
			chart.Name = "chart";
			series1.ChartArea = "ChartArea1";
			series1.IsValueShownAsLabel = true;
			series1.IsVisibleInLegend = false;
			series1.LabelFormat = "#0.00#";
			series1.Legend = "Legend1";
			series1.Name = "Data";
			series2.ChartArea = "ChartArea1";
			series2.IsValueShownAsLabel = true;
			series2.LabelFormat = "#0.00#";
			series2.Name = "Markers";
			chart.Series.Add(series1);
			chart.Series.Add(series2);
			chart.Size = new System.Drawing.Size(763, 274);
			chart.TabIndex = 215;
			chart.Text = "chart";
			title1.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
			title1.DockedToChartArea = "ChartArea1";
			title1.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Left;
			title1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			title1.ForeColor = System.Drawing.Color.Red;
			title1.Name = "Title1";
			title1.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Rotated270;
			chart.Titles.Add(title1);
			// 
			// labPercentB
			// 
			labPercentB.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			labPercentB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			labPercentB.Location = new System.Drawing.Point(467, 53);
			labPercentB.Name = "labPercentB";
			labPercentB.Size = new System.Drawing.Size(308, 23);
			labPercentB.TabIndex = 217;
			labPercentB.Text = "0%";
			labPercentB.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labPercentA
			// 
			labPercentA.AutoSize = true;
			labPercentA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			labPercentA.Location = new System.Drawing.Point(12, 53);
			labPercentA.Name = "labPercentA";
			labPercentA.Size = new System.Drawing.Size(47, 13);
			labPercentA.TabIndex = 216;
			labPercentA.Text = "(не задано)";
			// 
			// btnOK
			// 
			btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			btnOK.Location = new System.Drawing.Point(313, 728);
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(75, 23);
			btnOK.TabIndex = 218;
			btnOK.Text = "OK";
			btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(395, 727);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex = 219;
			btnCancel.Text = "Отмена";
			btnCancel.UseVisualStyleBackColor = true;
			// 
			// InterpolateForm
			// 
			AcceptButton = btnOK;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(783, 763);
			Controls.Add(btnCancel);
			Controls.Add(btnOK);
			Controls.Add(chart);
			Controls.Add(table);
			Controls.Add(tbValue);
			Controls.Add(labB);
			Controls.Add(labA);
			Controls.Add(btnChooseB);
			Controls.Add(btnChooseA);
			Controls.Add(labPercentB);
			Controls.Add(labPercentA);
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "InterpolateForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Интерполяция/экстраполяция рецептов";
			HelpButtonClicked += InterpolateForm_HelpButtonClicked;
			Load += InterpolateForm_Load;
			((System.ComponentModel.ISupportInitialize)tbValue).EndInit();
			((System.ComponentModel.ISupportInitialize)table).EndInit();
			((System.ComponentModel.ISupportInitialize)chart).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Button btnChooseA;
		private System.Windows.Forms.Button btnChooseB;
		private System.Windows.Forms.Label labA;
		private System.Windows.Forms.Label labB;
		private System.Windows.Forms.TrackBar tbValue;
		private System.Windows.Forms.DataGridView table;
		private System.Windows.Forms.DataGridViewTextBoxColumn Ingredient;
		private System.Windows.Forms.DataGridViewTextBoxColumn Weight;
		private System.Windows.Forms.DataVisualization.Charting.Chart chart;
		private System.Windows.Forms.Label labPercentB;
		private System.Windows.Forms.Label labPercentA;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
