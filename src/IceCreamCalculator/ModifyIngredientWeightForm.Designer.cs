namespace IceCreamCalculator;

partial class ModifyIngredientWeightForm
{
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Label m_WeightLabel;
    private System.Windows.Forms.TextBox m_Weight;
    private System.Windows.Forms.Label m_UnitLabel;
    private System.Windows.Forms.Button m_Apply;
    private System.Windows.Forms.ToolTip m_ToolTip;
    private System.Windows.Forms.Button m_ApplyAll;
    private System.Windows.Forms.Button m_AdjustOthers;
    private System.Windows.Forms.Button m_Cancel;
    private System.Windows.Forms.Button m_Convert;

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
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModifyIngredientWeightForm));
        this.m_WeightLabel = new System.Windows.Forms.Label();
        this.m_Weight = new System.Windows.Forms.TextBox();
        this.m_UnitLabel = new System.Windows.Forms.Label();
        this.m_Apply = new System.Windows.Forms.Button();
        this.m_ApplyAll = new System.Windows.Forms.Button();
        this.m_AdjustOthers = new System.Windows.Forms.Button();
        this.m_Cancel = new System.Windows.Forms.Button();
        this.m_Convert = new System.Windows.Forms.Button();
        this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
        this.SuspendLayout();
        // 
        // m_WeightLabel
        // 
        resources.ApplyResources(this.m_WeightLabel, "m_WeightLabel");
        this.m_WeightLabel.Name = "m_WeightLabel";
        // 
        // m_Weight
        // 
        resources.ApplyResources(this.m_Weight, "m_Weight");
        this.m_Weight.Name = "m_Weight";
        this.m_Weight.Validating += new System.ComponentModel.CancelEventHandler(this.m_Weight_Validating);
        // 
        // m_UnitLabel
        // 
        resources.ApplyResources(this.m_UnitLabel, "m_UnitLabel");
        this.m_UnitLabel.Name = "m_UnitLabel";
        // 
        // m_Apply
        // 
        resources.ApplyResources(this.m_Apply, "m_Apply");
        this.m_Apply.Name = "m_Apply";
        this.m_ToolTip.SetToolTip(this.m_Apply, resources.GetString("m_Apply.ToolTip"));
        this.m_Apply.UseVisualStyleBackColor = true;
        this.m_Apply.Click += new System.EventHandler(this.m_Apply_Click);
        // 
        // m_ApplyAll
        // 
        resources.ApplyResources(this.m_ApplyAll, "m_ApplyAll");
        this.m_ApplyAll.Name = "m_ApplyAll";
        this.m_ToolTip.SetToolTip(this.m_ApplyAll, resources.GetString("m_ApplyAll.ToolTip"));
        this.m_ApplyAll.UseVisualStyleBackColor = true;
        this.m_ApplyAll.Click += new System.EventHandler(this.m_ApplyAll_Click);
        // 
        // m_AdjustOthers
        // 
        resources.ApplyResources(this.m_AdjustOthers, "m_AdjustOthers");
        this.m_AdjustOthers.Name = "m_AdjustOthers";
        this.m_ToolTip.SetToolTip(this.m_AdjustOthers, resources.GetString("m_AdjustOthers.ToolTip"));
        this.m_AdjustOthers.UseVisualStyleBackColor = true;
        this.m_AdjustOthers.Click += new System.EventHandler(this.m_AdjustOthers_Click);
        // 
        // m_Cancel
        // 
        this.m_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        resources.ApplyResources(this.m_Cancel, "m_Cancel");
        this.m_Cancel.Name = "m_Cancel";
        this.m_Cancel.UseVisualStyleBackColor = true;
        // 
        // m_Convert
        // 
        resources.ApplyResources(this.m_Convert, "m_Convert");
        this.m_Convert.Name = "m_Convert";
        this.m_ToolTip.SetToolTip(this.m_Convert, resources.GetString("m_Convert.ToolTip"));
        this.m_Convert.UseVisualStyleBackColor = true;
        this.m_Convert.Click += new System.EventHandler(this.m_Convert_Click);
        // 
        // ModifyIngredientWeightForm
        // 
        this.AcceptButton = this.m_Apply;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.m_Cancel;
        this.Controls.Add(this.m_Convert);
        this.Controls.Add(this.m_Cancel);
        this.Controls.Add(this.m_AdjustOthers);
        this.Controls.Add(this.m_ApplyAll);
        this.Controls.Add(this.m_Apply);
        this.Controls.Add(this.m_UnitLabel);
        this.Controls.Add(this.m_Weight);
        this.Controls.Add(this.m_WeightLabel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.HelpButton = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ModifyIngredientWeightForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ModifyIngredientWeightForm_HelpButtonClicked);
        this.Load += new System.EventHandler(this.ModifyIngredientWeightForm_Load);
        this.Shown += new System.EventHandler(this.ModifyIngredientWeightForm_Shown);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
