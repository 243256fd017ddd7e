#pragma warning disable
namespace IceCreamCalculator {
    partial class ConvertForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConvertForm));
            cbUnits = new System.Windows.Forms.ComboBox();
            lblToConvert = new System.Windows.Forms.Label();
            lblAmount = new System.Windows.Forms.Label();
            btnOK = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            lblIn = new System.Windows.Forms.Label();
            cbSubs = new System.Windows.Forms.ComboBox();
            cbFractions = new System.Windows.Forms.ComboBox();
            lblWeight = new System.Windows.Forms.Label();
            tabs = new System.Windows.Forms.TabControl();
            tabBase = new System.Windows.Forms.TabPage();
            txtAmount = new System.Windows.Forms.TextBox();
            btnHelp = new System.Windows.Forms.Button();
            tabPackage = new System.Windows.Forms.TabPage();
            label8 = new System.Windows.Forms.Label();
            txtKg = new System.Windows.Forms.TextBox();
            lblAmount3 = new System.Windows.Forms.Label();
            txtPack = new System.Windows.Forms.TextBox();
            tabGrams = new System.Windows.Forms.TabPage();
            lblGrams = new System.Windows.Forms.Label();
            txtGrams = new System.Windows.Forms.TextBox();
            tabOZ = new System.Windows.Forms.TabPage();
            lblOZ = new System.Windows.Forms.Label();
            lblEgg = new System.Windows.Forms.Label();
            txtEgg = new System.Windows.Forms.TextBox();
            lblDifference = new System.Windows.Forms.Label();
            tabs.SuspendLayout();
            tabBase.SuspendLayout();
            tabPackage.SuspendLayout();
            tabGrams.SuspendLayout();
            tabOZ.SuspendLayout();
            SuspendLayout();
            // 
            // cbUnits
            // 
            cbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbUnits.FormattingEnabled = true;
            cbUnits.Items.AddRange(new object[] { resources.GetString("cbUnits.Items"), resources.GetString("cbUnits.Items1"), resources.GetString("cbUnits.Items2"), resources.GetString("cbUnits.Items3"), resources.GetString("cbUnits.Items4"), resources.GetString("cbUnits.Items5"), resources.GetString("cbUnits.Items6"), resources.GetString("cbUnits.Items7"), resources.GetString("cbUnits.Items8"), resources.GetString("cbUnits.Items9"), resources.GetString("cbUnits.Items10"), resources.GetString("cbUnits.Items11"), resources.GetString("cbUnits.Items12"), resources.GetString("cbUnits.Items13"), resources.GetString("cbUnits.Items14"), resources.GetString("cbUnits.Items15") });
            resources.ApplyResources(cbUnits, "cbUnits");
            cbUnits.Name = "cbUnits";
            cbUnits.SelectedIndexChanged += OnUnitsChanged;
            // 
            // lblToConvert
            // 
            resources.ApplyResources(lblToConvert, "lblToConvert");
            lblToConvert.Name = "lblToConvert";
            // 
            // lblAmount
            // 
            resources.ApplyResources(lblAmount, "lblAmount");
            lblAmount.Name = "lblAmount";
            // 
            // btnOK
            // 
            btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.Name = "btnOK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += FormButtonClick;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblIn
            // 
            resources.ApplyResources(lblIn, "lblIn");
            lblIn.Name = "lblIn";
            // 
            // cbSubs
            // 
            cbSubs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbSubs.FormattingEnabled = true;
            cbSubs.Items.AddRange(new object[] { resources.GetString("cbSubs.Items"), resources.GetString("cbSubs.Items1"), resources.GetString("cbSubs.Items2"), resources.GetString("cbSubs.Items3"), resources.GetString("cbSubs.Items4"), resources.GetString("cbSubs.Items5"), resources.GetString("cbSubs.Items6"), resources.GetString("cbSubs.Items7"), resources.GetString("cbSubs.Items8"), resources.GetString("cbSubs.Items9") });
            resources.ApplyResources(cbSubs, "cbSubs");
            cbSubs.Name = "cbSubs";
            cbSubs.SelectedIndexChanged += this.OnSelectionChanged;
            // 
            // cbFractions
            // 
            cbFractions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbFractions.FormattingEnabled = true;
            cbFractions.Items.AddRange(new object[] { resources.GetString("cbFractions.Items"), resources.GetString("cbFractions.Items1"), resources.GetString("cbFractions.Items2"), resources.GetString("cbFractions.Items3"), resources.GetString("cbFractions.Items4"), resources.GetString("cbFractions.Items5"), resources.GetString("cbFractions.Items6") });
            resources.ApplyResources(cbFractions, "cbFractions");
            cbFractions.Name = "cbFractions";
            cbFractions.SelectedIndexChanged += this.OnSelectionChanged;
            // 
            // lblWeight
            // 
            resources.ApplyResources(lblWeight, "lblWeight");
            lblWeight.ForeColor = System.Drawing.Color.Black;
            lblWeight.Name = "lblWeight";
            // 
            // tabs
            // 
            tabs.Controls.Add(tabBase);
            tabs.Controls.Add(tabPackage);
            tabs.Controls.Add(tabGrams);
            tabs.Controls.Add(tabOZ);
            resources.ApplyResources(tabs, "tabs");
            tabs.Name = "tabs";
            tabs.SelectedIndex = 0;
            tabs.SelectedIndexChanged += OnTabChanged;
            // 
            // tabBase
            // 
            tabBase.Controls.Add(txtAmount);
            tabBase.Controls.Add(btnHelp);
            tabBase.Controls.Add(cbUnits);
            tabBase.Controls.Add(lblToConvert);
            tabBase.Controls.Add(lblAmount);
            tabBase.Controls.Add(cbFractions);
            resources.ApplyResources(tabBase, "tabBase");
            tabBase.Name = "tabBase";
            tabBase.UseVisualStyleBackColor = true;
            // 
            // txtAmount
            // 
            resources.ApplyResources(txtAmount, "txtAmount");
            txtAmount.Name = "txtAmount";
            txtAmount.Validating += this.txtAmount_Validating;
            txtAmount.Validated += this.txtAmount_Validated;
            // 
            // btnHelp
            // 
            resources.ApplyResources(btnHelp, "btnHelp");
            btnHelp.Name = "btnHelp";
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += OnResetVolSubstance;
            // 
            // tabPackage
            // 
            tabPackage.Controls.Add(label8);
            tabPackage.Controls.Add(txtKg);
            tabPackage.Controls.Add(lblAmount3);
            tabPackage.Controls.Add(txtPack);
            resources.ApplyResources(tabPackage, "tabPackage");
            tabPackage.Name = "tabPackage";
            tabPackage.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            // 
            // txtKg
            // 
            resources.ApplyResources(txtKg, "txtKg");
            txtKg.Name = "txtKg";
            txtKg.TextChanged += this.OnTextChanged;
            txtKg.Validating += this.txtKg_Validating;
            txtKg.Validated += this.txtKg_Validated;
            // 
            // lblAmount3
            // 
            resources.ApplyResources(lblAmount3, "lblAmount3");
            lblAmount3.Name = "lblAmount3";
            // 
            // txtPack
            // 
            resources.ApplyResources(txtPack, "txtPack");
            txtPack.Name = "txtPack";
            txtPack.TextChanged += this.txtPack_TextChanged;
            txtPack.Validating += this.txtPack_Validating;
            txtPack.Validated += this.txtPack_Validated;
            // 
            // tabGrams
            // 
            tabGrams.Controls.Add(lblGrams);
            tabGrams.Controls.Add(txtGrams);
            resources.ApplyResources(tabGrams, "tabGrams");
            tabGrams.Name = "tabGrams";
            tabGrams.UseVisualStyleBackColor = true;
            // 
            // lblGrams
            // 
            resources.ApplyResources(lblGrams, "lblGrams");
            lblGrams.Name = "lblGrams";
            // 
            // txtGrams
            // 
            resources.ApplyResources(txtGrams, "txtGrams");
            txtGrams.Name = "txtGrams";
            txtGrams.TextChanged += this.txtGrams_TextChanged;
            txtGrams.Validating += this.txtGrams_Validating;
            txtGrams.Validated += this.txtGrams_Validated;
            // 
            // tabOZ
            // 
            tabOZ.Controls.Add(lblOZ);
            tabOZ.Controls.Add(lblEgg);
            tabOZ.Controls.Add(txtEgg);
            resources.ApplyResources(tabOZ, "tabOZ");
            tabOZ.Name = "tabOZ";
            tabOZ.UseVisualStyleBackColor = true;
            // 
            // lblOZ
            // 
            resources.ApplyResources(lblOZ, "lblOZ");
            lblOZ.Name = "lblOZ";
            // 
            // lblEgg
            // 
            resources.ApplyResources(lblEgg, "lblEgg");
            lblEgg.Name = "lblEgg";
            // 
            // txtEgg
            // 
            resources.ApplyResources(txtEgg, "txtEgg");
            txtEgg.Name = "txtEgg";
            txtEgg.Validating += this.txtEgg_Validating;
            txtEgg.Validated += this.txtEgg_Validated;
            // 
            // lblDifference
            // 
            resources.ApplyResources(lblDifference, "lblDifference");
            lblDifference.ForeColor = System.Drawing.Color.Black;
            lblDifference.Name = "lblDifference";
            // 
            // ConvertForm
            // 
            AcceptButton = btnOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnCancel;
            Controls.Add(lblDifference);
            Controls.Add(tabs);
            Controls.Add(lblWeight);
            Controls.Add(lblIn);
            Controls.Add(cbSubs);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConvertForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            HelpButtonClicked += this.ConvertForm_HelpButtonClicked;
            FormClosing += this.ConvertForm_FormClosing;
            tabs.ResumeLayout(false);
            tabBase.ResumeLayout(false);
            tabBase.PerformLayout();
            tabPackage.ResumeLayout(false);
            tabPackage.PerformLayout();
            tabGrams.ResumeLayout(false);
            tabGrams.PerformLayout();
            tabOZ.ResumeLayout(false);
            tabOZ.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        private System.Windows.Forms.ComboBox cbUnits;
        private System.Windows.Forms.Label lblToConvert;
        private System.Windows.Forms.Label lblAmount;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblIn;
        private System.Windows.Forms.ComboBox cbSubs;
        private System.Windows.Forms.ComboBox cbFractions;
        private System.Windows.Forms.Label lblWeight;
        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage tabBase;
        private System.Windows.Forms.TabPage tabPackage;
        private System.Windows.Forms.TextBox txtPack;
        private System.Windows.Forms.TabPage tabGrams;
        private System.Windows.Forms.Label lblGrams;
        private System.Windows.Forms.TextBox txtGrams;
        private System.Windows.Forms.TabPage tabOZ;
        private System.Windows.Forms.Label lblOZ;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtKg;
        private System.Windows.Forms.Label lblAmount3;
        private System.Windows.Forms.Label lblEgg;
        private System.Windows.Forms.TextBox txtEgg;
        private System.Windows.Forms.TextBox txtAmount;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Label lblDifference;
    }
}
#pragma warning restore
