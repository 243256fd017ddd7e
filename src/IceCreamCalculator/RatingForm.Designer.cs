namespace IceCreamCalculator
{
    partial class RatingForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RatingForm));
            this.overallLabel = new System.Windows.Forms.Label();
            this.oallStar1 = new System.Windows.Forms.Button();
            this.oallStar2 = new System.Windows.Forms.Button();
            this.oallStar3 = new System.Windows.Forms.Button();
            this.oallStar4 = new System.Windows.Forms.Button();
            this.oallStar5 = new System.Windows.Forms.Button();
            this.textTheme = new System.Windows.Forms.Button();
            this.tallStar5 = new System.Windows.Forms.Button();
            this.tallStar2 = new System.Windows.Forms.Button();
            this.tallStar4 = new System.Windows.Forms.Button();
            this.tallStar3 = new System.Windows.Forms.Button();
            this.timeLabel = new System.Windows.Forms.Label();
            this.ballStar1 = new System.Windows.Forms.Button();
            this.ballStar2 = new System.Windows.Forms.Button();
            this.ballStar4 = new System.Windows.Forms.Button();
            this.ballStar3 = new System.Windows.Forms.Button();
            this.ballStar5 = new System.Windows.Forms.Button();
            this.tasteLabel = new System.Windows.Forms.Label();
            this.btallStar1 = new System.Windows.Forms.Button();
            this.btallStar2 = new System.Windows.Forms.Button();
            this.btallStar4 = new System.Windows.Forms.Button();
            this.btallStar3 = new System.Windows.Forms.Button();
            this.btallStar5 = new System.Windows.Forms.Button();
            this.visualLabel = new System.Windows.Forms.Label();
            this.vallStar1 = new System.Windows.Forms.Button();
            this.vallStar2 = new System.Windows.Forms.Button();
            this.vallStar4 = new System.Windows.Forms.Button();
            this.vallStar3 = new System.Windows.Forms.Button();
            this.vallStar5 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // overallLabel
            // 
            resources.ApplyResources(this.overallLabel, "overallLabel");
            this.overallLabel.Name = "overallLabel";
            // 
            // oallStar1
            // 
            this.oallStar1.FlatAppearance.BorderSize = 0;
            this.oallStar1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.oallStar1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.oallStar1, "oallStar1");
            this.oallStar1.Name = "oallStar1";
            this.oallStar1.Tag = "0";
            this.oallStar1.UseVisualStyleBackColor = true;
            this.oallStar1.Paint += new System.Windows.Forms.PaintEventHandler(this.OAllStarPaint);
            this.oallStar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OAllStarMouseDown);
            // 
            // oallStar2
            // 
            this.oallStar2.FlatAppearance.BorderSize = 0;
            this.oallStar2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.oallStar2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.oallStar2, "oallStar2");
            this.oallStar2.Name = "oallStar2";
            this.oallStar2.Tag = "1";
            this.oallStar2.UseVisualStyleBackColor = true;
            this.oallStar2.Paint += new System.Windows.Forms.PaintEventHandler(this.OAllStarPaint);
            this.oallStar2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OAllStarMouseDown);
            // 
            // oallStar3
            // 
            this.oallStar3.FlatAppearance.BorderSize = 0;
            this.oallStar3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.oallStar3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.oallStar3, "oallStar3");
            this.oallStar3.Name = "oallStar3";
            this.oallStar3.Tag = "2";
            this.oallStar3.UseVisualStyleBackColor = true;
            this.oallStar3.Paint += new System.Windows.Forms.PaintEventHandler(this.OAllStarPaint);
            this.oallStar3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OAllStarMouseDown);
            // 
            // oallStar4
            // 
            this.oallStar4.FlatAppearance.BorderSize = 0;
            this.oallStar4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.oallStar4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.oallStar4, "oallStar4");
            this.oallStar4.Name = "oallStar4";
            this.oallStar4.Tag = "3";
            this.oallStar4.UseVisualStyleBackColor = true;
            this.oallStar4.Paint += new System.Windows.Forms.PaintEventHandler(this.OAllStarPaint);
            this.oallStar4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OAllStarMouseDown);
            // 
            // oallStar5
            // 
            this.oallStar5.FlatAppearance.BorderSize = 0;
            this.oallStar5.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.oallStar5.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.oallStar5, "oallStar5");
            this.oallStar5.Name = "oallStar5";
            this.oallStar5.Tag = "4";
            this.oallStar5.UseVisualStyleBackColor = true;
            this.oallStar5.Paint += new System.Windows.Forms.PaintEventHandler(this.OAllStarPaint);
            this.oallStar5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OAllStarMouseDown);
            // 
            // textTheme
            // 
            this.textTheme.FlatAppearance.BorderSize = 0;
            this.textTheme.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.textTheme.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.textTheme, "textTheme");
            this.textTheme.Name = "textTheme";
            this.textTheme.Tag = "4";
            this.textTheme.UseVisualStyleBackColor = true;
            this.textTheme.Paint += new System.Windows.Forms.PaintEventHandler(this.TAllStarPaint);
            this.textTheme.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TAllStarMouseDown);
            // 
            // tallStar5
            // 
            this.tallStar5.FlatAppearance.BorderSize = 0;
            this.tallStar5.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.tallStar5.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tallStar5, "tallStar5");
            this.tallStar5.Name = "tallStar5";
            this.tallStar5.Tag = "3";
            this.tallStar5.UseVisualStyleBackColor = true;
            this.tallStar5.Paint += new System.Windows.Forms.PaintEventHandler(this.TAllStarPaint);
            this.tallStar5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TAllStarMouseDown);
            // 
            // tallStar2
            // 
            this.tallStar2.FlatAppearance.BorderSize = 0;
            this.tallStar2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.tallStar2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tallStar2, "tallStar2");
            this.tallStar2.Name = "tallStar2";
            this.tallStar2.Tag = "2";
            this.tallStar2.UseVisualStyleBackColor = true;
            this.tallStar2.Paint += new System.Windows.Forms.PaintEventHandler(this.TAllStarPaint);
            this.tallStar2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TAllStarMouseDown);
            // 
            // tallStar4
            // 
            this.tallStar4.FlatAppearance.BorderSize = 0;
            this.tallStar4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.tallStar4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tallStar4, "tallStar4");
            this.tallStar4.Name = "tallStar4";
            this.tallStar4.Tag = "1";
            this.tallStar4.UseVisualStyleBackColor = true;
            this.tallStar4.Paint += new System.Windows.Forms.PaintEventHandler(this.TAllStarPaint);
            this.tallStar4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TAllStarMouseDown);
            // 
            // tallStar3
            // 
            this.tallStar3.FlatAppearance.BorderSize = 0;
            this.tallStar3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.tallStar3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tallStar3, "tallStar3");
            this.tallStar3.Name = "tallStar3";
            this.tallStar3.Tag = "0";
            this.tallStar3.UseVisualStyleBackColor = true;
            this.tallStar3.Paint += new System.Windows.Forms.PaintEventHandler(this.TAllStarPaint);
            this.tallStar3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TAllStarMouseDown);
            // 
            // timeLabel
            // 
            resources.ApplyResources(this.timeLabel, "timeLabel");
            this.timeLabel.Name = "timeLabel";
            // 
            // ballStar1
            // 
            this.ballStar1.FlatAppearance.BorderSize = 0;
            this.ballStar1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ballStar1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.ballStar1, "ballStar1");
            this.ballStar1.Name = "ballStar1";
            this.ballStar1.Tag = "4";
            this.ballStar1.UseVisualStyleBackColor = true;
            this.ballStar1.Paint += new System.Windows.Forms.PaintEventHandler(this.BAllStarPaint);
            this.ballStar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BAllStarMouseDown);
            // 
            // ballStar2
            // 
            this.ballStar2.FlatAppearance.BorderSize = 0;
            this.ballStar2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ballStar2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.ballStar2, "ballStar2");
            this.ballStar2.Name = "ballStar2";
            this.ballStar2.Tag = "3";
            this.ballStar2.UseVisualStyleBackColor = true;
            this.ballStar2.Paint += new System.Windows.Forms.PaintEventHandler(this.BAllStarPaint);
            this.ballStar2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BAllStarMouseDown);
            // 
            // ballStar4
            // 
            this.ballStar4.FlatAppearance.BorderSize = 0;
            this.ballStar4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ballStar4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.ballStar4, "ballStar4");
            this.ballStar4.Name = "ballStar4";
            this.ballStar4.Tag = "2";
            this.ballStar4.UseVisualStyleBackColor = true;
            this.ballStar4.Paint += new System.Windows.Forms.PaintEventHandler(this.BAllStarPaint);
            this.ballStar4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BAllStarMouseDown);
            // 
            // ballStar3
            // 
            this.ballStar3.FlatAppearance.BorderSize = 0;
            this.ballStar3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ballStar3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.ballStar3, "ballStar3");
            this.ballStar3.Name = "ballStar3";
            this.ballStar3.Tag = "1";
            this.ballStar3.UseVisualStyleBackColor = true;
            this.ballStar3.Paint += new System.Windows.Forms.PaintEventHandler(this.BAllStarPaint);
            this.ballStar3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BAllStarMouseDown);
            // 
            // ballStar5
            // 
            this.ballStar5.FlatAppearance.BorderSize = 0;
            this.ballStar5.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ballStar5.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.ballStar5, "ballStar5");
            this.ballStar5.Name = "ballStar5";
            this.ballStar5.Tag = "0";
            this.ballStar5.UseVisualStyleBackColor = true;
            this.ballStar5.Paint += new System.Windows.Forms.PaintEventHandler(this.BAllStarPaint);
            this.ballStar5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BAllStarMouseDown);
            // 
            // tasteLabel
            // 
            resources.ApplyResources(this.tasteLabel, "tasteLabel");
            this.tasteLabel.Name = "tasteLabel";
            // 
            // btallStar1
            // 
            this.btallStar1.FlatAppearance.BorderSize = 0;
            this.btallStar1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btallStar1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btallStar1, "btallStar1");
            this.btallStar1.Name = "btallStar1";
            this.btallStar1.Tag = "4";
            this.btallStar1.UseVisualStyleBackColor = true;
            this.btallStar1.Paint += new System.Windows.Forms.PaintEventHandler(this.BtAllStarPaint);
            this.btallStar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtAllStarMouseDown);
            // 
            // btallStar2
            // 
            this.btallStar2.FlatAppearance.BorderSize = 0;
            this.btallStar2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btallStar2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btallStar2, "btallStar2");
            this.btallStar2.Name = "btallStar2";
            this.btallStar2.Tag = "3";
            this.btallStar2.UseVisualStyleBackColor = true;
            this.btallStar2.Paint += new System.Windows.Forms.PaintEventHandler(this.BtAllStarPaint);
            this.btallStar2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtAllStarMouseDown);
            // 
            // btallStar4
            // 
            this.btallStar4.FlatAppearance.BorderSize = 0;
            this.btallStar4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btallStar4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btallStar4, "btallStar4");
            this.btallStar4.Name = "btallStar4";
            this.btallStar4.Tag = "2";
            this.btallStar4.UseVisualStyleBackColor = true;
            this.btallStar4.Paint += new System.Windows.Forms.PaintEventHandler(this.BtAllStarPaint);
            this.btallStar4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtAllStarMouseDown);
            // 
            // btallStar3
            // 
            this.btallStar3.FlatAppearance.BorderSize = 0;
            this.btallStar3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btallStar3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btallStar3, "btallStar3");
            this.btallStar3.Name = "btallStar3";
            this.btallStar3.Tag = "1";
            this.btallStar3.UseVisualStyleBackColor = true;
            this.btallStar3.Paint += new System.Windows.Forms.PaintEventHandler(this.BtAllStarPaint);
            this.btallStar3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtAllStarMouseDown);
            // 
            // btallStar5
            // 
            this.btallStar5.FlatAppearance.BorderSize = 0;
            this.btallStar5.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btallStar5.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btallStar5, "btallStar5");
            this.btallStar5.Name = "btallStar5";
            this.btallStar5.Tag = "0";
            this.btallStar5.UseVisualStyleBackColor = true;
            this.btallStar5.Paint += new System.Windows.Forms.PaintEventHandler(this.BtAllStarPaint);
            this.btallStar5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtAllStarMouseDown);
            // 
            // visualLabel
            // 
            resources.ApplyResources(this.visualLabel, "visualLabel");
            this.visualLabel.Name = "visualLabel";
            // 
            // vallStar1
            // 
            this.vallStar1.FlatAppearance.BorderSize = 0;
            this.vallStar1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.vallStar1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.vallStar1, "vallStar1");
            this.vallStar1.Name = "vallStar1";
            this.vallStar1.Tag = "4";
            this.vallStar1.UseVisualStyleBackColor = true;
            this.vallStar1.Paint += new System.Windows.Forms.PaintEventHandler(this.VAllStarPaint);
            this.vallStar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VAllStarMouseDown);
            // 
            // vallStar2
            // 
            this.vallStar2.FlatAppearance.BorderSize = 0;
            this.vallStar2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.vallStar2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.vallStar2, "vallStar2");
            this.vallStar2.Name = "vallStar2";
            this.vallStar2.Tag = "3";
            this.vallStar2.UseVisualStyleBackColor = true;
            this.vallStar2.Paint += new System.Windows.Forms.PaintEventHandler(this.VAllStarPaint);
            this.vallStar2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VAllStarMouseDown);
            // 
            // vallStar4
            // 
            this.vallStar4.FlatAppearance.BorderSize = 0;
            this.vallStar4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.vallStar4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.vallStar4, "vallStar4");
            this.vallStar4.Name = "vallStar4";
            this.vallStar4.Tag = "2";
            this.vallStar4.UseVisualStyleBackColor = true;
            this.vallStar4.Paint += new System.Windows.Forms.PaintEventHandler(this.VAllStarPaint);
            this.vallStar4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VAllStarMouseDown);
            // 
            // vallStar3
            // 
            this.vallStar3.FlatAppearance.BorderSize = 0;
            this.vallStar3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.vallStar3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.vallStar3, "vallStar3");
            this.vallStar3.Name = "vallStar3";
            this.vallStar3.Tag = "1";
            this.vallStar3.UseVisualStyleBackColor = true;
            this.vallStar3.Paint += new System.Windows.Forms.PaintEventHandler(this.VAllStarPaint);
            this.vallStar3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VAllStarMouseDown);
            // 
            // vallStar5
            // 
            this.vallStar5.FlatAppearance.BorderSize = 0;
            this.vallStar5.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.vallStar5.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.vallStar5, "vallStar5");
            this.vallStar5.Name = "vallStar5";
            this.vallStar5.Tag = "0";
            this.vallStar5.UseVisualStyleBackColor = true;
            this.vallStar5.Paint += new System.Windows.Forms.PaintEventHandler(this.VAllStarPaint);
            this.vallStar5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VAllStarMouseDown);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // RatingForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.vallStar1);
            this.Controls.Add(this.vallStar2);
            this.Controls.Add(this.vallStar4);
            this.Controls.Add(this.vallStar3);
            this.Controls.Add(this.vallStar5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btallStar1);
            this.Controls.Add(this.btallStar2);
            this.Controls.Add(this.btallStar4);
            this.Controls.Add(this.btallStar3);
            this.Controls.Add(this.btallStar5);
            this.Controls.Add(this.visualLabel);
            this.Controls.Add(this.ballStar1);
            this.Controls.Add(this.ballStar2);
            this.Controls.Add(this.ballStar4);
            this.Controls.Add(this.ballStar3);
            this.Controls.Add(this.ballStar5);
            this.Controls.Add(this.tasteLabel);
            this.Controls.Add(this.textTheme);
            this.Controls.Add(this.tallStar5);
            this.Controls.Add(this.tallStar2);
            this.Controls.Add(this.tallStar4);
            this.Controls.Add(this.tallStar3);
            this.Controls.Add(this.timeLabel);
            this.Controls.Add(this.oallStar5);
            this.Controls.Add(this.oallStar4);
            this.Controls.Add(this.oallStar3);
            this.Controls.Add(this.oallStar2);
            this.Controls.Add(this.oallStar1);
            this.Controls.Add(this.overallLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RatingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.RatingForm_HelpButtonClicked);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label overallLabel;
        private System.Windows.Forms.Button oallStar1;
        private System.Windows.Forms.Button oallStar2;
        private System.Windows.Forms.Button oallStar3;
        private System.Windows.Forms.Button oallStar4;
        private System.Windows.Forms.Button oallStar5;
        private System.Windows.Forms.Button textTheme;
        private System.Windows.Forms.Button tallStar5;
        private System.Windows.Forms.Button tallStar2;
        private System.Windows.Forms.Button tallStar4;
        private System.Windows.Forms.Button tallStar3;
        private System.Windows.Forms.Label timeLabel;
        private System.Windows.Forms.Button ballStar1;
        private System.Windows.Forms.Button ballStar2;
        private System.Windows.Forms.Button ballStar4;
        private System.Windows.Forms.Button ballStar3;
        private System.Windows.Forms.Button ballStar5;
        private System.Windows.Forms.Label tasteLabel;
        private System.Windows.Forms.Button btallStar1;
        private System.Windows.Forms.Button btallStar2;
        private System.Windows.Forms.Button btallStar4;
        private System.Windows.Forms.Button btallStar3;
        private System.Windows.Forms.Button btallStar5;
        private System.Windows.Forms.Label visualLabel;
        private System.Windows.Forms.Button vallStar1;
        private System.Windows.Forms.Button vallStar2;
        private System.Windows.Forms.Button vallStar4;
        private System.Windows.Forms.Button vallStar3;
        private System.Windows.Forms.Button vallStar5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button button1;
    }
}
