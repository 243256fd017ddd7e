namespace IceCreamCalculator
{
    partial class CustomWeightsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomWeightsForm));
            this.txtPw5 = new System.Windows.Forms.TextBox();
            this.lblIngr5 = new System.Windows.Forms.Label();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.lblCustom = new System.Windows.Forms.Label();
            this.txtPw4 = new System.Windows.Forms.TextBox();
            this.lblIngr4 = new System.Windows.Forms.Label();
            this.txtPw3 = new System.Windows.Forms.TextBox();
            this.lblIngr3 = new System.Windows.Forms.Label();
            this.txtPw2 = new System.Windows.Forms.TextBox();
            this.lblIngr2 = new System.Windows.Forms.Label();
            this.txtPw1 = new System.Windows.Forms.TextBox();
            this.lblIngr1 = new System.Windows.Forms.Label();
            this.lblSugarsOther4 = new System.Windows.Forms.Label();
            this.lblSugarsOther3 = new System.Windows.Forms.Label();
            this.lblSugarsOthers = new System.Windows.Forms.Label();
            this.lblSugarsOther1 = new System.Windows.Forms.Label();
            this.lblSugarsOther = new System.Windows.Forms.Label();
            this.txtPx5 = new System.Windows.Forms.TextBox();
            this.lblSugarsOther5 = new System.Windows.Forms.Label();
            this.txtPx4 = new System.Windows.Forms.TextBox();
            this.lblPx4 = new System.Windows.Forms.Label();
            this.txtPx3 = new System.Windows.Forms.TextBox();
            this.lblPx3 = new System.Windows.Forms.Label();
            this.txtPx2 = new System.Windows.Forms.TextBox();
            this.lblPx2 = new System.Windows.Forms.Label();
            this.txtPx1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtPw5
            // 
            resources.ApplyResources(this.txtPw5, "txtPw5");
            this.txtPw5.Name = "txtPw5";
            this.txtPw5.Validating += new System.ComponentModel.CancelEventHandler(this.Validating);
            // 
            // lblIngr5
            // 
            resources.ApplyResources(this.lblIngr5, "lblIngr5");
            this.lblIngr5.Name = "lblIngr5";
            // 
            // cmdOk
            // 
            this.cmdOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.cmdOk, "cmdOk");
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // lblCustom
            // 
            resources.ApplyResources(this.lblCustom, "lblCustom");
            this.lblCustom.Name = "lblCustom";
            // 
            // txtPw4
            // 
            resources.ApplyResources(this.txtPw4, "txtPw4");
            this.txtPw4.Name = "txtPw4";
            this.txtPw4.Validating += new System.ComponentModel.CancelEventHandler(this.Validating);
            // 
            // lblIngr4
            // 
            resources.ApplyResources(this.lblIngr4, "lblIngr4");
            this.lblIngr4.Name = "lblIngr4";
            // 
            // txtPw3
            // 
            resources.ApplyResources(this.txtPw3, "txtPw3");
            this.txtPw3.Name = "txtPw3";
            this.txtPw3.Validating += new System.ComponentModel.CancelEventHandler(this.Validating);
            // 
            // lblIngr3
            // 
            resources.ApplyResources(this.lblIngr3, "lblIngr3");
            this.lblIngr3.Name = "lblIngr3";
            // 
            // txtPw2
            // 
            resources.ApplyResources(this.txtPw2, "txtPw2");
            this.txtPw2.Name = "txtPw2";
            this.txtPw2.Validating += new System.ComponentModel.CancelEventHandler(this.Validating);
            // 
            // lblIngr2
            // 
            resources.ApplyResources(this.lblIngr2, "lblIngr2");
            this.lblIngr2.Name = "lblIngr2";
            // 
            // txtPw1
            // 
            resources.ApplyResources(this.txtPw1, "txtPw1");
            this.txtPw1.Name = "txtPw1";
            this.txtPw1.Validating += new System.ComponentModel.CancelEventHandler(this.Validating);
            // 
            // lblIngr1
            // 
            resources.ApplyResources(this.lblIngr1, "lblIngr1");
            this.lblIngr1.Name = "lblIngr1";
            // 
            // lblSugarsOther4
            // 
            resources.ApplyResources(this.lblSugarsOther4, "lblSugarsOther4");
            this.lblSugarsOther4.Name = "lblSugarsOther4";
            // 
            // lblSugarsOther3
            // 
            resources.ApplyResources(this.lblSugarsOther3, "lblSugarsOther3");
            this.lblSugarsOther3.Name = "lblSugarsOther3";
            // 
            // lblSugarsOthers
            // 
            resources.ApplyResources(this.lblSugarsOthers, "lblSugarsOthers");
            this.lblSugarsOthers.Name = "lblSugarsOthers";
            // 
            // lblSugarsOther1
            // 
            resources.ApplyResources(this.lblSugarsOther1, "lblSugarsOther1");
            this.lblSugarsOther1.Name = "lblSugarsOther1";
            // 
            // lblSugarsOther
            // 
            resources.ApplyResources(this.lblSugarsOther, "lblSugarsOther");
            this.lblSugarsOther.Name = "lblSugarsOther";
            // 
            // txtPx5
            // 
            resources.ApplyResources(this.txtPx5, "txtPx5");
            this.txtPx5.Name = "txtPx5";
            this.txtPx5.Validating += new System.ComponentModel.CancelEventHandler(this.Validating);
            // 
            // lblSugarsOther5
            // 
            resources.ApplyResources(this.lblSugarsOther5, "lblSugarsOther5");
            this.lblSugarsOther5.Name = "lblSugarsOther5";
            // 
            // txtPx4
            // 
            resources.ApplyResources(this.txtPx4, "txtPx4");
            this.txtPx4.Name = "txtPx4";
            this.txtPx4.Validating += new System.ComponentModel.CancelEventHandler(this.Validating);
            // 
            // lblPx4
            // 
            resources.ApplyResources(this.lblPx4, "lblPx4");
            this.lblPx4.Name = "lblPx4";
            // 
            // txtPx3
            // 
            resources.ApplyResources(this.txtPx3, "txtPx3");
            this.txtPx3.Name = "txtPx3";
            this.txtPx3.Validating += new System.ComponentModel.CancelEventHandler(this.Validating);
            // 
            // lblPx3
            // 
            resources.ApplyResources(this.lblPx3, "lblPx3");
            this.lblPx3.Name = "lblPx3";
            // 
            // txtPx2
            // 
            resources.ApplyResources(this.txtPx2, "txtPx2");
            this.txtPx2.Name = "txtPx2";
            this.txtPx2.Validating += new System.ComponentModel.CancelEventHandler(this.Validating);
            // 
            // lblPx2
            // 
            resources.ApplyResources(this.lblPx2, "lblPx2");
            this.lblPx2.Name = "lblPx2";
            // 
            // txtPx1
            // 
            resources.ApplyResources(this.txtPx1, "txtPx1");
            this.txtPx1.Name = "txtPx1";
            this.txtPx1.Validating += new System.ComponentModel.CancelEventHandler(this.Validating);
            // 
            // CustomWeightsForm
            // 
            this.AcceptButton = this.cmdOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.lblSugarsOther);
            this.Controls.Add(this.txtPx5);
            this.Controls.Add(this.lblSugarsOther5);
            this.Controls.Add(this.txtPx4);
            this.Controls.Add(this.lblPx4);
            this.Controls.Add(this.txtPx3);
            this.Controls.Add(this.lblPx3);
            this.Controls.Add(this.txtPx2);
            this.Controls.Add(this.lblPx2);
            this.Controls.Add(this.txtPx1);
            this.Controls.Add(this.lblSugarsOther1);
            this.Controls.Add(this.lblSugarsOthers);
            this.Controls.Add(this.lblSugarsOther3);
            this.Controls.Add(this.lblSugarsOther4);
            this.Controls.Add(this.lblIngr1);
            this.Controls.Add(this.lblIngr2);
            this.Controls.Add(this.txtPw1);
            this.Controls.Add(this.lblIngr3);
            this.Controls.Add(this.txtPw2);
            this.Controls.Add(this.lblIngr4);
            this.Controls.Add(this.txtPw3);
            this.Controls.Add(this.lblCustom);
            this.Controls.Add(this.txtPw4);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.lblIngr5);
            this.Controls.Add(this.txtPw5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomWeightsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.Form_HelpButtonClicked);
            this.Load += new System.EventHandler(this.Form_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txtPw5;
        private System.Windows.Forms.Label lblIngr5;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Label lblCustom;
        private System.Windows.Forms.TextBox txtPw4;
        private System.Windows.Forms.Label lblIngr4;
        private System.Windows.Forms.TextBox txtPw3;
        private System.Windows.Forms.Label lblIngr3;
        private System.Windows.Forms.TextBox txtPw2;
        private System.Windows.Forms.Label lblIngr2;
        private System.Windows.Forms.TextBox txtPw1;
        private System.Windows.Forms.Label lblIngr1;
        private System.Windows.Forms.Label lblSugarsOther4;
        private System.Windows.Forms.Label lblSugarsOther3;
        private System.Windows.Forms.Label lblSugarsOthers;
        private System.Windows.Forms.Label lblSugarsOther1;
        private System.Windows.Forms.Label lblSugarsOther;
        private System.Windows.Forms.TextBox txtPx5;
        private System.Windows.Forms.Label lblSugarsOther5;
        private System.Windows.Forms.TextBox txtPx4;
        private System.Windows.Forms.Label lblPx4;
        private System.Windows.Forms.TextBox txtPx3;
        private System.Windows.Forms.Label lblPx3;
        private System.Windows.Forms.TextBox txtPx2;
        private System.Windows.Forms.Label lblPx2;
        private System.Windows.Forms.TextBox txtPx1;
    }
}
