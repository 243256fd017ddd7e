namespace IceCreamCalculator;

partial class MixTemperatureForm
{
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.TextBox m_T1;
    private System.Windows.Forms.Label m_T1Caption;
    private System.Windows.Forms.Label m_T2Caption;
    private System.Windows.Forms.TextBox m_T2;
    private System.Windows.Forms.Label m_ResultCaption;
    private System.Windows.Forms.TextBox m_Result;
    private System.Windows.Forms.Label m_T1Label;
    private System.Windows.Forms.Label m_T2Label;
    private System.Windows.Forms.Label m_TemperatureLabel;
    private System.Windows.Forms.Label m_MeltInfo;
    private System.Windows.Forms.Label m_MeltingPointUnit;
    private System.Windows.Forms.Label m_MeltingPointCaption;
    private System.Windows.Forms.TextBox mm_MeltingPoint;
    private System.Windows.Forms.Label m_LatentHeatUnit;
    private System.Windows.Forms.Label m_LatentHeatCaption;
    private System.Windows.Forms.TextBox m_LatentHeat;
    private System.Windows.Forms.ToolTip m_ToolTip;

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
        this.m_T1 = new System.Windows.Forms.TextBox();
        this.m_T1Caption = new System.Windows.Forms.Label();
        this.m_T2Caption = new System.Windows.Forms.Label();
        this.m_T2 = new System.Windows.Forms.TextBox();
        this.m_ResultCaption = new System.Windows.Forms.Label();
        this.m_Result = new System.Windows.Forms.TextBox();
        this.m_T1Label = new System.Windows.Forms.Label();
        this.m_T2Label = new System.Windows.Forms.Label();
        this.m_TemperatureLabel = new System.Windows.Forms.Label();
        this.m_MeltInfo = new System.Windows.Forms.Label();
        this.m_MeltingPointUnit = new System.Windows.Forms.Label();
        this.m_MeltingPointCaption = new System.Windows.Forms.Label();
        this.mm_MeltingPoint = new System.Windows.Forms.TextBox();
        this.m_LatentHeatUnit = new System.Windows.Forms.Label();
        this.m_LatentHeatCaption = new System.Windows.Forms.Label();
        this.m_LatentHeat = new System.Windows.Forms.TextBox();
        this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
        this.SuspendLayout();
        // 
        // m_T1
        // 
        this.m_T1.Location = new System.Drawing.Point(12, 25);
        this.m_T1.Name = "m_T1";
        this.m_T1.Size = new System.Drawing.Size(82, 20);
        this.m_T1.TabIndex = 0;
        this.m_T1.Text = "0";
        this.m_T1.Validated += new System.EventHandler(this.Recalculate1);
        // 
        // m_T1Caption
        // 
        this.m_T1Caption.AutoSize = true;
        this.m_T1Caption.Location = new System.Drawing.Point(12, 9);
        this.m_T1Caption.Name = "m_T1Caption";
        this.m_T1Caption.Size = new System.Drawing.Size(28, 13);
        this.m_T1Caption.TabIndex = 1;
        this.m_T1Caption.Text = "Mix 1";
        // 
        // m_T2Caption
        // 
        this.m_T2Caption.AutoSize = true;
        this.m_T2Caption.Location = new System.Drawing.Point(12, 55);
        this.m_T2Caption.Name = "m_T2Caption";
        this.m_T2Caption.Size = new System.Drawing.Size(35, 13);
        this.m_T2Caption.TabIndex = 3;
        this.m_T2Caption.Text = "Mix 2";
        // 
        // m_T2
        // 
        this.m_T2.Location = new System.Drawing.Point(12, 71);
        this.m_T2.Name = "m_T2";
        this.m_T2.Size = new System.Drawing.Size(82, 20);
        this.m_T2.TabIndex = 2;
        this.m_T2.Text = "0";
        this.m_T2.Validated += new System.EventHandler(this.Recalculate2);
        // 
        // m_ResultCaption
        // 
        this.m_ResultCaption.AutoSize = true;
        this.m_ResultCaption.Location = new System.Drawing.Point(12, 101);
        this.m_ResultCaption.Name = "m_ResultCaption";
        this.m_ResultCaption.Size = new System.Drawing.Size(49, 13);
        this.m_ResultCaption.TabIndex = 5;
        this.m_ResultCaption.Text = "Result";
        // 
        // m_Result
        // 
        this.m_Result.Location = new System.Drawing.Point(12, 117);
        this.m_Result.Name = "m_Result";
        this.m_Result.Size = new System.Drawing.Size(82, 20);
        this.m_Result.TabIndex = 4;
        this.m_Result.Validated += new System.EventHandler(this.m_Result_Leave);
        // 
        // m_T1Label
        // 
        this.m_T1Label.AutoSize = true;
        this.m_T1Label.Location = new System.Drawing.Point(98, 32);
        this.m_T1Label.Name = "m_T1Label";
        this.m_T1Label.Size = new System.Drawing.Size(14, 13);
        this.m_T1Label.TabIndex = 6;
        this.m_T1Label.Text = "°";
        // 
        // m_T2Label
        // 
        this.m_T2Label.AutoSize = true;
        this.m_T2Label.Location = new System.Drawing.Point(100, 78);
        this.m_T2Label.Name = "m_T2Label";
        this.m_T2Label.Size = new System.Drawing.Size(14, 13);
        this.m_T2Label.TabIndex = 7;
        this.m_T2Label.Text = "°";
        // 
        // m_TemperatureLabel
        // 
        this.m_TemperatureLabel.AutoSize = true;
        this.m_TemperatureLabel.Location = new System.Drawing.Point(98, 124);
        this.m_TemperatureLabel.Name = "m_TemperatureLabel";
        this.m_TemperatureLabel.Size = new System.Drawing.Size(14, 13);
        this.m_TemperatureLabel.TabIndex = 8;
        this.m_TemperatureLabel.Text = "°";
        // 
        // m_MeltInfo
        // 
        this.m_MeltInfo.AutoSize = true;
        this.m_MeltInfo.Location = new System.Drawing.Point(118, 124);
        this.m_MeltInfo.Name = "m_MeltInfo";
        this.m_MeltInfo.Size = new System.Drawing.Size(35, 13);
        this.m_MeltInfo.TabIndex = 9;
        this.m_MeltInfo.Text = "m_MeltInfo";
        // 
        // m_MeltingPointUnit
        // 
        this.m_MeltingPointUnit.AutoSize = true;
        this.m_MeltingPointUnit.Location = new System.Drawing.Point(271, 32);
        this.m_MeltingPointUnit.Name = "m_MeltingPointUnit";
        this.m_MeltingPointUnit.Size = new System.Drawing.Size(14, 13);
        this.m_MeltingPointUnit.TabIndex = 12;
        this.m_MeltingPointUnit.Text = "°";
        // 
        // m_MeltingPointCaption
        // 
        this.m_MeltingPointCaption.AutoSize = true;
        this.m_MeltingPointCaption.Location = new System.Drawing.Point(185, 9);
        this.m_MeltingPointCaption.Name = "m_MeltingPointCaption";
        this.m_MeltingPointCaption.Size = new System.Drawing.Size(67, 13);
        this.m_MeltingPointCaption.TabIndex = 11;
        this.m_MeltingPointCaption.Text = "Melting point";
        // 
        // mm_MeltingPoint
        // 
        this.mm_MeltingPoint.Location = new System.Drawing.Point(185, 25);
        this.mm_MeltingPoint.Name = "mm_MeltingPoint";
        this.mm_MeltingPoint.Size = new System.Drawing.Size(82, 20);
        this.mm_MeltingPoint.TabIndex = 10;
        this.mm_MeltingPoint.Text = "34";
        this.m_ToolTip.SetToolTip(this.mm_MeltingPoint, "Melting point of the fat in °C");
        this.mm_MeltingPoint.Validated += new System.EventHandler(this.Recalculate3);
        // 
        // m_LatentHeatUnit
        // 
        this.m_LatentHeatUnit.AutoSize = true;
        this.m_LatentHeatUnit.Location = new System.Drawing.Point(271, 78);
        this.m_LatentHeatUnit.Name = "m_LatentHeatUnit";
        this.m_LatentHeatUnit.Size = new System.Drawing.Size(35, 13);
        this.m_LatentHeatUnit.TabIndex = 15;
        this.m_LatentHeatUnit.Text = "J/g";
        // 
        // m_LatentHeatCaption
        // 
        this.m_LatentHeatCaption.AutoSize = true;
        this.m_LatentHeatCaption.Location = new System.Drawing.Point(185, 55);
        this.m_LatentHeatCaption.Name = "m_LatentHeatCaption";
        this.m_LatentHeatCaption.Size = new System.Drawing.Size(61, 13);
        this.m_LatentHeatCaption.TabIndex = 14;
        this.m_LatentHeatCaption.Text = "Latent heat";
        // 
        // m_LatentHeat
        // 
        this.m_LatentHeat.Location = new System.Drawing.Point(185, 71);
        this.m_LatentHeat.Name = "m_LatentHeat";
        this.m_LatentHeat.Size = new System.Drawing.Size(82, 20);
        this.m_LatentHeat.TabIndex = 13;
        this.m_LatentHeat.Text = "134";
        this.m_ToolTip.SetToolTip(this.m_LatentHeat, "Latent heat of fusion of the fat");
        this.m_LatentHeat.Validated += new System.EventHandler(this.Recalculate4);
        // 
        // MixTemperatureForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(309, 152);
        this.Controls.Add(this.m_LatentHeatUnit);
        this.Controls.Add(this.m_LatentHeatCaption);
        this.Controls.Add(this.m_LatentHeat);
        this.Controls.Add(this.m_MeltingPointUnit);
        this.Controls.Add(this.m_MeltingPointCaption);
        this.Controls.Add(this.mm_MeltingPoint);
        this.Controls.Add(this.m_MeltInfo);
        this.Controls.Add(this.m_TemperatureLabel);
        this.Controls.Add(this.m_T2Label);
        this.Controls.Add(this.m_T1Label);
        this.Controls.Add(this.m_ResultCaption);
        this.Controls.Add(this.m_Result);
        this.Controls.Add(this.m_T2Caption);
        this.Controls.Add(this.m_T2);
        this.Controls.Add(this.m_T1Caption);
        this.Controls.Add(this.m_T1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "MixTemperatureForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Mix Temperature";
        this.Load += new System.EventHandler(this.MixTemperatureForm_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
