namespace IceCreamCalculator;

#pragma warning disable CS8618

partial class CalcGrampermlForm
{
    /// <summary>
    ///  Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    ///  Clean up any resources being used.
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
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalcGrampermlForm));
        comboVolumeMeasureUnit = new ComboBox();
        label1 = new Label();
        label4 = new Label();
        button1 = new Button();
        button2 = new Button();
        comboWeightMeasureUnit = new ComboBox();
        label2 = new Label();
        labelResult = new Label();
        textBoxValue = new TextBox();
        label5 = new Label();
        textBoxWeight = new TextBox();
        SuspendLayout();
        // 
        // comboVolumeMeasureUnit
        // 
        comboVolumeMeasureUnit.DropDownStyle = ComboBoxStyle.DropDownList;
        comboVolumeMeasureUnit.FormattingEnabled = true;
        comboVolumeMeasureUnit.Items.AddRange(new object[] { resources.GetString(baa.bgt.Ie()), resources.GetString(baa.bgt.IF()), resources.GetString(baa.bgt.If()), resources.GetString(baa.bgt.IG()), resources.GetString(baa.bgt.Ig()), resources.GetString(baa.bgt.IH()), resources.GetString(baa.bgt.Ih()), resources.GetString(baa.bgt.II()), resources.GetString(baa.bgt.Ii()), resources.GetString(baa.bgt.IJ()), resources.GetString(baa.bgt.Ij()), resources.GetString(baa.bgt.IK()), resources.GetString(baa.bgt.Ik()), resources.GetString(baa.bgt.IL()), resources.GetString(baa.bgt.Il()) });
        resources.ApplyResources(comboVolumeMeasureUnit, baa.bgt.IM());
        comboVolumeMeasureUnit.Name = baa.bgt.IM();
        comboVolumeMeasureUnit.SelectedIndexChanged += comboVolumeMeasureUnit_SelectedIndexChanged;
        // 
        // label1
        // 
        resources.ApplyResources(label1, baa.bgt.CV());
        label1.Name = baa.bgt.CV();
        // 
        // label4
        // 
        resources.ApplyResources(label4, baa.bgt.CY());
        label4.Name = baa.bgt.CY();
        // 
        // button1
        // 
        button1.DialogResult = DialogResult.OK;
        resources.ApplyResources(button1, baa.bgt.cb());
        button1.Name = baa.bgt.cb();
        button1.UseVisualStyleBackColor = true;
        // 
        // button2
        // 
        button2.DialogResult = DialogResult.Cancel;
        resources.ApplyResources(button2, baa.bgt.cc());
        button2.Name = baa.bgt.cc();
        button2.UseVisualStyleBackColor = true;
        // 
        // comboWeightMeasureUnit
        // 
        comboWeightMeasureUnit.DropDownStyle = ComboBoxStyle.DropDownList;
        comboWeightMeasureUnit.FormattingEnabled = true;
        comboWeightMeasureUnit.Items.AddRange(new object[] { resources.GetString(baa.bgt.Im()), resources.GetString(baa.bgt.IN()), resources.GetString(baa.bgt.In()), resources.GetString(baa.bgt.IO()) });
        resources.ApplyResources(comboWeightMeasureUnit, baa.bgt.Io());
        comboWeightMeasureUnit.Name = baa.bgt.Io();
        comboWeightMeasureUnit.SelectedIndexChanged += comboVolumeMeasureUnit_SelectedIndexChanged;
        // 
        // label2
        // 
        resources.ApplyResources(label2, baa.bgt.CX());
        label2.Name = baa.bgt.CX();
        // 
        // labelResult
        // 
        resources.ApplyResources(labelResult, baa.bgt.CS());
        labelResult.Name = baa.bgt.CS();
        // 
        // textBoxValue
        // 
        resources.ApplyResources(textBoxValue, baa.bgt.HJ());
        textBoxValue.Name = baa.bgt.HJ();
        textBoxValue.Validating += textBoxValue_Validating;
        textBoxValue.Validated += textBoxValue_Validated;
        // 
        // label5
        // 
        resources.ApplyResources(label5, baa.bgt.DP());
        label5.Name = baa.bgt.DP();
        // 
        // textBoxWeight
        // 
        resources.ApplyResources(textBoxWeight, baa.bgt.IP());
        textBoxWeight.Name = baa.bgt.IP();
        textBoxWeight.Validating += textBoxWeight_Validating;
        textBoxWeight.Validated += textBoxWeight_Validated;
        // 
        // CalcGrampermlForm
        // 
        AcceptButton = button1;
        resources.ApplyResources(this, baa.bgt.u());
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = button2;
        Controls.Add(textBoxWeight);
        Controls.Add(textBoxValue);
        Controls.Add(label5);
        Controls.Add(labelResult);
        Controls.Add(label2);
        Controls.Add(comboWeightMeasureUnit);
        Controls.Add(button2);
        Controls.Add(button1);
        Controls.Add(comboVolumeMeasureUnit);
        Controls.Add(label1);
        Controls.Add(label4);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = baa.bgt.Ip();
        ShowIcon = false;
        ShowInTaskbar = false;
        HelpButtonClicked += CalcGrampermlForm_HelpButtonClicked;
        Load += CalcGrampermlForm_Load;
        Shown += textBoxValue_Shown;
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion

    private ComboBox comboVolumeMeasureUnit;
    private Label label1;
    private Label label4;
    private Button button1;
    private Button button2;
    private ComboBox comboWeightMeasureUnit;
    private Label label2;
    private Label labelResult;
    private TextBox textBoxValue;
    private Label label5;
    private TextBox textBoxWeight;
}
