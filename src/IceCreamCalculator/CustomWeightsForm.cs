/*
 * Edits ten numeric values held in static properties of ICCForm. The constructor formats each into
 * a text box with the invariant culture, every box is checked by the shared Validating handler,
 * and only an OK click writes the text back, so Cancel leaves the stored values unchanged. The Pw
 * boxes map to ProcW1 to ProcW5 in reverse order, txtPw5 to ProcW1 and txtPw1 to ProcW5, when
 * loading and saving alike; the Px boxes map in matching order.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public partial class CustomWeightsForm : Form
    {
        #region Public methods

        public CustomWeightsForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent, since the controls must exist before their text can
            // be translated.
            Translator.TranslateControl(this);

            txtPw5.Text = ICCForm.ProcW1.
                ToString(Translator.WeightFormat(), CultureInfo.InvariantCulture);

            txtPw4.Text = ICCForm.ProcW2.
                ToString(Translator.WeightFormat(), CultureInfo.InvariantCulture);

            txtPw3.Text = ICCForm.ProcW3.
                ToString(Translator.WeightFormat(), CultureInfo.InvariantCulture);

            txtPw2.Text = ICCForm.ProcW4.
                ToString(Translator.WeightFormat(), CultureInfo.InvariantCulture);

            txtPw1.Text = ICCForm.ProcW5.
                ToString(Translator.WeightFormat(), CultureInfo.InvariantCulture);

            txtPx1.Text = ICCForm.ProcX1.
                ToString(Translator.WeightFormat(), CultureInfo.InvariantCulture);

            txtPx2.Text = ICCForm.ProcX2.
                ToString(Translator.WeightFormat(), CultureInfo.InvariantCulture);

            txtPx3.Text = ICCForm.ProcX3.
                ToString(Translator.WeightFormat(), CultureInfo.InvariantCulture);

            txtPx4.Text = ICCForm.ProcX4.
                ToString(Translator.WeightFormat(), CultureInfo.InvariantCulture);

            txtPx5.Text = ICCForm.ProcX5.
                ToString(Translator.WeightFormat(), CultureInfo.InvariantCulture);
        }

        public static void Apply()
        {
            // The using declaration disposes the form once ShowDialog returns; the dialog result
            // is not read because cmdOk_Click stores the values itself.
            using var form = new CustomWeightsForm();
            form.ShowDialog();
        }

        #endregion

        #region Private methods

        private void Form_Load(object sender, EventArgs e)
        {
        }

        private void Validating(object sender, CancelEventArgs e)
        {
            // Shared by all ten text boxes through their Validating events.
            ICEAPI.ValidatingDouble(sender, e);
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // Same reversed pairing as the constructor; changing one side without the other would
            // swap values on each save.
            ICCForm.ProcW1 = ICEAPI.GetWeight(txtPw5.Text);
            ICCForm.ProcW2 = ICEAPI.GetWeight(txtPw4.Text);
            ICCForm.ProcW3 = ICEAPI.GetWeight(txtPw3.Text);
            ICCForm.ProcW4 = ICEAPI.GetWeight(txtPw2.Text);
            ICCForm.ProcW5 = ICEAPI.GetWeight(txtPw1.Text);

            ICCForm.ProcX1 = ICEAPI.GetWeight(txtPx1.Text);
            ICCForm.ProcX2 = ICEAPI.GetWeight(txtPx2.Text);
            ICCForm.ProcX3 = ICEAPI.GetWeight(txtPx3.Text);
            ICCForm.ProcX4 = ICEAPI.GetWeight(txtPx4.Text);
            ICCForm.ProcX5 = ICEAPI.GetWeight(txtPx5.Text);
        }

        private void Form_HelpButtonClicked(object? sender, CancelEventArgs e)
        {
            // Cancelling keeps the form from entering its default help mode, so the click only
            // opens the help target.
            e.Cancel = true;

            ICEAPI.ProcessStart(Misc.helpCustomW,
                Translator.Empty());
        }

        #endregion
    }
}
