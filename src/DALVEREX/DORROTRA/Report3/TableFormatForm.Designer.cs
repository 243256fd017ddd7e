namespace DALVEREX.DORROTRA.Report3
{
  partial class TableFormatForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableFormatForm));
      this.CBType = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.BWhole = new System.Windows.Forms.CheckBox();
      this.BCenter = new System.Windows.Forms.CheckBox();
      this.BVert = new System.Windows.Forms.CheckBox();
      this.BHor = new System.Windows.Forms.CheckBox();
      this.BLeft = new System.Windows.Forms.CheckBox();
      this.BRight = new System.Windows.Forms.CheckBox();
      this.BBot = new System.Windows.Forms.CheckBox();
      this.BInnerV = new System.Windows.Forms.CheckBox();
      this.BInnerH = new System.Windows.Forms.CheckBox();
      this.BTop = new System.Windows.Forms.CheckBox();
      this.labelText = new System.Windows.Forms.Label();
      this.labelBorder = new System.Windows.Forms.Label();
      this.labelThickness = new System.Windows.Forms.Label();
      this.labelBack = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.BText = new System.Windows.Forms.Button();
      this.BBack = new System.Windows.Forms.Button();
      this.BBorder = new System.Windows.Forms.Button();
      this.labelUnit = new System.Windows.Forms.Label();
      this.NumThickness = new System.Windows.Forms.NumericUpDown();
      this.PreviewImage = new System.Windows.Forms.PictureBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.BOK = new System.Windows.Forms.Button();
      this.BCancel = new System.Windows.Forms.Button();
      this.BGetCode = new System.Windows.Forms.Button();
      this.TBName = new System.Windows.Forms.TextBox();
      this.labelName = new System.Windows.Forms.Label();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.NumThickness)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.PreviewImage)).BeginInit();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // CBType
      // 
      this.CBType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.CBType.FormattingEnabled = true;
      this.CBType.Items.AddRange(new object[] {
            "Whole table",
            "Header",
            "Even rows",
            "Odd rows",
            "Even columns",
            "Odd columns",
            "First column"});
      this.CBType.Location = new System.Drawing.Point(12, 25);
      this.CBType.Name = "CBType";
      this.CBType.Size = new System.Drawing.Size(184, 21);
      this.CBType.TabIndex = 0;
      this.CBType.SelectedIndexChanged += new System.EventHandler(this.BUpdate_Click);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(77, 13);
      this.label1.TabIndex = 1;
      this.label1.Text = "Formatting for:";
      // 
      // BWhole
      // 
      this.BWhole.Appearance = System.Windows.Forms.Appearance.Button;
      this.BWhole.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
      this.BWhole.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.BWhole.Image = ((System.Drawing.Image)(resources.GetObject("BWhole.Image")));
      this.BWhole.Location = new System.Drawing.Point(9, 59);
      this.BWhole.Name = "BWhole";
      this.BWhole.Size = new System.Drawing.Size(60, 58);
      this.BWhole.TabIndex = 2;
      this.BWhole.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.BWhole.UseVisualStyleBackColor = true;
      this.BWhole.CheckedChanged += new System.EventHandler(this.BWhole_CheckedChanged);
      // 
      // BCenter
      // 
      this.BCenter.Appearance = System.Windows.Forms.Appearance.Button;
      this.BCenter.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
      this.BCenter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.BCenter.Image = ((System.Drawing.Image)(resources.GetObject("BCenter.Image")));
      this.BCenter.Location = new System.Drawing.Point(75, 59);
      this.BCenter.Name = "BCenter";
      this.BCenter.Size = new System.Drawing.Size(60, 58);
      this.BCenter.TabIndex = 3;
      this.BCenter.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.BCenter.UseVisualStyleBackColor = true;
      this.BCenter.CheckedChanged += new System.EventHandler(this.BCenter_CheckedChanged);
      // 
      // BVert
      // 
      this.BVert.Appearance = System.Windows.Forms.Appearance.Button;
      this.BVert.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
      this.BVert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.BVert.Image = ((System.Drawing.Image)(resources.GetObject("BVert.Image")));
      this.BVert.Location = new System.Drawing.Point(141, 59);
      this.BVert.Name = "BVert";
      this.BVert.Size = new System.Drawing.Size(60, 58);
      this.BVert.TabIndex = 4;
      this.BVert.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.BVert.UseVisualStyleBackColor = true;
      this.BVert.CheckedChanged += new System.EventHandler(this.BVert_CheckedChanged);
      // 
      // BHor
      // 
      this.BHor.Appearance = System.Windows.Forms.Appearance.Button;
      this.BHor.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
      this.BHor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.BHor.Image = ((System.Drawing.Image)(resources.GetObject("BHor.Image")));
      this.BHor.Location = new System.Drawing.Point(207, 59);
      this.BHor.Name = "BHor";
      this.BHor.Size = new System.Drawing.Size(60, 58);
      this.BHor.TabIndex = 5;
      this.BHor.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.BHor.UseVisualStyleBackColor = true;
      this.BHor.CheckedChanged += new System.EventHandler(this.BHor_CheckedChanged);
      // 
      // BLeft
      // 
      this.BLeft.Appearance = System.Windows.Forms.Appearance.Button;
      this.BLeft.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
      this.BLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.BLeft.Image = ((System.Drawing.Image)(resources.GetObject("BLeft.Image")));
      this.BLeft.Location = new System.Drawing.Point(9, 123);
      this.BLeft.Name = "BLeft";
      this.BLeft.Size = new System.Drawing.Size(60, 58);
      this.BLeft.TabIndex = 6;
      this.BLeft.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.BLeft.UseVisualStyleBackColor = true;
      this.BLeft.CheckedChanged += new System.EventHandler(this.B_CheckedChanged);
      // 
      // BRight
      // 
      this.BRight.Appearance = System.Windows.Forms.Appearance.Button;
      this.BRight.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
      this.BRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.BRight.Image = ((System.Drawing.Image)(resources.GetObject("BRight.Image")));
      this.BRight.Location = new System.Drawing.Point(75, 123);
      this.BRight.Name = "BRight";
      this.BRight.Size = new System.Drawing.Size(60, 58);
      this.BRight.TabIndex = 7;
      this.BRight.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.BRight.UseVisualStyleBackColor = true;
      this.BRight.CheckedChanged += new System.EventHandler(this.B_CheckedChanged);
      // 
      // BBot
      // 
      this.BBot.Appearance = System.Windows.Forms.Appearance.Button;
      this.BBot.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
      this.BBot.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.BBot.Image = ((System.Drawing.Image)(resources.GetObject("BBot.Image")));
      this.BBot.Location = new System.Drawing.Point(140, 123);
      this.BBot.Name = "BBot";
      this.BBot.Size = new System.Drawing.Size(60, 58);
      this.BBot.TabIndex = 8;
      this.BBot.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.BBot.UseVisualStyleBackColor = true;
      this.BBot.CheckedChanged += new System.EventHandler(this.B_CheckedChanged);
      // 
      // BInnerV
      // 
      this.BInnerV.Appearance = System.Windows.Forms.Appearance.Button;
      this.BInnerV.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
      this.BInnerV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.BInnerV.Image = ((System.Drawing.Image)(resources.GetObject("BInnerV.Image")));
      this.BInnerV.Location = new System.Drawing.Point(337, 123);
      this.BInnerV.Name = "BInnerV";
      this.BInnerV.Size = new System.Drawing.Size(60, 58);
      this.BInnerV.TabIndex = 11;
      this.BInnerV.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.BInnerV.UseVisualStyleBackColor = true;
      this.BInnerV.CheckedChanged += new System.EventHandler(this.B_CheckedChanged);
      // 
      // BInnerH
      // 
      this.BInnerH.Appearance = System.Windows.Forms.Appearance.Button;
      this.BInnerH.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
      this.BInnerH.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.BInnerH.Image = ((System.Drawing.Image)(resources.GetObject("BInnerH.Image")));
      this.BInnerH.Location = new System.Drawing.Point(272, 123);
      this.BInnerH.Name = "BInnerH";
      this.BInnerH.Size = new System.Drawing.Size(60, 58);
      this.BInnerH.TabIndex = 10;
      this.BInnerH.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.BInnerH.UseVisualStyleBackColor = true;
      this.BInnerH.CheckedChanged += new System.EventHandler(this.B_CheckedChanged);
      // 
      // BTop
      // 
      this.BTop.Appearance = System.Windows.Forms.Appearance.Button;
      this.BTop.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
      this.BTop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.BTop.Image = ((System.Drawing.Image)(resources.GetObject("BTop.Image")));
      this.BTop.Location = new System.Drawing.Point(206, 123);
      this.BTop.Name = "BTop";
      this.BTop.Size = new System.Drawing.Size(60, 58);
      this.BTop.TabIndex = 9;
      this.BTop.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.BTop.UseVisualStyleBackColor = true;
      this.BTop.CheckedChanged += new System.EventHandler(this.B_CheckedChanged);
      // 
      // labelText
      // 
      this.labelText.AutoSize = true;
      this.labelText.Location = new System.Drawing.Point(352, 16);
      this.labelText.Name = "labelText";
      this.labelText.Size = new System.Drawing.Size(54, 13);
      this.labelText.TabIndex = 20;
      this.labelText.Text = "Text color";
      this.labelText.Visible = false;
      // 
      // labelBorder
      // 
      this.labelBorder.AutoSize = true;
      this.labelBorder.Location = new System.Drawing.Point(98, 16);
      this.labelBorder.Name = "labelBorder";
      this.labelBorder.Size = new System.Drawing.Size(64, 13);
      this.labelBorder.TabIndex = 22;
      this.labelBorder.Text = "Border color";
      // 
      // labelThickness
      // 
      this.labelThickness.AutoSize = true;
      this.labelThickness.Location = new System.Drawing.Point(6, 16);
      this.labelThickness.Name = "labelThickness";
      this.labelThickness.Size = new System.Drawing.Size(66, 13);
      this.labelThickness.TabIndex = 24;
      this.labelThickness.Text = "Border width";
      // 
      // labelBack
      // 
      this.labelBack.AutoSize = true;
      this.labelBack.Location = new System.Drawing.Point(225, 16);
      this.labelBack.Name = "labelBack";
      this.labelBack.Size = new System.Drawing.Size(58, 13);
      this.labelBack.TabIndex = 28;
      this.labelBack.Text = "Background";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.BText);
      this.groupBox1.Controls.Add(this.BBack);
      this.groupBox1.Controls.Add(this.BBorder);
      this.groupBox1.Controls.Add(this.labelUnit);
      this.groupBox1.Controls.Add(this.labelThickness);
      this.groupBox1.Controls.Add(this.NumThickness);
      this.groupBox1.Controls.Add(this.BInnerV);
      this.groupBox1.Controls.Add(this.labelBack);
      this.groupBox1.Controls.Add(this.BInnerH);
      this.groupBox1.Controls.Add(this.labelBorder);
      this.groupBox1.Controls.Add(this.BTop);
      this.groupBox1.Controls.Add(this.BBot);
      this.groupBox1.Controls.Add(this.labelText);
      this.groupBox1.Controls.Add(this.BRight);
      this.groupBox1.Controls.Add(this.BWhole);
      this.groupBox1.Controls.Add(this.BLeft);
      this.groupBox1.Controls.Add(this.BCenter);
      this.groupBox1.Controls.Add(this.BHor);
      this.groupBox1.Controls.Add(this.BVert);
      this.groupBox1.Location = new System.Drawing.Point(12, 52);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(404, 189);
      this.groupBox1.TabIndex = 30;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Whole table";
      // 
      // BText
      // 
      this.BText.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.BText.Location = new System.Drawing.Point(355, 30);
      this.BText.Name = "BText";
      this.BText.Size = new System.Drawing.Size(113, 23);
      this.BText.TabIndex = 36;
      this.BText.UseVisualStyleBackColor = true;
      this.BText.Visible = false;
      this.BText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PickColor);
      // 
      // BBack
      // 
      this.BBack.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.BBack.Location = new System.Drawing.Point(228, 30);
      this.BBack.Name = "BBack";
      this.BBack.Size = new System.Drawing.Size(113, 23);
      this.BBack.TabIndex = 35;
      this.BBack.UseVisualStyleBackColor = true;
      this.BBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PickColor);
      // 
      // BBorder
      // 
      this.BBorder.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.BBorder.Location = new System.Drawing.Point(101, 30);
      this.BBorder.Name = "BBorder";
      this.BBorder.Size = new System.Drawing.Size(113, 23);
      this.BBorder.TabIndex = 34;
      this.BBorder.UseVisualStyleBackColor = true;
      this.BBorder.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PickColor);
      // 
      // labelUnit
      // 
      this.labelUnit.AutoSize = true;
      this.labelUnit.Location = new System.Drawing.Point(76, 39);
      this.labelUnit.Name = "labelUnit";
      this.labelUnit.Size = new System.Drawing.Size(16, 13);
      this.labelUnit.TabIndex = 33;
      this.labelUnit.Text = "pt";
      // 
      // NumThickness
      // 
      this.NumThickness.DecimalPlaces = 2;
      this.NumThickness.Location = new System.Drawing.Point(9, 33);
      this.NumThickness.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
      this.NumThickness.Name = "NumThickness";
      this.NumThickness.Size = new System.Drawing.Size(63, 20);
      this.NumThickness.TabIndex = 32;
      this.NumThickness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.NumThickness.ValueChanged += new System.EventHandler(this.NumThickness_ValueChanged);
      // 
      // PreviewImage
      // 
      this.PreviewImage.BackColor = System.Drawing.Color.White;
      this.PreviewImage.Location = new System.Drawing.Point(8, 16);
      this.PreviewImage.Name = "PreviewImage";
      this.PreviewImage.Size = new System.Drawing.Size(388, 141);
      this.PreviewImage.TabIndex = 0;
      this.PreviewImage.TabStop = false;
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.Color.White;
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel1.Controls.Add(this.PreviewImage);
      this.panel1.Location = new System.Drawing.Point(12, 247);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(406, 176);
      this.panel1.TabIndex = 33;
      // 
      // BOK
      // 
      this.BOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.BOK.Location = new System.Drawing.Point(136, 429);
      this.BOK.Name = "BOK";
      this.BOK.Size = new System.Drawing.Size(75, 23);
      this.BOK.TabIndex = 34;
      this.BOK.Text = "OK";
      this.BOK.UseVisualStyleBackColor = true;
      this.BOK.Click += new System.EventHandler(this.BOK_Click);
      // 
      // BCancel
      // 
      this.BCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.BCancel.Location = new System.Drawing.Point(218, 428);
      this.BCancel.Name = "BCancel";
      this.BCancel.Size = new System.Drawing.Size(75, 23);
      this.BCancel.TabIndex = 35;
      this.BCancel.Text = "Cancel";
      this.BCancel.UseVisualStyleBackColor = true;
      // 
      // BGetCode
      // 
      this.BGetCode.Location = new System.Drawing.Point(12, 429);
      this.BGetCode.Name = "BGetCode";
      this.BGetCode.Size = new System.Drawing.Size(75, 23);
      this.BGetCode.TabIndex = 36;
      this.BGetCode.Text = "Get code";
      this.BGetCode.UseVisualStyleBackColor = true;
      this.BGetCode.Click += new System.EventHandler(this.BGetCode_Click);
      // 
      // TBName
      // 
      this.TBName.Location = new System.Drawing.Point(203, 25);
      this.TBName.Name = "TBName";
      this.TBName.Size = new System.Drawing.Size(213, 20);
      this.TBName.TabIndex = 37;
      // 
      // labelName
      // 
      this.labelName.AutoSize = true;
      this.labelName.Location = new System.Drawing.Point(204, 9);
      this.labelName.Name = "labelName";
      this.labelName.Size = new System.Drawing.Size(35, 13);
      this.labelName.TabIndex = 38;
      this.labelName.Text = "Name:";
      // 
      // TableFormatForm
      // 
      this.AcceptButton = this.BOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.BCancel;
      this.ClientSize = new System.Drawing.Size(428, 459);
      this.Controls.Add(this.labelName);
      this.Controls.Add(this.TBName);
      this.Controls.Add(this.BGetCode);
      this.Controls.Add(this.BCancel);
      this.Controls.Add(this.BOK);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.CBType);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "TableFormatForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Table format";
      this.Load += new System.EventHandler(this.TableFormatForm_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.NumThickness)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.PreviewImage)).EndInit();
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.ComboBox CBType;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.CheckBox BWhole;
    private System.Windows.Forms.CheckBox BCenter;
    private System.Windows.Forms.CheckBox BVert;
    private System.Windows.Forms.CheckBox BHor;
    private System.Windows.Forms.CheckBox BLeft;
    private System.Windows.Forms.CheckBox BRight;
    private System.Windows.Forms.CheckBox BBot;
    private System.Windows.Forms.CheckBox BInnerV;
    private System.Windows.Forms.CheckBox BInnerH;
    private System.Windows.Forms.CheckBox BTop;
    private System.Windows.Forms.Label labelText;
    private System.Windows.Forms.Label labelBorder;
    private System.Windows.Forms.Label labelThickness;
    private System.Windows.Forms.Label labelBack;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.PictureBox PreviewImage;
    private System.Windows.Forms.Label labelUnit;
    private System.Windows.Forms.NumericUpDown NumThickness;
    private System.Windows.Forms.Button BBorder;
    private System.Windows.Forms.Button BText;
    private System.Windows.Forms.Button BBack;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button BOK;
    private System.Windows.Forms.Button BCancel;
    private System.Windows.Forms.Button BGetCode;
    private System.Windows.Forms.TextBox TBName;
    private System.Windows.Forms.Label labelName;
  }
}
