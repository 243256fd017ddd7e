/*
 * Converts between a volume and a weight through a grams-per-milliliter factor held in gpml. On
 * load, and when either unit combo changes, CalcWeight reads the amount in textBoxWeight as a
 * volume in the chosen volume unit and writes the matching weight into textBoxValue. When either
 * text box is validated, CalcVolume does the reverse and replaces gpml with the weight divided by
 * the volume. Apply runs the form as a modal dialog and hands back the final gpml only on OK.
 */
namespace IceCreamCalculator;

using System;
using System.Windows.Forms;
using System.Globalization;

public partial class CalcGrampermlForm : Form
{
    /// <summary>
    /// Starts as the caller's value; CalcVolume overwrites it, and Apply reads it after the dialog
    /// closes.
    /// </summary>
    public double gpml;

    // is updating UI?
    private bool ui = false;

    public CalcGrampermlForm(double gpml)
    {
        InitializeComponent();
        Translator.TranslateControl(this);

        // Setting SelectedIndex fires SelectedIndexChanged, so this flag makes CalcWeight return
        // early until Load has filled the amount box.
        this.ui = true;

        this.gpml = gpml;

        // Combo index 7 maps to VUnit 8 through the index shift in CalcWeight and CalcVolume.
        this.comboVolumeMeasureUnit.SelectedIndex = 7;
        this.comboWeightMeasureUnit.SelectedIndex = 0;

        this.ui = false;
    }

    /// <summary>
    /// Shows the CalcGrampermlForm as a modal dialog.
    /// </summary>
    /// <param name="gpml">
    /// Gram per milliliter. When the function returns, contains the new gram per milliliter value.
    /// </param>
    /// <returns>True if user clicked OK, false if user clicked Cancel.</returns>
    public static bool Apply(ref double gpml)
    {
        using (CalcGrampermlForm form = new CalcGrampermlForm(gpml))
        {
            if (form.ShowDialog() == DialogResult.OK)
            {
                // On Cancel the caller's variable keeps its original value.
                gpml = form.gpml;
                return true;
            }
        }

        return false;
    }

    void CalcGrampermlForm_Load(object sender, EventArgs e)
    {
        // Starts with an amount of 100, so the first weight shown comes from the gpml passed in.
        textBoxWeight.Text = "100";
        CalcWeight();
    }

    void textBoxWeight_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
        ICEAPI.NumTextBoxValidator(sender, e);
    }

    void comboVolumeMeasureUnit_SelectedIndexChanged(object sender, EventArgs e)
    {
        CalcWeight();
    }

    void CalcWeight()
    {
        if (ui) return;

        double weight = ICEAPI.GetWeight(textBoxWeight.Text);

        VolumeConverter.VUnit volUnit = (VolumeConverter.VUnit)comboVolumeMeasureUnit.SelectedIndex;
        // Combo indexes above 6 map to the enum value one higher, so the combo has no entry for
        // VUnit 7; for example, index 7 becomes VUnit 8.
        if (comboVolumeMeasureUnit.SelectedIndex > 6)
            volUnit = (VolumeConverter.VUnit)(comboVolumeMeasureUnit.SelectedIndex + 1);

        double volumeToMlConvert = VolumeConverter.ToMl(volUnit, weight);

        // Gives grams; for example, 0.5 g/ml times 100 ml is 50 g.
        double value = this.gpml * volumeToMlConvert;

        // Divides the grams by the number of grams in one unit at each index: 1, 1000, 28.3495231
        // and 453.59237.
        if (comboWeightMeasureUnit.SelectedIndex == 0)
            value /= 1;
        else if (comboWeightMeasureUnit.SelectedIndex == 1)
            value /= 1000;
        else if (comboWeightMeasureUnit.SelectedIndex == 2)
            value /= 28.3495231;
        else
            value /= 453.59237;

        textBoxValue.Text = value.ToString(baa.bgt.DX(), CultureInfo.InvariantCulture);
        labelResult.Text = this.gpml.ToString(baa.bgt.DX(), CultureInfo.InvariantCulture) + baa.bgt.Id();
    }

    void CalcVolume()
    {
        if (ui) return;

        double weight = ICEAPI.GetWeight(textBoxWeight.Text);

        VolumeConverter.VUnit volUnit = (VolumeConverter.VUnit)comboVolumeMeasureUnit.SelectedIndex;
        if (comboVolumeMeasureUnit.SelectedIndex > 6)
            volUnit = (VolumeConverter.VUnit)(comboVolumeMeasureUnit.SelectedIndex + 1);

        double volumeToMlConvert = VolumeConverter.ToMl(volUnit, weight);

        double value = ICEAPI.GetWeight(textBoxValue.Text);

        this.gpml = 0;

        if (comboWeightMeasureUnit.SelectedIndex == 0)
            value *= 1;
        else if(comboWeightMeasureUnit.SelectedIndex == 1)
            value *= 1000;
        else if (comboWeightMeasureUnit.SelectedIndex == 2)
            value *= 28.3495231;
        else
            value *= 453.59237;

        // For example, 1 entered at weight index 1 becomes 1000 g, and over 500 ml this gives 2
        // g/ml.
        this.gpml = value / volumeToMlConvert;
        labelResult.Text = this.gpml.ToString(baa.bgt.DX(), CultureInfo.InvariantCulture) + baa.bgt.Id();
    }

    void textBoxWeight_Validated(object sender, EventArgs e)
    {
        CalcVolume();
    }

    void textBoxValue_Shown(object sender, EventArgs e)
    {
        textBoxValue.SelectAll();
        textBoxValue.Focus();
    }

    void CalcGrampermlForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // Cancelling the event stops the default help mode; an external process is started
        // instead.
        e.Cancel = true;
        ICEAPI.ProcessStart(baa.bgt.IE(), baa.bgt.E());
    }

    void textBoxValue_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
        ICEAPI.NumTextBoxValidator(sender, e);
    }

    void textBoxValue_Validated(object sender, EventArgs e)
    {
        CalcVolume();
    }
}
