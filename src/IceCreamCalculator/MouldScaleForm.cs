/*
 * A dialog that edits a mould batch: mould count, cavities per mould, weight per cavity and a
 * scale factor, plus four derived figures (filled cavities, net, total and loss) that stay linked
 * to them. The constructor fills all eight boxes and the matching working fields. Each box's
 * Validated handler parses its text, recomputes what depends on it and rewrites those boxes. Apply
 * shows the dialog and, on OK, hands back only the four base values, which _ButtonOK_Click
 * reparses from their boxes. An edit to a derived box therefore reaches the caller only through
 * the base box it rewrote.
 */
using System;
// ReSharper disable All
namespace IceCreamCalculator
{
    public partial class MouldScaleForm : Form
    {
        /// <summary>
        /// Results returned by Apply; they are set only in _ButtonOK_Click.
        /// </summary>
        private double _mMoulds2;
        private double _mCav2;
        private double _mWeight2;
        private double _mScale2;
        /// <summary>
        /// Working values that mirror the boxes; the handlers keep cavMoulds = moulds × cav, net =
        /// cavMoulds × weight, total = net × scale and loss = total − net.
        /// </summary>
        private double _mMoulds;
        private double _mCav;
        private double _mCavMoulds;
        private double _mNet;
        private double _mWeight;
        private double _mLoss;
        private double _mTotal;
        private double _mScale;

        public MouldScaleForm(
            double moulds,
            double cavitites,
            double weight,
            double scale
            )
        {
            InitializeComponent();
            Translator.TranslateControl(this);
            _TextBoxMoulds.Text
                = moulds.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);

            _TextBoxCavitites.Text
                = cavitites.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);

