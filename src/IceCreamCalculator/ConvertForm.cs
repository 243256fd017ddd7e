/*
 * Shows a modal dialog that turns an amount entered as a volume, a package quantity or ounces into
 * grams for one ingredient. The static Convert creates the form, shows it and returns Grams only
 * when the dialog ends with OK. The constructor fills the choices while convertChanging suppresses
 * recalculation, then may search for the volume nearest the given weight through SetApproximate.
 * Every input change ends in Calculate, which reads the selected tab and writes Grams and the
 * labels. Egg weight and the last tab and unit indices are shared through static fields of ICCForm
 * and VolumeConverter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using static IceCreamCalculator.VolumeConverter;

namespace IceCreamCalculator {
    public partial class ConvertForm : Form {
        /// <summary>
        /// Weight passed in; a value of zero or less disables the difference label and makes
        /// SetApproximate return without changes.
        /// </summary>
        double initialWeight;

        //temporarily store selected amount
        public double Grams = 0;
        /// <summary>
        /// Grams per ml; when positive, conversions can use VSubstance.CUSTOM with this density
        /// instead of the substance picked in cbSubs.
        /// </summary>
        double gpm = 0;
        /// <summary>
        /// While true, Calculate returns at once, so the selection changes the constructor makes do
        /// not each trigger a calculation.
        /// </summary>
        bool convertChanging = false;

        public ConvertForm(string ing, double weight, double gpml) {
            InitializeComponent();
            Translator.TranslateControl(this);
            initialWeight = weight;
            gpm = gpml;
            txtEgg.Text = ICCForm.EggWeight.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture);
            VolumeConverter.EggWeight = ICCForm.EggWeight;
            convertChanging = true;
            Text = LTF.Convert + baa.bgt.Br() + ing + baa.bgt.KI() + weight.ToString(baa.bgt.ax()) + baa.bgt.Ki();
            // With a positive density an entry for this ingredient is appended as the last cbSubs
            // item; Calculate treats that last item as the custom density.
            if (gpml > 0) {
                int i = cbSubs.Items.Add(baa.bgt.KJ() + ing + baa.bgt.Kj() + gpml.ToString(baa.bgt.DX(), CultureInfo.InvariantCulture) + baa.bgt.Id());
                cbSubs.SelectedIndex = i;
            } else {
                cbSubs.SelectedIndex = 0;
            }
            txtAmount.Text = baa.bgt.aR();
            cbFractions.SelectedIndex = 0;
            cbUnits.SelectedIndex = 0;

            string su = ing.ToUpperInvariant();
            // Without a density, the first substring found in the upper-cased name picks a
            // substance index, and one match also forces unit index 7; with no match, index 0 set
            // earlier stays.
            if (gpml <= 0) {
                if (su.Contains(baa.bgt.KK())) {
                    cbSubs.SelectedIndex = 7;
                } else if (su.Contains(baa.bgt.Kk())) {
                    cbSubs.SelectedIndex = 2;
                } else if (su.Contains(baa.bgt.KL())) {
                    cbSubs.SelectedIndex = 3;
                } else if (su.Contains(baa.bgt.Kl())) {
                    cbSubs.SelectedIndex = 1;
                } else if (su.Contains(baa.bgt.KM())) {
                    cbSubs.SelectedIndex = 1;
                } else if (su.Contains(baa.bgt.Km())) {
                    cbSubs.SelectedIndex = 4;
                } else if (su.Contains(baa.bgt.KN())) {
                    cbSubs.SelectedIndex = 5;
                } else if (su.Contains(baa.bgt.Kn())) {
                    cbSubs.SelectedIndex = 6;
                } else if (su.Contains(baa.bgt.KO())) {
                    cbSubs.SelectedIndex = 8;
                    cbUnits.SelectedIndex = 7;
                } else if (su.Contains(baa.bgt.Ko())) {
                    cbSubs.SelectedIndex = 9;
                } else if (su.Contains(baa.bgt.KP())) {
                    cbSubs.SelectedIndex = 9;
                }
            }
            
            // Cleared before the package fields are filled, because setting txtGrams.Text fires
            // txtGrams_TextChanged, which calls Calculate.
            convertChanging = false;
            if (weight > 0 && gpml > 0) {
                tabs.SelectedTab = tabPackage;
                // Example: weight 500 and gpml 1.25 give 400 for the package, 0.4 for kg and 500 /
                // 28.3495231 ≈ 17.64 ounces.
                txtPack.Text = (weight / gpml).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture);
                txtKg.Text = (0.001 * weight / gpml).ToString(baa.bgt.DX(), CultureInfo.InvariantCulture);
                txtGrams.Text = (weight / 28.3495231).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture);
                SetApproximate(weight);
            }

            //initialize proper tab and unit index
            tabs.SelectedIndex = ICCForm.ConvertTabIdx;
            cbUnits.SelectedIndex = ICCForm.ConvertUnitIdx;
            SetApproximate(weight, cbUnits.SelectedIndex);

            Calculate();
        }

        /// <summary>
        /// Tries every whole number 0–499 with every fraction and keeps the candidate whose
        /// converted weight is closest to weight, then writes unit, whole part and fraction into
        /// the controls. Only a strictly smaller difference replaces the best, so ties keep the
        /// earliest candidate. fv needs at least as many entries as cbFractions has items.
        /// </summary>
        void SetApproximate(double weight, int unitIdx = -1) {
            if (weight <= 0) { return; }
            double[] fv = new double[]{0.0,
                                1.0/8.0,   2.0/8.0,
                                1.0/3.0,4.0/8.0,
                                2*(1.0/3.0),6.0/8.0};
            int ai = 0;
            int af = 0;
            int au = 0;
            double basediff = weight;
            // Units 0, 1 and 4 are searched by default, only 7 if that unit is selected, and only
            // unitIdx when one is given.
            var unitRange = new List<int>() { 0, 1, 4 };
            if (cbUnits.SelectedIndex == 7) {
                unitRange = new List<int>() { 7 };
            }
            if (unitIdx >= 0) {
                unitRange = new List<int>() { unitIdx };
            }
            foreach (var u in unitRange) {
                for (int i = 0; i < 500; i++) {
                    for (int f = 0; f < cbFractions.Items.Count; f++) {
                        // Example: i = 2 and f = 4 give v = 2.5.
                        double v = i + fv[f];
                        VSubstance vs = VSubstance.CUSTOM;
                        if ( gpm <= 0) { vs = (VSubstance)cbSubs.SelectedIndex; }
                        double va = VolumeConverter.Convert(vs, (VUnit)u, v, gpm);
                        double diff = Math.Abs(weight - va);
                        if (diff < basediff) {
                            au = u;
                            basediff = diff;
                            ai = i;
                            af = f;
                        }
                    }
                }
            }
            // Each assignment fires its change handler, so Calculate runs as the result is
            // written.
            cbUnits.SelectedIndex = au;
            txtAmount.Text = ai.ToString(CultureInfo.InvariantCulture);
            cbFractions.SelectedIndex = af;
        }

        void Calculate() {
            if (convertChanging) { return; }
            // Package tab: the number is converted as millilitres with the selected substance or
            // the custom density.
            if (tabs.SelectedIndex == 1) {
                double grams = ICEAPI.GetWeight(txtPack.Text);
                VSubstance vs = VSubstance.CUSTOM;
                if (gpm <= 0) { vs = (VSubstance)cbSubs.SelectedIndex; }
                Grams = VolumeConverter.Convert(vs, VUnit.ML, grams, gpm);
            } else if (tabs.SelectedIndex == 2) {
                double ounces = ICEAPI.GetWeight(txtGrams.Text);
                // Example: 2 ounces give 2 × 28.3495231 ≈ 56.70 g.
                Grams = ounces * 28.3495231;
            } else if (tabs.SelectedIndex == 0) {
                double[] fv = new double[]{0.0,
                                1.0/8.0,   2.0/8.0,
                                1.0/3.0,4.0/8.0,
                                2*(1.0/3.0),6.0/8.0};
                // Example: whole amount 3 with fraction index 3 gives 3.333.
                double amount = ICEAPI.GetWeight(txtAmount.Text) + fv[cbFractions.SelectedIndex];
                VSubstance vs = VSubstance.CUSTOM;
                // CUSTOM is used only when a density exists and the last cbSubs item, the
                // ingredient entry, is selected; any other choice uses its own substance.
                if (gpm <= 0 || cbSubs.SelectedIndex < cbSubs.Items.Count - 1 ) { vs = (VSubstance)cbSubs.SelectedIndex; }
                Grams = VolumeConverter.Convert(vs, (VUnit)cbUnits.SelectedIndex, amount, gpm);
            }
           
            lblWeight.Text = Grams.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.Hu();

            // Example: Grams 520 against initial weight 500 shows a difference of 20.
            if (initialWeight > 0f) {
                lblDifference.Text = baa.bgt.bx() + LTF.Diff + baa.bgt.ad() + (Grams - initialWeight).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.Kp();
            } else {
                lblDifference.Text = baa.bgt.E();
            }
        }

        /// <summary>
        /// grams stays 0 and the result is false unless OK closes the dialog; the using block
        /// disposes the form afterwards.
        /// </summary>
        public static bool Convert(string ing, double weight, double gpml, out double grams) {
            grams = 0;
#pragma warning disable CS8602                    
            using (var form = new ConvertForm(ing, weight, gpml)) {
                var result = form.ShowDialog();
                if (result == DialogResult.OK) {
                    grams = form.Grams;
                    return true;
                }
            }
            return false;
#pragma warning restore
        }

        private void OnSelectionChanged(object sender, EventArgs e) {
            Calculate();
        }

        private void OnTabChanged(object sender, EventArgs e) {
            Calculate();
        }

        private void txtAmount_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            ICEAPI.ValidateNumEntry(sender, e);
        }

        private void txtKg_Validated(object sender, EventArgs e) {
            // Kilograms and package fields are kept in step by a factor of 1000; 0.25 kg sets 250.
            txtPack.Text = (ICEAPI.GetWeight(txtKg.Text) * 1000).ToString(baa.bgt.ax(), CultureInfo.InstalledUICulture);
            Calculate();
        }

        private void txtPack_Validated(object sender, EventArgs e) {
            txtKg.Text = (ICEAPI.GetWeight(txtPack.Text) * 0.001).ToString(baa.bgt.DX(), CultureInfo.InstalledUICulture);
            Calculate();
        }

        private void txtPack_TextChanged(object sender, EventArgs e) {

        }

        private void txtGrams_TextChanged(object sender, EventArgs e) {
            Calculate();
        }

        private void txtGrams_Validated(object sender, EventArgs e) {
            Calculate();
        }

        private void txtPack_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            ICEAPI.ValidateNumEntry(sender, e);
        }

        private void txtGrams_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            ICEAPI.ValidateNumEntry(sender, e);
        }

        private void txtKg_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            ICEAPI.ValidateNumEntry(sender, e);
        }

        private void txtEgg_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            ICEAPI.ValidateNumEntry(sender, e);
        }

        private void txtEgg_Validated(object sender, EventArgs e) {
            // The new egg weight goes into VolumeConverter at once but is copied to ICCForm only
            // when OK is clicked.
            VolumeConverter.EggWeight = ICEAPI.GetWeight(txtEgg.Text);
        }

        private void FormButtonClick(object sender, EventArgs e) {
            ICCForm.EggWeight = VolumeConverter.EggWeight;
        }

        private void OnUnitsChanged(object sender, EventArgs e) {
            // Unit 7 forces substance 8, the same pairing the constructor sets.
            if (cbUnits.SelectedIndex == 7) {
                cbSubs.SelectedIndex = 8;
            }
            Calculate();
        }

        private void ConvertForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e) {
            // Cancelling the event keeps the form out of its built-in help mode and opens an
            // external target instead.
            e.Cancel = true;
            ICEAPI.ProcessStart(baa.bgt.KQ(), baa.bgt.E());
        }

        private void OnTextChanged(object sender, EventArgs e) {

        }

        private void OnResetVolSubstance(object sender, EventArgs e) {
            // Restores the amount nearest the initial weight, searching only the currently
            // selected unit.
            SetApproximate(initialWeight, cbUnits.SelectedIndex);
            Calculate();
        }

        private void txtAmount_Validated(object sender, EventArgs e) {
            double m = ICEAPI.GetWeight(txtAmount.Text);
            // Rewrites the entry in a fixed number format before recalculating.
            txtAmount.Text = m.ToString(baa.bgt.Dx(), CultureInfo.InvariantCulture);
            Calculate();
        }

        private void ConvertForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Saved so the next dialog opens on the same tab and unit.
            ICCForm.ConvertTabIdx = tabs.SelectedIndex;
            ICCForm.ConvertUnitIdx = cbUnits.SelectedIndex;
        }
    }
}
