using System.Drawing;
using System.Windows.Forms;

namespace IceCreamCalculator;

partial class RadarChartForm
{
    private System.ComponentModel.IContainer? components = null;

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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RadarChartForm));
        pnlTitle = new Panel();
        autoAdjust = new CheckBox();
        clampMax = new CheckBox();
        showLegend = new CheckBox();
        btnEdit = new Button();
        btnDel = new Button();
        btnAdd = new Button();
        lblCombination = new Label();
        cbCombination = new ComboBox();
        radarChart = new RadarChart();
        pnlTitle.SuspendLayout();
        SuspendLayout();
        // 
        // pnlTitle
        // 
        pnlTitle.Controls.Add(autoAdjust);
        pnlTitle.Controls.Add(clampMax);
        pnlTitle.Controls.Add(showLegend);
        pnlTitle.Controls.Add(btnEdit);
        pnlTitle.Controls.Add(btnDel);
        pnlTitle.Controls.Add(btnAdd);
        pnlTitle.Controls.Add(lblCombination);
        pnlTitle.Controls.Add(cbCombination);
        resources.ApplyResources(pnlTitle, RadarChartStrings.TitlePanelName());
        pnlTitle.Name = RadarChartStrings.TitlePanelName();
        // 
        // autoAdjust
        // 
        resources.ApplyResources(autoAdjust, RadarChartStrings.AutoAdjustName());
        autoAdjust.Name = RadarChartStrings.AutoAdjustName();
        autoAdjust.UseVisualStyleBackColor = true;
        autoAdjust.CheckedChanged += AutoAdjustChanged;
        // 
        // clampMax
        // 
        resources.ApplyResources(clampMax, RadarChartStrings.ClampMaxName());
        clampMax.Checked = true;
        clampMax.CheckState = CheckState.Checked;
        clampMax.Name = RadarChartStrings.ClampMaxName();
        clampMax.UseVisualStyleBackColor = true;
        clampMax.CheckedChanged += ClampMaxChanged;
        // 
        // showLegend
        // 
        resources.ApplyResources(showLegend, RadarChartStrings.ShowLegendName());
        showLegend.Checked = true;
        showLegend.CheckState = CheckState.Checked;
        showLegend.Name = RadarChartStrings.ShowLegendName();
        showLegend.UseVisualStyleBackColor = true;
        showLegend.CheckedChanged += ShowLegendCheckChanged;
        // 
        // btnEdit
        // 
        btnEdit.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(btnEdit, RadarChartStrings.EditButtonName());
        btnEdit.Name = RadarChartStrings.EditButtonName();
        btnEdit.UseVisualStyleBackColor = true;
        btnEdit.Click += btnEdit_Click;
        // 
        // btnDel
        // 
        btnDel.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(btnDel, RadarChartStrings.DeleteButtonName());
        btnDel.Name = RadarChartStrings.DeleteButtonName();
        btnDel.UseVisualStyleBackColor = true;
        btnDel.Click += btnDel_Click;
        // 
        // btnAdd
        // 
        btnAdd.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(btnAdd, RadarChartStrings.AddButtonName());
        btnAdd.Name = RadarChartStrings.AddButtonName();
        btnAdd.UseVisualStyleBackColor = true;
        btnAdd.Click += btnAdd_Click;
        // 
        // lblCombination
        // 
        resources.ApplyResources(lblCombination, RadarChartStrings.CombinationLabelName());
        lblCombination.Name = RadarChartStrings.CombinationLabelName();
        // 
        // cbCombination
        // 
        cbCombination.DropDownStyle = ComboBoxStyle.DropDownList;
        cbCombination.FormattingEnabled = true;
        resources.ApplyResources(cbCombination, RadarChartStrings.CombinationComboBoxName());
        cbCombination.Name = RadarChartStrings.CombinationComboBoxName();
        cbCombination.SelectedIndexChanged += CombinationChanged;
        // 
        // radarChart
        // 
        radarChart.AutoAdjust = false;
        radarChart.BackColor = Color.White;
        radarChart.ClampMax = true;
        resources.ApplyResources(radarChart, RadarChartStrings.RadarChartName());
        radarChart.Name = RadarChartStrings.RadarChartName();
        radarChart.ShowLegend = true;
        // 
        // RadarChartForm
        // 
        resources.ApplyResources(this, RadarChartStrings.FormResourceName());
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(radarChart);
        Controls.Add(pnlTitle);
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = RadarChartStrings.FormName();
        ShowIcon = false;
        ShowInTaskbar = false;
        HelpButtonClicked += RadarChartForm_HelpButtonClicked;
        Load += RadarChartForm_Load;
        pnlTitle.ResumeLayout(false);
        pnlTitle.PerformLayout();
        ResumeLayout(false);
    }

    private RadarChart radarChart;
    private Panel pnlTitle;
    private CheckBox showLegend;
    private Button btnEdit;
    private Button btnDel;
    private Button btnAdd;
    private Label lblCombination;
    private ComboBox cbCombination;
    private CheckBox clampMax;
    private CheckBox autoAdjust;
}
