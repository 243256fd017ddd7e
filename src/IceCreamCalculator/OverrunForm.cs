/*
 * Shows a modal dialog that works out ice cream overrun from the user's measurements in five
 * separate ways, using the recipe's density, solids and add-in data. The constructor fills fixed
 * labels from the recipe. After that, any unit combo box change, and any text box value that
 * passes validation, runs Calculate. Calculate rereads every input and rewrites all five result
 * labels. The recipe field must be assigned before any combo box index changes, because those
 * changes already run Calculate. ToGrams and ToMilliliters turn a combo box index into a scale
 * factor.
 */
namespace IceCreamCalculator
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class OverrunForm : Form
    {
        /// <summary>
        /// Recipe whose density and add-in data Calculate reads on every recalculation; it is only
        /// assigned in the constructor.
        /// </summary>
        private Recipe recipe;

        /// <summary>
        /// Container released by Dispose when disposing is true.
        /// </summary>
        private IContainer components = null;

        private GroupBox weightGroupBox;

        private GroupBox volumeWeightGroupBox;

        private System.Windows.Forms.ComboBox volumeUnitComboBox;

        private System.Windows.Forms.ComboBox weightUnitComboBox;

        private System.Windows.Forms.TextBox volumeTextBox;

        private System.Windows.Forms.Label volumeWeightCaptionLabel2;

        private System.Windows.Forms.TextBox weightTextBox;

        private System.Windows.Forms.Label volumeWeightCaptionLabel3;

        private System.Windows.Forms.Label weightOverrunLabel;

        private System.Windows.Forms.Label weightCaptionLabel1;

        private System.Windows.Forms.TextBox iceCreamWeightTextBox;

        private System.Windows.Forms.Label weightCaptionLabel2;

        private System.Windows.Forms.TextBox mixWeightTextBox;

        private System.Windows.Forms.Label weightCaptionLabel3;

        private System.Windows.Forms.Label densityLabel;

        private System.Windows.Forms.Label volumeWeightOverrunLabel;

        private System.Windows.Forms.Label volumeWeightCaptionLabel1;

        private System.Windows.Forms.Button closeButton;

        private System.Windows.Forms.TextBox weightInfoTextBox;

        private System.Windows.Forms.TextBox volumeWeightInfoTextBox;

        private GroupBox sampleGroupBox;

        private System.Windows.Forms.TextBox sampleInfoTextBox;

        private System.Windows.Forms.Label sampleOverrunLabel;

        private System.Windows.Forms.Label sampleCaptionLabel1;

        private System.Windows.Forms.TextBox sampleWeightTextBox;

        private System.Windows.Forms.Label sampleCaptionLabel2;

        private System.Windows.Forms.TextBox sampleVolumeTextBox;

        private System.Windows.Forms.Label sampleCaptionLabel3;

        private GroupBox volumeGroupBox;

        private System.Windows.Forms.Label volumeOverrunLabel;

        private System.Windows.Forms.Label volumeCaptionLabel1;

        private System.Windows.Forms.TextBox iceCreamVolumeTextBox;

        private System.Windows.Forms.Label volumeCaptionLabel2;

        private System.Windows.Forms.TextBox volumeInfoTextBox;

        private System.Windows.Forms.TextBox mixVolumeTextBox;

        private System.Windows.Forms.Label volumeCaptionLabel3;

        private System.Windows.Forms.ComboBox mixVolumeUnitComboBox;

        private System.Windows.Forms.ComboBox iceCreamVolumeUnitComboBox;

        private System.Windows.Forms.Label maxOverrunLabel;

        private System.Windows.Forms.Label mixVolumeLabel;

        private GroupBox addInsGroupBox;

        private System.Windows.Forms.TextBox addInsInfoTextBox;

        private System.Windows.Forms.Label addInsOverrunLabel;

        private System.Windows.Forms.Label addInsCaptionLabel1;

        private System.Windows.Forms.ComboBox addInsVolumeUnitComboBox;

        private System.Windows.Forms.ComboBox addInsWeightUnitComboBox;

        private System.Windows.Forms.TextBox addInsVolumeTextBox;

        private System.Windows.Forms.Label addInsCaptionLabel2;

        private System.Windows.Forms.TextBox addInsWeightTextBox;

        private System.Windows.Forms.Label addInsCaptionLabel3;

        private System.Windows.Forms.Label addInsPercentageLabel;

        public OverrunForm(Recipe r)
        {
            this.InitializeComponent();

            Translator.TranslateControl(this);

            // Assigned before the SelectedIndex lines below, because changing an index from -1 to
            // 0 raises SelectedIndexChanged, which calls Calculate, and Calculate reads recipe.
            recipe = r;

            var data = r.GetDataDict(true);

            weightUnitComboBox.SelectedIndex = 0;
            volumeUnitComboBox.SelectedIndex = 0;
            mixVolumeUnitComboBox.SelectedIndex = 0;
            iceCreamVolumeUnitComboBox.SelectedIndex = 0;
            addInsVolumeUnitComboBox.SelectedIndex = 0;
            addInsWeightUnitComboBox.SelectedIndex = 0;
            // Invariant culture keeps the decimal separator a period whatever the user's locale;
            // N1 gives one decimal, so 1.0834 shows as 1.1.
            densityLabel.Text = LTF.Density + " " + r.Density.ToString("N1", System.Globalization.CultureInfo.InvariantCulture) + " g/ml";
            if (!r.UseDensity)
            {
                densityLabel.Text += " (" + "measured" + ")";
            }

            // The mix volume is scaled by the Value of the volume unit selected in ICCForm, and
            // that entry's Key is shown as the unit text.
            mixVolumeLabel.Text = LTF.MixVolume + " " + (r.VolumeMix * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value).ToString("N1", System.Globalization.CultureInfo.InvariantCulture) + " " + ICCForm.VolumeUnits[ICCForm.VolumeIdx].Key;
            mixVolumeLabel.Text += " (" + data[baa.bgt.aQk()].Value1;

            // The sum of fat, solids and MSNF values is scaled by 200, so a sum of 0.4 shows as
            // 80.0%.
            var maxOverrun = (r.IMix.TotalFat.Val + r.IMix.TotalSolids.Val + r.IMix.MSNF.Val) * 200;
            maxOverrunLabel.Text = LTF.EstimatedMaxOverrun + " " + maxOverrun.ToString("N1", System.Globalization.CultureInfo.InvariantCulture) + "%";
            var addInsWeight = r.AddInsWeight(false);
            var mixWeight = r.IMix.FinalWeight;
            // Share of add-ins in the original batch: 200 of add-ins with 800 of mix gives
            // 100*200/1000 = 20%. If both are zero, the result is NaN.
            var addInsPercentage = 100 * addInsWeight / (mixWeight + addInsWeight);
            addInsPercentageLabel.Text = "Original mix addins percentage: " + addInsPercentage.ToString("N1", System.Globalization.CultureInfo.InvariantCulture) + "%";
        }

        [Obsolete]
        public static void Apply(Recipe2 r)
        {
        }

        /// <summary>
        /// The using block disposes the form once the modal dialog closes.
        /// </summary>
        public static void Apply(Recipe r)
        {
            using (OverrunForm f = new OverrunForm(r))
                f.ShowDialog();
        }

        /// <summary>
        /// Cancelling keeps focus in the text box and stops Validated from firing, so Calculate
        /// only runs for text that ICEAPI.GetWeight accepts and that is not negative.
        /// </summary>
        private void ValueTextBox_Validating(object sender, CancelEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                double weight;
                if (!ICEAPI.GetWeight(textBox.Text, out weight))
                    e.Cancel = true;
                if (weight < 0)
                    e.Cancel = true;
            }
        }

        private void ValueTextBox_Validated(object sender, System.EventArgs e)
        {
            this.Calculate();
        }

        /// <summary>
        /// Each block reads its own inputs and writes its own label. A zero divisor gives Infinity
        /// or NaN, which is printed as is. Only the add-in block replaces a NaN or infinite value,
        /// and only for its intermediate volume.
        /// </summary>
        private void Calculate()
        {
            double volume;
            double weight;

            double overrun = 0.0;
            overrun = ICEAPI.GetWeight(mixWeightTextBox.Text);
            weight = ICEAPI.GetWeight(iceCreamWeightTextBox.Text);
            // Relative loss from mix weight to ice cream weight: a mix weight of 150 and an ice
            // cream weight of 100 give (150-100)/100*100 = 50%.
            overrun = (overrun - weight) / weight * 100;
            weightOverrunLabel.Text = overrun.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + "%";

            volume = ICEAPI.GetWeight(mixVolumeTextBox.Text);
            double iceCreamVolume = ICEAPI.GetWeight(iceCreamVolumeTextBox.Text);
            // Both volumes are converted with their own unit index before comparing, so mixed
            // units still compare. For example, 1 and 1.8 at index 0 become 1000 and 1800, which
            // gives 80%.
            volume = ToMilliliters(volume, mixVolumeUnitComboBox.SelectedIndex);
            iceCreamVolume = ToMilliliters(iceCreamVolume, iceCreamVolumeUnitComboBox.SelectedIndex);
            overrun = (iceCreamVolume - volume) / volume * 100;
            volumeOverrunLabel.Text = overrun.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + "%";

            volume = ICEAPI.GetWeight(sampleVolumeTextBox.Text);
            weight = ICEAPI.GetWeight(sampleWeightTextBox.Text);
            // The sample volume takes no unit conversion. A volume of 100 at density 1.1 with a
            // weight of 55 gives (110/55 - 1)*100 = 100%.
            overrun = (volume * recipe.Density / weight - 1) * 100;
            sampleOverrunLabel.Text = overrun.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + "%";

            weight = ICEAPI.GetWeight(weightTextBox.Text);
            volume = ICEAPI.GetWeight(volumeTextBox.Text);
            // Converting to ml and then multiplying by 0.001 pairs with the Density*1000 factor
            // below. With volume 1 at index 0: 1000*0.001 = 1, and at density 1.1 that is 1100 to
            // compare with the grams.
            volume = ToMilliliters(volume, volumeUnitComboBox.SelectedIndex) * 0.001;
            weight = ToGrams(weight, weightUnitComboBox.SelectedIndex);
            // Compares the weight the mix would have in this volume with the measured weight. An
            // expected 1100 against a measured 550 gives 100%.
            overrun = (recipe.Density * 1000 * volume - weight) / weight * 100;
            volumeWeightOverrunLabel.Text = overrun.ToString("N1", System.Globalization.CultureInfo.InvariantCulture) + "%";

            weight = ICEAPI.GetWeight(addInsWeightTextBox.Text);
            volume = ICEAPI.GetWeight(addInsVolumeTextBox.Text);
            volume = ToMilliliters(volume, addInsVolumeUnitComboBox.SelectedIndex) * 0.001;
            weight = ToGrams(weight, addInsWeightUnitComboBox.SelectedIndex);
            var mpl = recipe.Density * 1000;
            var aw = recipe.AddInsWeight(false);
            var mixRem = recipe.IMix.FinalWeight;
            // Fraction of the measured weight credited to add-ins, taken from the recipe. For
            // example, 200 of add-ins and 800 of mix give 0.2.
            var fromOriginalMix = aw / (mixRem + aw);
            var addInsWeightShare = weight * fromOriginalMix;
            // Add-in volume in the same scaled unit as volume. Continuing the example, 600 g
            // measured gives a share of 120; at add-in density 1.2 that is 100*0.001 = 0.1. A zero
            // density or zero weights would give Infinity or NaN, hence the reset to 0.
            var addInsVolume = addInsWeightShare / recipe.AddInsDensity(false) * 0.001;
            if (double.IsNaN(addInsVolume) || double.IsInfinity(addInsVolume))
                addInsVolume = 0;

            weight -= addInsWeightShare;
            // Add-in weight and volume are removed before the formula from the block above is
            // applied. With the example figures: weight 480, volume 0.9, density 1.1, so
            // (990-480)/480*100 = 106.25%.
            overrun = (mpl * (volume - addInsVolume) - weight) / weight * 100;

            addInsOverrunLabel.Text = overrun.ToString("N1", System.Globalization.CultureInfo.InvariantCulture) + "%";
        }

        /// <summary>
        /// Index 0 passes the value through, and index 1 multiplies by 453.59237, so 2 becomes
        /// 907.18474. Any other index, such as -1 with nothing selected, passes through unchanged.
        /// </summary>
        private double ToGrams(double value, int unitIndex)
        {
            if (unitIndex == 0)
                return value;
            if (unitIndex == 1)
                return value * 453.59237;
            return value;
        }

        /// <summary>
        /// Index 0 multiplies by 1000 and index 1 by 3785.41178. Other indices leave the value
        /// unchanged.
        /// </summary>
        private double ToMilliliters(double value, int unitIndex)
        {
            if (unitIndex == 0)
                return value * 1000.0;
            if (unitIndex == 1)
                return value * 3785.41178;
            return value;
        }

        private void UnitComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.Calculate();
        }

        private void OverrunForm_Load(object sender, System.EventArgs e)
        {
            // Fills the result labels once when the form is shown, using whatever text the boxes
            // start with.
            this.Calculate();
        }

        private void InputChanged1(object sender, System.EventArgs e)
        {
            this.Calculate();
        }

        private void InputChanged2(object sender, System.EventArgs e)
        {
            this.Calculate();
        }

        private void InputChanged3(object sender, System.EventArgs e)
        {
            this.Calculate();
        }

        private void InputChanged4(object sender, System.EventArgs e)
        {
            this.Calculate();
        }

        private void OverrunForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling stops the form from entering its built-in context-help mode; the help
            // page is opened through ICEAPI.ProcessStart instead.
            e.Cancel = true;
            ICEAPI.ProcessStart("https://en.wikipedia.org/wiki/Overrun_(ice_cream)#Overrun_relationship_to_composition");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout from embedded resources. Every measurement text box shares the same
        /// Validating and Validated pair, and every unit combo box shares
        /// UnitComboBox_SelectedIndexChanged. Each combo box gets exactly two items, so valid
        /// indices are 0 and 1.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OverrunForm));
            weightGroupBox = new System.Windows.Forms.GroupBox();
            weightInfoTextBox = new System.Windows.Forms.TextBox();
            weightOverrunLabel = new System.Windows.Forms.Label();
            weightCaptionLabel1 = new System.Windows.Forms.Label();
            iceCreamWeightTextBox = new System.Windows.Forms.TextBox();
            weightCaptionLabel2 = new System.Windows.Forms.Label();
            mixWeightTextBox = new System.Windows.Forms.TextBox();
            weightCaptionLabel3 = new System.Windows.Forms.Label();
            volumeWeightGroupBox = new System.Windows.Forms.GroupBox();
            volumeWeightInfoTextBox = new System.Windows.Forms.TextBox();
            volumeWeightOverrunLabel = new System.Windows.Forms.Label();
            volumeWeightCaptionLabel1 = new System.Windows.Forms.Label();
            volumeUnitComboBox = new System.Windows.Forms.ComboBox();
            weightUnitComboBox = new System.Windows.Forms.ComboBox();
            volumeTextBox = new System.Windows.Forms.TextBox();
            volumeWeightCaptionLabel2 = new System.Windows.Forms.Label();
            weightTextBox = new System.Windows.Forms.TextBox();
            volumeWeightCaptionLabel3 = new System.Windows.Forms.Label();
            densityLabel = new System.Windows.Forms.Label();
            closeButton = new System.Windows.Forms.Button();
            sampleGroupBox = new System.Windows.Forms.GroupBox();
            sampleInfoTextBox = new System.Windows.Forms.TextBox();
            sampleOverrunLabel = new System.Windows.Forms.Label();
            sampleCaptionLabel1 = new System.Windows.Forms.Label();
            sampleWeightTextBox = new System.Windows.Forms.TextBox();
            sampleCaptionLabel2 = new System.Windows.Forms.Label();
            sampleVolumeTextBox = new System.Windows.Forms.TextBox();
            sampleCaptionLabel3 = new System.Windows.Forms.Label();
            volumeGroupBox = new System.Windows.Forms.GroupBox();
            volumeOverrunLabel = new System.Windows.Forms.Label();
            volumeCaptionLabel1 = new System.Windows.Forms.Label();
            mixVolumeUnitComboBox = new System.Windows.Forms.ComboBox();
            iceCreamVolumeTextBox = new System.Windows.Forms.TextBox();
            volumeCaptionLabel2 = new System.Windows.Forms.Label();
            volumeInfoTextBox = new System.Windows.Forms.TextBox();
            iceCreamVolumeUnitComboBox = new System.Windows.Forms.ComboBox();
            mixVolumeTextBox = new System.Windows.Forms.TextBox();
            volumeCaptionLabel3 = new System.Windows.Forms.Label();
            maxOverrunLabel = new System.Windows.Forms.Label();
            mixVolumeLabel = new System.Windows.Forms.Label();
            addInsGroupBox = new System.Windows.Forms.GroupBox();
            addInsInfoTextBox = new System.Windows.Forms.TextBox();
            addInsOverrunLabel = new System.Windows.Forms.Label();
            addInsCaptionLabel1 = new System.Windows.Forms.Label();
            addInsVolumeUnitComboBox = new System.Windows.Forms.ComboBox();
            addInsWeightUnitComboBox = new System.Windows.Forms.ComboBox();
            addInsVolumeTextBox = new System.Windows.Forms.TextBox();
            addInsCaptionLabel2 = new System.Windows.Forms.Label();
            addInsWeightTextBox = new System.Windows.Forms.TextBox();
            addInsCaptionLabel3 = new System.Windows.Forms.Label();
            addInsPercentageLabel = new System.Windows.Forms.Label();
            weightGroupBox.SuspendLayout();
            volumeWeightGroupBox.SuspendLayout();
            sampleGroupBox.SuspendLayout();
            volumeGroupBox.SuspendLayout();
            addInsGroupBox.SuspendLayout();
            SuspendLayout();

            // 
            // weightGroupBox
            // 
            weightGroupBox.Controls.Add(weightInfoTextBox);
            weightGroupBox.Controls.Add(weightOverrunLabel);
            weightGroupBox.Controls.Add(weightCaptionLabel1);
            weightGroupBox.Controls.Add(iceCreamWeightTextBox);
            weightGroupBox.Controls.Add(weightCaptionLabel2);
            weightGroupBox.Controls.Add(mixWeightTextBox);
            weightGroupBox.Controls.Add(weightCaptionLabel3);
            resources.ApplyResources(weightGroupBox, "gmo");
            weightGroupBox.Name = "gmo";
            weightGroupBox.TabStop = false;
            // 
            // weightInfoTextBox
            // 
            weightInfoTextBox.BackColor = System.Drawing.Color.White;
            weightInfoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(weightInfoTextBox, "gne");
            weightInfoTextBox.Name = "gne";
            // 
            // weightOverrunLabel
            // 
            resources.ApplyResources(weightOverrunLabel, "gmw");
            weightOverrunLabel.Name = "gmw";
            // 
            // weightCaptionLabel1
            // 
            resources.ApplyResources(weightCaptionLabel1, "gmx");
            weightCaptionLabel1.Name = "gmx";
            // 
            // iceCreamWeightTextBox
            // 
            resources.ApplyResources(iceCreamWeightTextBox, "gmy");
            iceCreamWeightTextBox.Name = "gmy";
            iceCreamWeightTextBox.Validating += new System.ComponentModel.CancelEventHandler(ValueTextBox_Validating);
            iceCreamWeightTextBox.Validated += new System.EventHandler(ValueTextBox_Validated);
            // 
            // weightCaptionLabel2
            // 
            resources.ApplyResources(weightCaptionLabel2, "gmz");
            weightCaptionLabel2.Name = "gmz";
            // 
            // mixWeightTextBox
            // 
            resources.ApplyResources(mixWeightTextBox, "gna");
            mixWeightTextBox.Name = "gna";
            mixWeightTextBox.Validating += new System.ComponentModel.CancelEventHandler(ValueTextBox_Validating);
            mixWeightTextBox.Validated += new System.EventHandler(ValueTextBox_Validated);
            // 
            // weightCaptionLabel3
            // 
            resources.ApplyResources(weightCaptionLabel3, "gnb");
            weightCaptionLabel3.Name = "gnb";
            // 
            // volumeWeightGroupBox
            // 
            volumeWeightGroupBox.Controls.Add(volumeWeightInfoTextBox);
            volumeWeightGroupBox.Controls.Add(volumeWeightOverrunLabel);
            volumeWeightGroupBox.Controls.Add(volumeWeightCaptionLabel1);
            volumeWeightGroupBox.Controls.Add(volumeUnitComboBox);
            volumeWeightGroupBox.Controls.Add(weightUnitComboBox);
            volumeWeightGroupBox.Controls.Add(volumeTextBox);
            volumeWeightGroupBox.Controls.Add(volumeWeightCaptionLabel2);
            volumeWeightGroupBox.Controls.Add(weightTextBox);
            volumeWeightGroupBox.Controls.Add(volumeWeightCaptionLabel3);
            resources.ApplyResources(volumeWeightGroupBox, "gmp");
            volumeWeightGroupBox.Name = "gmp";
            volumeWeightGroupBox.TabStop = false;
            // 
            // volumeWeightInfoTextBox
            // 
            volumeWeightInfoTextBox.BackColor = System.Drawing.Color.White;
            volumeWeightInfoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(volumeWeightInfoTextBox, "gnf");
            volumeWeightInfoTextBox.Name = "gnf";
            // 
            // volumeWeightOverrunLabel
            // 
            resources.ApplyResources(volumeWeightOverrunLabel, "d");
            volumeWeightOverrunLabel.Name = "d";
            // 
            // volumeWeightCaptionLabel1
            // 
            resources.ApplyResources(volumeWeightCaptionLabel1, "E_");
            volumeWeightCaptionLabel1.Name = "E";
            // 
            // volumeUnitComboBox
            // 
            volumeUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            volumeUnitComboBox.FormattingEnabled = true;
            volumeUnitComboBox.Items.AddRange(new object[]
            {
                resources.GetString("gmq.Items"),
                resources.GetString("gmq.Items1")
            });
            resources.ApplyResources(volumeUnitComboBox, "gmq");
            volumeUnitComboBox.Name = "gmq";
            volumeUnitComboBox.SelectedIndexChanged += new System.EventHandler(UnitComboBox_SelectedIndexChanged);
            // 
            // weightUnitComboBox
            // 
            weightUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            weightUnitComboBox.FormattingEnabled = true;
            weightUnitComboBox.Items.AddRange(new object[]
            {
                resources.GetString("gmr.Items"),
                resources.GetString("gmr.Items1")
            });
            resources.ApplyResources(weightUnitComboBox, "gmr");
            weightUnitComboBox.Name = "gmr";
            weightUnitComboBox.SelectedIndexChanged += new System.EventHandler(UnitComboBox_SelectedIndexChanged);
            // 
            // volumeTextBox
            // 
            resources.ApplyResources(volumeTextBox, "gms");
            volumeTextBox.Name = "gms";
            volumeTextBox.Validating += new System.ComponentModel.CancelEventHandler(ValueTextBox_Validating);
            volumeTextBox.Validated += new System.EventHandler(ValueTextBox_Validated);
            // 
            // volumeWeightCaptionLabel2
            // 
            resources.ApplyResources(volumeWeightCaptionLabel2, "gmt");
            volumeWeightCaptionLabel2.Name = "gmt";
            // 
            // weightTextBox
            // 
            resources.ApplyResources(weightTextBox, "gmu");
            weightTextBox.Name = "gmu";
            weightTextBox.Validating += new System.ComponentModel.CancelEventHandler(ValueTextBox_Validating);
            weightTextBox.Validated += new System.EventHandler(ValueTextBox_Validated);
            // 
            // volumeWeightCaptionLabel3
            // 
            resources.ApplyResources(volumeWeightCaptionLabel3, "gmv");
            volumeWeightCaptionLabel3.Name = "gmv";
            // 
            // densityLabel
            // 
            resources.ApplyResources(densityLabel, "gnc");
            densityLabel.Name = "gnc";
            // 
            // closeButton
            // 
            closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(closeButton, "gnd");
            closeButton.Name = "gnd";
            closeButton.UseVisualStyleBackColor = true;
            // 
            // sampleGroupBox
            // 
            sampleGroupBox.Controls.Add(sampleInfoTextBox);
            sampleGroupBox.Controls.Add(sampleOverrunLabel);
            sampleGroupBox.Controls.Add(sampleCaptionLabel1);
            sampleGroupBox.Controls.Add(sampleWeightTextBox);
            sampleGroupBox.Controls.Add(sampleCaptionLabel2);
            sampleGroupBox.Controls.Add(sampleVolumeTextBox);
            sampleGroupBox.Controls.Add(sampleCaptionLabel3);
            resources.ApplyResources(sampleGroupBox, "gng");
            sampleGroupBox.Name = "gng";
            sampleGroupBox.TabStop = false;
            // 
            // sampleInfoTextBox
            // 
            sampleInfoTextBox.BackColor = System.Drawing.Color.White;
            sampleInfoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(sampleInfoTextBox, "gnh");
            sampleInfoTextBox.Name = "gnh";
            // 
            // sampleOverrunLabel
            // 
            resources.ApplyResources(sampleOverrunLabel, "e");
            sampleOverrunLabel.Name = "e";
            // 
            // sampleCaptionLabel1
            // 
            resources.ApplyResources(sampleCaptionLabel1, "F_");
            sampleCaptionLabel1.Name = "F";
            // 
            // sampleWeightTextBox
            // 
            resources.ApplyResources(sampleWeightTextBox, "gni");
            sampleWeightTextBox.Name = "gni";
            sampleWeightTextBox.Validating += new System.ComponentModel.CancelEventHandler(ValueTextBox_Validating);
            sampleWeightTextBox.Validated += new System.EventHandler(ValueTextBox_Validated);
            // 
            // sampleCaptionLabel2
            // 
            resources.ApplyResources(sampleCaptionLabel2, "f");
            sampleCaptionLabel2.Name = "f";
            // 
            // sampleVolumeTextBox
            // 
            resources.ApplyResources(sampleVolumeTextBox, "gnj");
            sampleVolumeTextBox.Name = "gnj";
            sampleVolumeTextBox.Validating += new System.ComponentModel.CancelEventHandler(ValueTextBox_Validating);
            sampleVolumeTextBox.Validated += new System.EventHandler(ValueTextBox_Validated);
            // 
            // sampleCaptionLabel3
            // 
            resources.ApplyResources(sampleCaptionLabel3, "G_");
            sampleCaptionLabel3.Name = "G";
            // 
            // volumeGroupBox
            // 
            volumeGroupBox.Controls.Add(volumeOverrunLabel);
            volumeGroupBox.Controls.Add(volumeCaptionLabel1);
            volumeGroupBox.Controls.Add(mixVolumeUnitComboBox);
            volumeGroupBox.Controls.Add(iceCreamVolumeTextBox);
            volumeGroupBox.Controls.Add(volumeCaptionLabel2);
            volumeGroupBox.Controls.Add(volumeInfoTextBox);
            volumeGroupBox.Controls.Add(iceCreamVolumeUnitComboBox);
            volumeGroupBox.Controls.Add(mixVolumeTextBox);
            volumeGroupBox.Controls.Add(volumeCaptionLabel3);
            resources.ApplyResources(volumeGroupBox, "gnk");
            volumeGroupBox.Name = "gnk";
            volumeGroupBox.TabStop = false;
            // 
            // volumeOverrunLabel
            // 
            resources.ApplyResources(volumeOverrunLabel, "g");
            volumeOverrunLabel.Name = "g";
            // 
            // volumeCaptionLabel1
            // 
            resources.ApplyResources(volumeCaptionLabel1, "H_");
            volumeCaptionLabel1.Name = "H";
            // 
            // mixVolumeUnitComboBox
            // 
            mixVolumeUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            mixVolumeUnitComboBox.FormattingEnabled = true;
            mixVolumeUnitComboBox.Items.AddRange(new object[]
            {
                resources.GetString("gno.Items"),
                resources.GetString("gno.Items1")
            });
            resources.ApplyResources(mixVolumeUnitComboBox, "gno");
            mixVolumeUnitComboBox.Name = "gno";
            mixVolumeUnitComboBox.SelectedIndexChanged += new System.EventHandler(UnitComboBox_SelectedIndexChanged);
            // 
            // iceCreamVolumeTextBox
            // 
            resources.ApplyResources(iceCreamVolumeTextBox, "gnl");
            iceCreamVolumeTextBox.Name = "gnl";
            iceCreamVolumeTextBox.Validating += new System.ComponentModel.CancelEventHandler(ValueTextBox_Validating);
            iceCreamVolumeTextBox.Validated += new System.EventHandler(ValueTextBox_Validated);
            // 
            // volumeCaptionLabel2
            // 
            resources.ApplyResources(volumeCaptionLabel2, "h");
            volumeCaptionLabel2.Name = "h";
            // 
            // volumeInfoTextBox
            // 
            volumeInfoTextBox.BackColor = System.Drawing.Color.White;
            volumeInfoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(volumeInfoTextBox, "gnm");
            volumeInfoTextBox.Name = "gnm";
            // 
            // iceCreamVolumeUnitComboBox
            // 
            iceCreamVolumeUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            iceCreamVolumeUnitComboBox.FormattingEnabled = true;
            iceCreamVolumeUnitComboBox.Items.AddRange(new object[]
            {
                resources.GetString("gnp.Items"),
                resources.GetString("gnp.Items1")
            });
            resources.ApplyResources(iceCreamVolumeUnitComboBox, "gnp");
            iceCreamVolumeUnitComboBox.Name = "gnp";
            iceCreamVolumeUnitComboBox.SelectedIndexChanged += new System.EventHandler(UnitComboBox_SelectedIndexChanged);
            // 
            // mixVolumeTextBox
            // 
            resources.ApplyResources(mixVolumeTextBox, "gnn");
            mixVolumeTextBox.Name = "gnn";
            mixVolumeTextBox.Validating += new System.ComponentModel.CancelEventHandler(ValueTextBox_Validating);
            mixVolumeTextBox.Validated += new System.EventHandler(ValueTextBox_Validated);
            // 
            // volumeCaptionLabel3
            // 
            resources.ApplyResources(volumeCaptionLabel3, "I_");
            volumeCaptionLabel3.Name = "I";
            // 
            // maxOverrunLabel
            // 
            resources.ApplyResources(maxOverrunLabel, "i");
            maxOverrunLabel.Name = "i";
            // 
            // mixVolumeLabel
            // 
            resources.ApplyResources(mixVolumeLabel, "J_");
            mixVolumeLabel.Name = "J";
            // 
            // addInsGroupBox
            // 
            addInsGroupBox.Controls.Add(addInsPercentageLabel);
            addInsGroupBox.Controls.Add(addInsInfoTextBox);
            addInsGroupBox.Controls.Add(addInsOverrunLabel);
            addInsGroupBox.Controls.Add(addInsCaptionLabel1);
            addInsGroupBox.Controls.Add(addInsVolumeUnitComboBox);
            addInsGroupBox.Controls.Add(addInsWeightUnitComboBox);
            addInsGroupBox.Controls.Add(addInsVolumeTextBox);
            addInsGroupBox.Controls.Add(addInsCaptionLabel2);
            addInsGroupBox.Controls.Add(addInsWeightTextBox);
            addInsGroupBox.Controls.Add(addInsCaptionLabel3);
            resources.ApplyResources(addInsGroupBox, "gnq");
            addInsGroupBox.Name = "gnq";
            addInsGroupBox.TabStop = false;
            // 
            // addInsInfoTextBox
            // 
            addInsInfoTextBox.BackColor = System.Drawing.Color.White;
            addInsInfoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(addInsInfoTextBox, "gnr");
            addInsInfoTextBox.Name = "gnr";
            // 
            // addInsOverrunLabel
            // 
            resources.ApplyResources(addInsOverrunLabel, "j");
            addInsOverrunLabel.Name = "j";
            // 
            // addInsCaptionLabel1
            // 
            resources.ApplyResources(addInsCaptionLabel1, "K_");
            addInsCaptionLabel1.Name = "K";
            // 
            // addInsVolumeUnitComboBox
            // 
            addInsVolumeUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            addInsVolumeUnitComboBox.FormattingEnabled = true;
            addInsVolumeUnitComboBox.Items.AddRange(new object[]
            {
                resources.GetString("gns.Items"),
                resources.GetString("gns.Items1")
            });
            resources.ApplyResources(addInsVolumeUnitComboBox, "gns");
            addInsVolumeUnitComboBox.Name = "gns";
            addInsVolumeUnitComboBox.SelectedIndexChanged += new System.EventHandler(UnitComboBox_SelectedIndexChanged);
            // 
            // addInsWeightUnitComboBox
            // 
            addInsWeightUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            addInsWeightUnitComboBox.FormattingEnabled = true;
            addInsWeightUnitComboBox.Items.AddRange(new object[]
            {
                resources.GetString("gnt.Items"),
                resources.GetString("gnt.Items1")
            });
            resources.ApplyResources(addInsWeightUnitComboBox, "gnt");
            addInsWeightUnitComboBox.Name = "gnt";
            addInsWeightUnitComboBox.SelectedIndexChanged += new System.EventHandler(UnitComboBox_SelectedIndexChanged);
            // 
            // addInsVolumeTextBox
            // 
            resources.ApplyResources(addInsVolumeTextBox, "gnu");
            addInsVolumeTextBox.Name = "gnu";
            addInsVolumeTextBox.Validating += new System.ComponentModel.CancelEventHandler(ValueTextBox_Validating);
            addInsVolumeTextBox.Validated += new System.EventHandler(ValueTextBox_Validated);
            // 
            // addInsCaptionLabel2
            // 
            resources.ApplyResources(addInsCaptionLabel2, "k");
            addInsCaptionLabel2.Name = "k";
            // 
            // addInsWeightTextBox
            // 
            resources.ApplyResources(addInsWeightTextBox, "gnv");
            addInsWeightTextBox.Name = "gnv";
            addInsWeightTextBox.Validating += new System.ComponentModel.CancelEventHandler(ValueTextBox_Validating);
            addInsWeightTextBox.Validated += new System.EventHandler(ValueTextBox_Validated);
            // 
            // addInsCaptionLabel3
            // 
            resources.ApplyResources(addInsCaptionLabel3, "L_");
            addInsCaptionLabel3.Name = "L";
            // 
            // addInsPercentageLabel
            // 
            resources.ApplyResources(addInsPercentageLabel, "l");
            addInsPercentageLabel.Name = "l";
            // 
            // OverrunForm
            // 
            AcceptButton = closeButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = closeButton;
            Controls.Add(addInsGroupBox);
            Controls.Add(weightGroupBox);
            Controls.Add(volumeWeightGroupBox);
            Controls.Add(sampleGroupBox);
            Controls.Add(mixVolumeLabel);
            Controls.Add(volumeGroupBox);
            Controls.Add(maxOverrunLabel);
            Controls.Add(densityLabel);
            Controls.Add(closeButton);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OverrunForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            HelpButtonClicked += new System.ComponentModel.CancelEventHandler(OverrunForm_HelpButtonClicked);
            Load += new System.EventHandler(OverrunForm_Load);
            weightGroupBox.ResumeLayout(false);
            weightGroupBox.PerformLayout();
            volumeWeightGroupBox.ResumeLayout(false);
            volumeWeightGroupBox.PerformLayout();
            sampleGroupBox.ResumeLayout(false);
            sampleGroupBox.PerformLayout();
            volumeGroupBox.ResumeLayout(false);
            volumeGroupBox.PerformLayout();
            addInsGroupBox.ResumeLayout(false);
            addInsGroupBox.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
