/*
 * A dialog that converts an ingredient's weight to a volume using ConvertForm.Convert and the
 * ingredient's GramPermL, and shows the result for editing. The refresh button reruns the same
 * load handler. On closing, the text is parsed by ICEAPI.GetWeight into _newWeight, and Apply
 * returns that value only when the dialog was closed with OK.
 */
using System.Globalization;

namespace IceCreamCalculator
{
    public class WeightVolumeForm : Form
    {
        Ingredient ci;
        /// <summary>
        /// Set on every close, but Apply reads it only after OK.
        /// </summary>
        double _newWeight;
        private System.ComponentModel.IContainer components;
        private TextBox txt1;
        private Label label1;
        private Label label2;
        private Button btnRefresh;
        private Button btnOK;
        private Button btnCancel;

        public WeightVolumeForm(Ingredient i)
        {
            InitializeComponent();
            Translator.TranslateControl(this);

            ci = i;
        }

        [Obsolete]
        public static bool Apply(Ingredient2 i, out double w)
        {
            w = 0;
            return false;
        }

        public static bool Apply(Ingredient i, out double w)
        {
            w = 0;
            using (WeightVolumeForm form = new WeightVolumeForm(i))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    w = form._newWeight;
                    return true;
                }
            }
            return false;
        }

        private void WeightVolumeForm_Load(object sender, EventArgs e)
        {
            double toVol;
            bool res = ConvertForm.Convert(ci.Name, ci.Weight, ci.GramPermL, out toVol);
            // If the conversion fails, the text box keeps whatever it already holds.
            if (!res)
                return;
            txt1.Text = toVol.ToString("r\0", CultureInfo.InvariantCulture);
            btnOK.Focus();
        }

        /// <summary>
        /// Wired to the form's Shown event. It selects the whole value so that typing replaces it.
        /// </summary>
        private void txt1_Enter(object sender, EventArgs e)
        {
            txt1.SelectAll();
            txt1.Focus();
        }

        private void txt1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Hands the check to ICEAPI.ParseDigits along with the sender and the event args.
            ICEAPI.ParseDigits(sender, e);
        }

        private void txt1_Validated(object sender, EventArgs e)
        { }

        private void WeightVolumeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _newWeight = ICEAPI.GetWeight(txt1.Text);
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WeightVolumeForm));
            this.txt1 = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.btnRefresh = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // txt1
            // 
            resources.ApplyResources(this.txt1, "txt1");
            this.txt1.Name = "txt1";
            this.txt1.Validating += new System.ComponentModel.CancelEventHandler(this.txt1_Validating);
            this.txt1.Validated += new EventHandler(this.txt1_Validated);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new EventHandler(this.WeightVolumeForm_Load);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // WeightVolumeForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WeightVolumeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.WeightVolumeForm_FormClosing);
            this.Shown += new EventHandler(this.txt1_Enter);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