            _TextBoxWeight.Text
                = weight.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);

            _TextBoxScale.Text
                = scale.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);

            // Derived boxes are computed straight from the arguments, e.g. 10 moulds, 4 cavities,
            // weight 0.1 and scale 1.05 give 40 cavities, net 4, total 4.2 and loss 0.2.
            _TextBoxCavMoulds.Text
                = (moulds * cavitites).ToString(
                ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);

            _TextBoxNet.Text
                = (moulds * cavitites* weight).ToString(
                ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);

            _mNet = moulds * cavitites * weight;
            _mTotal = _mNet * scale;

            _TextBoxTotal.Text
                = _mTotal.ToString(
                ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);

            _TextBoxLoss.Text
                = (_mTotal- _mNet).ToString(
                ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);

            // The working fields are seeded here because each handler reads the fields it does not
            // edit; left at their default they would all be zero.
            _mMoulds = moulds;
            _mCav = cavitites;
            _mCavMoulds = _mMoulds * _mCav;
            _mWeight = weight;
            _mLoss = _mTotal - _mNet;
            _mScale = scale;
        }

        public static bool Apply(
            ref double moulds,
            ref double cavitites,
            ref double weight,
            ref double scale
            )
        {
            // The using declaration disposes the dialog when Apply returns, after the result
            // fields have been copied out.
            using var dlg = new MouldScaleForm(
                moulds,
                cavitites,
                weight,
                scale);

            // On Cancel or close the ref arguments are left untouched and false is returned.
            if( dlg.ShowDialog() == DialogResult.OK)
            {
                moulds = dlg._mMoulds2;
                cavitites = dlg._mCav2;
                weight = dlg._mWeight2;
                scale = dlg._mScale2;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs only after _TextBox_Validating accepts the text; cavities and weight are kept and
        /// every derived value is recomputed from the new mould count.
        /// </summary>
        private void _TextBoxMoulds_Validated(object? sender, EventArgs e)
        {
            _mMoulds = ICEAPI.GetWeight(_TextBoxMoulds.Text);
            _mCavMoulds = _mMoulds * _mCav;
            _mNet = _mMoulds * _mCav * _mWeight;
            _mTotal = _mNet * _mScale;
            _mLoss = _mTotal - _mNet;

            _TextBoxCavMoulds.Text = _mCavMoulds.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
            _TextBoxNet.Text = _mNet.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
            _TextBoxTotal.Text = _mTotal.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
            _TextBoxLoss.Text = _mLoss.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
        }

        private void _TextBoxCavMoulds_Validating(object? sender, EventArgs e)
        {
            // Editing the filled-cavity total back-solves cavities per mould, e.g. 40 over 10
            // moulds gives 4; a zero mould count gives an infinite or NaN result under double
            // division.
            _mCavMoulds = ICEAPI.GetWeight(_TextBoxCavMoulds.Text);
            _mCav = _mCavMoulds / _mMoulds;
            _mNet = _mMoulds * _mCav * _mWeight;
            _mTotal = _mNet * _mScale;
            _mLoss = _mTotal - _mNet;

            _TextBoxCavitites.Text = _mCav.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
            _TextBoxNet.Text = _mNet.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
            _TextBoxTotal.Text = _mTotal.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
            _TextBoxLoss.Text = _mLoss.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
        }
        private void _TextBoxNet_Validating(object? sender, EventArgs e)
        {
            _mNet = ICEAPI.GetWeight(_TextBoxNet.Text);
            // Net is held and weight per cavity is back-solved, e.g. net 4 over 40 cavities gives
            // 0.1; moulds and cavities stay as they are.
            _mWeight = _mNet / (_mCavMoulds);
            _mTotal = _mNet * _mScale;
            _mLoss = _mTotal - _mNet;

            _TextBoxWeight.Text = _mWeight.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
            _TextBoxTotal.Text = _mTotal.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
            _TextBoxLoss.Text = _mLoss.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
        }
        private void _TextBoxLoss_Validating(object? sender, EventArgs e)
        {
            _mLoss = ICEAPI.GetWeight(_TextBoxLoss.Text);
            // Net stays fixed while total and scale move, e.g. net 4 with loss 0.2 gives total 4.2
            // and scale 1.05.
            _mTotal = _mNet + _mLoss;
            _mScale = _mTotal / _mNet;

            _TextBoxTotal.Text = _mTotal.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
            _TextBoxScale.Text = _mScale.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
        }
        private void _TextBoxTotal_Validating(object? sender, EventArgs e)
        {
            // Net again stays fixed; loss and scale follow from the new total.
            _mTotal = ICEAPI.GetWeight(_TextBoxTotal.Text);
            _mLoss = _mTotal - _mNet;
            _mScale = _mTotal / _mNet;
            _TextBoxLoss.Text = _mLoss.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
            _TextBoxScale.Text = _mScale.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
        }

        private void _TextBoxScale_Validating(object? sender, EventArgs e)
        {
            _mScale = ICEAPI.GetWeight(_TextBoxScale.Text);
            // The scale applies to the current net; nothing that feeds net changes.
            _mTotal = _mNet * _mScale;
            _mLoss = _mTotal - _mNet;
            _TextBoxLoss.Text = _mLoss.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
            _TextBoxTotal.Text = _mTotal.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
        }

        private void _TextBoxWeight_Validating(object? sender, EventArgs e)
        {
            _mWeight = ICEAPI.GetWeight(_TextBoxWeight.Text);
            // Uses the stored filled-cavity count rather than recomputing moulds × cav, so it
            // relies on that field being current.
            _mNet = _mWeight * _mCavMoulds;
            _mTotal = _mNet * _mScale;
            _mLoss = _mTotal - _mNet;
            _TextBoxNet.Text = _mNet.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
            _TextBoxTotal.Text = _mTotal.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
            _TextBoxLoss.Text = _mLoss.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
        }

        private void _textBoxCavMoulds_TextChanged(object? sender, EventArgs e)
        {

        }

        private void _TextBoxCavitites_Validated(object? sender, EventArgs e)
        {
            // Mirrors the mould handler, with the cavity count as the edited input.
            _mCav = ICEAPI.GetWeight(_TextBoxCavitites.Text);
            _mCavMoulds = _mMoulds * _mCav;
            _mNet = _mMoulds * _mCav * _mWeight;
            _mTotal = _mNet * _mScale;
            _mLoss = _mTotal - _mNet;

            _TextBoxCavMoulds.Text = _mCavMoulds.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
            _TextBoxNet.Text = _mNet.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
            _TextBoxTotal.Text = _mTotal.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
            _TextBoxLoss.Text = _mLoss.ToString(ResourceStrings.N3, System.Globalization.CultureInfo.InvariantCulture);
        }

        private void _ButtonOK_Click(
            object sender,
            EventArgs e
            )
        {
            // Reparses the four base boxes rather than reading the working fields; this runs
            // before the dialog closes, since the button's DialogResult is OK.
            _mMoulds2 = ICEAPI.GetWeight(_TextBoxMoulds.Text);
            _mCav2 = ICEAPI.GetWeight(_TextBoxCavitites.Text);
            _mWeight2 = ICEAPI.GetWeight(_TextBoxWeight.Text);
            _mScale2 = ICEAPI.GetWeight(_TextBoxScale.Text);
        }

        private void _TextBox_Validating(
            object? sender, 
            System.ComponentModel.CancelEventArgs e
            )
        {
            // Shared by every numeric box: ValidateNumber receives the CancelEventArgs, and
            // WinForms raises the box's Validated handler only when validation is not cancelled,
            // so the recompute handlers see accepted text.
            ICEAPI.ValidateNumber(sender, e, null, null);
        }

        private void MouldScaleForm_HelpButtonClicked(
            object? sender, 
            System.ComponentModel.CancelEventArgs e
            )
        {
            // Cancelling stops WinForms from entering its context-help cursor mode; help is opened
            // through ICEAPI.ProcessStart instead.
            e.Cancel = true;

            ICEAPI.ProcessStart(
                ResourceStrings.UrlWikiMass,
                ResourceStrings.ICECalculator);
        }
    }
}
