using System.ComponentModel;
using System.Globalization;
namespace IceCreamCalculator
{
    /// <summary>
    /// Represents a form that allows the user to convert a nutritional value relative to a specific serving size into a value relative to 100g.
    /// </summary>
    public class ServingSizeConverter : Form
    {
        private IContainer components = null;
        private Label labelServing;
        private TextBox textBoxServing;
        private TextBox textBoxVal;
        private Label labelVal;
        private Button buttonOk;
        private Button buttonCancel;
        private Label labelRes;
        private Label labelServingUnit;
        private Label labelValUnit;
        private Label labelResult;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServingSizeConverter"/> class.
        /// </summary>
        /// <param name="serving">The serving size</param>
        /// <param name="val">The value to convert.</param>
        public ServingSizeConverter(double serving, double val)
        {
            InitializeComponent();
            Translator.TranslateControl(this);

            // Invariant culture keeps the decimal separator the same in every locale for the
            // values ICEAPI.GetWeight reads back.
            textBoxServing.Text = serving.ToString(ICEAPI.AMOUNT, CultureInfo.InvariantCulture);
            textBoxVal.Text = val.ToString(ICEAPI.AMOUNT, CultureInfo.InvariantCulture);
            // The result is computed once up front so the label and ConvertedValue are valid even
            // if the user confirms without editing.
            Convert();
        }

        /// <summary>
        /// Performs the conversion.
        /// </summary>
        private void Convert()
        {
            // Both boxes are reparsed on every call, so either one can be edited in any order.
            double serv = ICEAPI.GetWeight(textBoxServing.Text);
            this.ServingSize = serv;
            double v = ICEAPI.GetWeight(textBoxVal.Text);
            // This scales to 100 g: a 30 g serving holding 6 g gives 6 / 30 * 100 = 20. A zero
            // serving yields infinity or NaN, because double division does not throw.
            this.ConvertedValue = v / serv * 100.0;
            labelRes.Text = ConvertedValue.ToString(ICEAPI.AMOUNT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the converted value.
        /// </summary>
        public double ConvertedValue { get; private set; }

        /// <summary>
        /// Gets the serving size.
        /// </summary>
        public double ServingSize { get; private set; }

        /// <summary>
        /// Applies the action and returns the converted value.
        /// </summary>
        /// <param name="serving">The serving size (in grams).</param>
        /// <param name="val">The value.</param>
        /// <param name="res">The converted value.</param>
        /// <returns><c>True</c> if the user applies the action, <c>false</c> otherwise.</returns>
        public static bool Apply(ref double serving, double val, out double res)
        {
            // The out parameter must be assigned on every path, and 0 is what a cancelled dialog
            // reports.
            res = 0.0;
            using (var x = new ServingSizeConverter(serving, val))
            {
                if (x.ShowDialog() == DialogResult.OK)
                {
                    // serving is written back only on OK, so a cancel leaves the caller's value as
                    // it was.
                    serving = x.ServingSize;
                    res = x.ConvertedValue;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Handles the Validating event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void TextBox_Validating(object sender, CancelEventArgs e)
        {
            ICEAPI.TextBox_Validating(sender, e, null, null);
        }

        /// <summary>
        /// Handles the Validated event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void TextBox_Validated(object sender, EventArgs e)
        {
            // This runs only after validation passes, so ServingSize and ConvertedValue reflect
            // the last accepted input.
            Convert();
        }

        /// <summary>
        /// Handles the Shown event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void FormVal_Shown(object sender, EventArgs e)
        {
            // The value box gets focus with its text selected, so typing replaces the prefilled
            // number.
            textBoxVal.SelectAll();
            textBoxVal.Focus();
        }

        /// <summary>
        /// Handles the HelpButtonClicked event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void FormVal_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling keeps the form out of its context-help mode, and the guide page is opened
            // instead.
            e.Cancel = true;
            ICEAPI.ProcessStart(
                @"https://galvito.github.io/ice-cream-calculator/docs/User%20Guide/Creating,%20Editing,%20or%20Viewing%20Data/Where%20to%20Find%20Nutritional%20Values/Converting%20100g%20Nutritional%20Values/",
                string.Empty);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            labelServing = new Label();
            textBoxServing = new TextBox();
            textBoxVal = new TextBox();
            labelVal = new Label();
            buttonOk = new Button();
            buttonCancel = new Button();
            labelRes = new Label();
            labelServingUnit = new Label();
            labelValUnit = new Label();
            labelResult = new Label();
            SuspendLayout();

            labelServing.AutoSize = true;
            labelServing.Location = new Point(13, 13);
            labelServing.Name = "labelServing";
            labelServing.Size = new Size(64, 13);
            labelServing.TabIndex = 0;
            labelServing.Text = "Serving size:";

            textBoxServing.Location = new Point(13, 30);
            textBoxServing.Name = "textBoxServing";
            textBoxServing.Size = new Size(100, 20);
            textBoxServing.TabIndex = 1;
            textBoxServing.Validating += TextBox_Validating;
            textBoxServing.Validated += TextBox_Validated;

            textBoxVal.Location = new Point(13, 70);
            textBoxVal.Name = "textBoxVal";
            textBoxVal.Size = new Size(100, 20);
            textBoxVal.TabIndex = 3;
            textBoxVal.Validating += TextBox_Validating;
            textBoxVal.Validated += TextBox_Validated;

            labelVal.AutoSize = true;
            labelVal.Location = new Point(13, 53);
            labelVal.Name = "labelVal";
            labelVal.Size = new Size(34, 13);
            labelVal.TabIndex = 2;
            labelVal.Text = "Value:";

            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Location = new Point(13, 147);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 4;
            buttonOk.Text = "OK";
            buttonOk.UseVisualStyleBackColor = true;

            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(94, 147);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 5;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;

            labelRes.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            labelRes.Location = new Point(13, 115);
            labelRes.Name = "labelRes";
            labelRes.Size = new Size(156, 23);
            labelRes.TabIndex = 6;
            labelRes.Text = "0";
            labelRes.TextAlign = ContentAlignment.MiddleCenter;

            labelServingUnit.AutoSize = true;
            labelServingUnit.Location = new Point(119, 33);
            labelServingUnit.Name = "labelServingUnit";
            labelServingUnit.Size = new Size(13, 13);
            labelServingUnit.TabIndex = 7;
            labelServingUnit.Text = "g";

            labelValUnit.AutoSize = true;
            labelValUnit.Location = new Point(119, 73);
            labelValUnit.Name = "labelValUnit";
            labelValUnit.Size = new Size(13, 13);
            labelValUnit.TabIndex = 8;
            labelValUnit.Text = "g";

            labelResult.AutoSize = true;
            labelResult.Location = new Point(13, 97);
            labelResult.Name = "labelResult";
            labelResult.Size = new Size(49, 13);
            labelResult.TabIndex = 9;
            labelResult.Text = "Per 100 g:";

            AcceptButton = buttonOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(182, 182);
            Controls.Add(labelResult);
            Controls.Add(labelValUnit);
            Controls.Add(labelServingUnit);
            Controls.Add(labelRes);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOk);
            Controls.Add(textBoxVal);
            Controls.Add(labelVal);
            Controls.Add(textBoxServing);
            Controls.Add(labelServing);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ServingSizeConverter";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Serving Size Converter";
            HelpButtonClicked += FormVal_HelpButtonClicked;
            Shown += FormVal_Shown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
