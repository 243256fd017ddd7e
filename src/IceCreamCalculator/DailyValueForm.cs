/*
 * Edits the fourteen nutrient daily values held in static ICCForm fields through a modal dialog.
 * Loading copies each stored double into its text box, and a negative value is shown as the
 * not-applicable text. The four preset buttons overwrite every box with fixed strings. Apply
 * converts each box back, turning the not-applicable text into -1, and writes all fourteen fields.
 * Cancel, or closing the dialog, leaves the ICCForm fields untouched because only the Apply click
 * handler writes them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    /// <summary>
    /// Represents the form that allows get results for Daily Values form.
    /// </summary>
    public class DailyValueForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Label lblTotalFat;
        /// <summary>
        /// Each nutrient has a label, an edit box ending in DV and a unit label. The fourteen edit
        /// boxes are read on load, filled by the presets and parsed on Apply, and all share one
        /// Validating handler.
        /// </summary>
        private TextBox edtTotalFatDV;
        private Label lblTotalFatUnit;
        private Label lblSaturatedFat;
        private TextBox edtSaturatedFatDV;
        private Label lblSaturatedFatUnit;
        private Label lblCholesterol;
        private TextBox edtCholesterolDV;
        private Label lblCholesterolUnit;
        private Label lblSodium;
        private TextBox edtSodiumDV;
        private Label lblSodiumUnit;
        private Label lblSalt;
        private TextBox edtSaltDV;
        private Label lblSaltUnit;
        private Label lblCarbs;
        private TextBox edtCarbsDV;
        private Label lblCarbsUnit;
        private Label lblFiber;
        private TextBox edtFiberDV;
        private Label lblFiberUnit;
        private Label lblTotalSugars;
        private TextBox edtTotalSugarsDV;
        private Label lblTotalSugarsUnit;
        private Label lblAddedSugars;
        private TextBox edtAddedSugarsDV;
        private Label lblAddedSugarsUnit;
        private Label lblProtein;
        private TextBox edtProteinDV;
        private Label lblProteinUnit;
        private Label lblVitaminD;
        private TextBox edtVitaminDDV;
        private Label lblVitaminDUnit;
        /// <summary>
        /// The four preset buttons only rewrite the text boxes; nothing is stored until Apply is
        /// clicked.
        /// </summary>
        private Button btnStandard;
        private Button btnMale;
        private Button btnFemale;
        private Button btnPregnant;
        private Button btnApply;
        private Button btnCancel;
        private Label lblCalcium;
        private TextBox edtCalciumDV;
        private Label lblCalciumUnit;
        private Label lblIron;
        private TextBox edtIronDV;
        private Label lblIronUnit;
        private Label lblPotassium;
        private TextBox edtPotassiumDV;
        private Label lblPotassiumUnit;
        /// <summary>
        /// Within this class it is used only as a focus target by the four preset handlers.
        /// </summary>
        private Panel pnlFocus;

        /// <summary>
        /// Initializes a new instance of the <see cref="DailyValueForm"/> class.
        /// </summary>
        public DailyValueForm()
        {
            InitializeComponent();
            // Called after InitializeComponent so the controls and their resource texts exist when
            // they are translated.
            Translator.TranslateControl(this);
        }

        /// <summary>
        /// Shows the dialog; the daily values are stored when the user applies them.
        /// </summary>
        public static void Apply()
        {
            // The using declaration disposes the form when Apply returns. ShowDialog's result is
            // not inspected because storing happens inside btnApply_Click, and the button's
            // DialogResult.OK then closes the dialog.
            using var frm = new DailyValueForm();
            frm.ShowDialog();
        }

        private void btnStandard_Click(object sender, EventArgs e)
        {
            // Moves focus onto pnlFocus before the boxes are rewritten, so none of the edit boxes
            // keeps focus during the update.
            pnlFocus.Focus();
            // All fourteen boxes are set. Any box given the not-applicable text is stored as -1 if
            // the user then applies.
            edtTotalFatDV.Text = Strings.StandardTotalFat();
            edtSaturatedFatDV.Text = Strings.StandardSaturatedFatAndVitaminD();
            edtCholesterolDV.Text = Strings.StandardCholesterolAndCarbs();
            edtSodiumDV.Text = Strings.StandardSodium();
            edtSaltDV.Text = Strings.NotApplicable();
            edtCarbsDV.Text = Strings.StandardCarbs();
            edtFiberDV.Text = Strings.StandardFiber();
            edtTotalSugarsDV.Text = Strings.NotApplicable();
            edtAddedSugarsDV.Text = Strings.StandardAddedSugarsAndProtein();
            edtProteinDV.Text = Strings.StandardAddedSugarsAndProtein();
            edtVitaminDDV.Text = Strings.StandardSaturatedFatAndVitaminD();
            edtCalciumDV.Text = Strings.StandardCalcium();
            edtIronDV.Text = Strings.StandardIron();
            edtPotassiumDV.Text = Strings.StandardPotassium();
        }

        /// <summary>
        /// Same pattern as the standard preset. It differs in total fat and total sugars, and added
        /// sugars becomes not applicable.
        /// </summary>
        private void btnMale_Click(object sender, EventArgs e)
        {
            pnlFocus.Focus();

            edtTotalFatDV.Text = Strings.MaleTotalFat();
            edtSaturatedFatDV.Text = Strings.StandardSaturatedFatAndVitaminD();
            edtCholesterolDV.Text = Strings.StandardCholesterolAndCarbs();
            edtSodiumDV.Text = Strings.StandardSodium();
            edtSaltDV.Text = Strings.NotApplicable();
            edtCarbsDV.Text = Strings.StandardCarbs();
            edtFiberDV.Text = Strings.StandardFiber();
            edtTotalSugarsDV.Text = Strings.MaleTotalSugars();
            edtAddedSugarsDV.Text = Strings.NotApplicable();
            edtProteinDV.Text = Strings.StandardAddedSugarsAndProtein();
            edtVitaminDDV.Text = Strings.StandardSaturatedFatAndVitaminD();
            edtCalciumDV.Text = Strings.StandardCalcium();
            edtIronDV.Text = Strings.StandardIron();
            edtPotassiumDV.Text = Strings.StandardPotassium();
        }

        /// <summary>
        /// This preset marks cholesterol, sodium, total sugars and added sugars not applicable. It
        /// gives salt a value, which the other three presets leave not applicable.
        /// </summary>
        private void btnFemale_Click(object sender, EventArgs e)
        {
            pnlFocus.Focus();

            edtTotalFatDV.Text = Strings.FemaleTotalFat();
            edtSaturatedFatDV.Text = Strings.StandardSaturatedFatAndVitaminD();
            edtCholesterolDV.Text = Strings.NotApplicable();
            edtSodiumDV.Text = Strings.NotApplicable();
            edtSaltDV.Text = Strings.FemaleSalt();
            edtCarbsDV.Text = Strings.FemaleCarbs();
            edtFiberDV.Text = Strings.FemaleFiber();
            edtTotalSugarsDV.Text = Strings.NotApplicable();
            edtAddedSugarsDV.Text = Strings.NotApplicable();
            edtProteinDV.Text = Strings.StandardAddedSugarsAndProtein();
            edtVitaminDDV.Text = Strings.FemaleVitaminD();
            edtCalciumDV.Text = Strings.FemaleCalcium();
            edtIronDV.Text = Strings.FemaleIron();
            edtPotassiumDV.Text = Strings.FemalePotassium();
        }

        /// <summary>
        /// Reuses several standard and female strings. Carbs takes StandardCholesterolAndCarbs here
        /// rather than StandardCarbs.
        /// </summary>
        private void btnPregnant_Click(object sender, EventArgs e)
        {
            pnlFocus.Focus();

            edtTotalFatDV.Text = Strings.PregnantTotalFat();
            edtSaturatedFatDV.Text = Strings.StandardSaturatedFatAndVitaminD();
            edtCholesterolDV.Text = Strings.StandardCholesterolAndCarbs();
            edtSodiumDV.Text = Strings.FemalePotassium();
            edtSaltDV.Text = Strings.NotApplicable();
            edtCarbsDV.Text = Strings.StandardCholesterolAndCarbs();
            edtFiberDV.Text = Strings.PregnantFiber();
            edtTotalSugarsDV.Text = Strings.PregnantTotalSugars();
            edtAddedSugarsDV.Text = Strings.NotApplicable();
            edtProteinDV.Text = Strings.StandardAddedSugarsAndProtein();
            edtVitaminDDV.Text = Strings.StandardSaturatedFatAndVitaminD();
            edtCalciumDV.Text = Strings.StandardCalcium();
            edtIronDV.Text = Strings.FemaleIron();
            edtPotassiumDV.Text = Strings.PregnantPotassium();
        }

        /// <summary>
        /// Fills each box from the current ICCForm value, so reopening the dialog shows what was
        /// last applied or whatever ICCForm held initially.
        /// </summary>
        private void DailyValueForm_Load(object sender, EventArgs e)
        {
            edtTotalFatDV.Text = DailyValues(ICCForm.DVTotalFat);
            edtSaturatedFatDV.Text = DailyValues(ICCForm.DVSaturatedFat);
            edtCholesterolDV.Text = DailyValues(ICCForm.DVCholesterol);
            edtSodiumDV.Text = DailyValues(ICCForm.DVSodium);
            edtSaltDV.Text = DailyValues(ICCForm.DVSalt);
            edtCarbsDV.Text = DailyValues(ICCForm.DVCarbs);
            edtFiberDV.Text = DailyValues(ICCForm.DVFiber);
            edtTotalSugarsDV.Text = DailyValues(ICCForm.DVTotalSugars);
            edtAddedSugarsDV.Text = DailyValues(ICCForm.DVAddedSugars);
            edtProteinDV.Text = DailyValues(ICCForm.DVProtein);
            edtVitaminDDV.Text = DailyValues(ICCForm.DVVitaminD);
            edtCalciumDV.Text = DailyValues(ICCForm.DVCalcium);
            edtIronDV.Text = DailyValues(ICCForm.DVIron);
            edtPotassiumDV.Text = DailyValues(ICCForm.DVPotassium);
        }

        /// <summary>
        /// Formats one stored value for display. Any negative number, not only -1, becomes the
        /// not-applicable text; zero and positive values go through the DailyValueFormat format
        /// string.
        /// </summary>
        private string DailyValues(double dailyValues)
        {
            if (dailyValues < 0)
                return Strings.NotApplicable();
            return dailyValues.ToString(Strings.DailyValueFormat());
        }

        /// <summary>
        /// Inverse of DailyValues. The not-applicable text, even with surrounding white space, maps
        /// to -1, so a stored -1 shows as that text and is applied back as -1. Any other text is
        /// parsed by ICEAPI.GetWeight.
        /// </summary>
        private double GetDailyValues(string text)
        {
            if (text.Trim() == Strings.NotApplicable())
                return -1;
            return ICEAPI.GetWeight(text);
        }

        /// <summary>
        /// Writes every box back to ICCForm in one pass with no per-field skip. A preset's
        /// not-applicable entries therefore replace earlier numeric values with -1.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            ICCForm.DVTotalFat = this.GetDailyValues(edtTotalFatDV.Text);
            ICCForm.DVSaturatedFat = this.GetDailyValues(edtSaturatedFatDV.Text);
            ICCForm.DVCholesterol = this.GetDailyValues(edtCholesterolDV.Text);
            ICCForm.DVSodium = this.GetDailyValues(edtSodiumDV.Text);
            ICCForm.DVSalt = this.GetDailyValues(edtSaltDV.Text);
            ICCForm.DVCarbs = this.GetDailyValues(edtCarbsDV.Text);
            ICCForm.DVFiber = this.GetDailyValues(edtFiberDV.Text);
            ICCForm.DVTotalSugars = this.GetDailyValues(edtTotalSugarsDV.Text);
            ICCForm.DVAddedSugars = this.GetDailyValues(edtAddedSugarsDV.Text);
            ICCForm.DVProtein = this.GetDailyValues(edtProteinDV.Text);
            ICCForm.DVVitaminD = this.GetDailyValues(edtVitaminDDV.Text);
            ICCForm.DVCalcium = this.GetDailyValues(edtCalciumDV.Text);
            ICCForm.DVIron = this.GetDailyValues(edtIronDV.Text);
            ICCForm.DVPotassium = this.GetDailyValues(edtPotassiumDV.Text);
        }

        /// <summary>
        /// Shared Validating handler for all fourteen boxes. The not-applicable text is accepted as
        /// is. Everything else goes to ICEAPI.ValidateDouble together with the CancelEventArgs and
        /// two null arguments, and so does input from a sender that is not a TextBox.
        /// </summary>
        private void edtDailyValue_Validating(object sender, CancelEventArgs e)
        {
            if (sender is TextBox edt && edt.Text.Trim() == Strings.NotApplicable())
                return;
            ICEAPI.ValidateDouble(sender, e, null, null);
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base Form release
        /// the controls it owns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout from the form's resources. Each Strings name method supplies both the
        /// resource key passed to ApplyResources and the control's Name, so the two stay equal. It
        /// wires the fourteen Validating handlers, the preset and Apply clicks and the Load event,
        /// and makes btnApply and btnCancel the Enter and Escape buttons.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DailyValueForm));
            lblTotalFat = new Label();
            edtTotalFatDV = new TextBox();
            lblTotalFatUnit = new Label();
            lblSaturatedFat = new Label();
            edtSaturatedFatDV = new TextBox();
            lblSaturatedFatUnit = new Label();
            lblCholesterol = new Label();
            edtCholesterolDV = new TextBox();
            lblCholesterolUnit = new Label();
            lblSodium = new Label();
            edtSodiumDV = new TextBox();
            lblSodiumUnit = new Label();
            lblSalt = new Label();
            edtSaltDV = new TextBox();
            lblSaltUnit = new Label();
            lblCarbs = new Label();
            edtCarbsDV = new TextBox();
            lblCarbsUnit = new Label();
            lblFiber = new Label();
            edtFiberDV = new TextBox();
            lblFiberUnit = new Label();
            lblTotalSugars = new Label();
            edtTotalSugarsDV = new TextBox();
            lblTotalSugarsUnit = new Label();
            lblAddedSugars = new Label();
            edtAddedSugarsDV = new TextBox();
            lblAddedSugarsUnit = new Label();
            lblProtein = new Label();
            edtProteinDV = new TextBox();
            lblProteinUnit = new Label();
            lblVitaminD = new Label();
            edtVitaminDDV = new TextBox();
            lblVitaminDUnit = new Label();
            btnStandard = new Button();
            btnMale = new Button();
            btnFemale = new Button();
            btnPregnant = new Button();
            btnApply = new Button();
            btnCancel = new Button();
            lblCalcium = new Label();
            edtCalciumDV = new TextBox();
            lblCalciumUnit = new Label();
            lblIron = new Label();
            edtIronDV = new TextBox();
            lblIronUnit = new Label();
            lblPotassium = new Label();
            edtPotassiumDV = new TextBox();
            lblPotassiumUnit = new Label();
            pnlFocus = new Panel();
            SuspendLayout();
            // 
            // lblTotalFat
            // 
            resources.ApplyResources(lblTotalFat, Strings.LblTotalFatName());
            lblTotalFat.Name = Strings.LblTotalFatName();
            // 
            // edtTotalFatDV
            // 
            resources.ApplyResources(edtTotalFatDV, Strings.EdtTotalFatDVName());
            edtTotalFatDV.Name = Strings.EdtTotalFatDVName();
            edtTotalFatDV.Validating += edtDailyValue_Validating;
            // 
            // lblTotalFatUnit
            // 
            resources.ApplyResources(lblTotalFatUnit, Strings.LblTotalFatUnitName());
            lblTotalFatUnit.Name = Strings.LblTotalFatUnitName();
            // 
            // lblSaturatedFat
            // 
            resources.ApplyResources(lblSaturatedFat, Strings.LblSaturatedFatName());
            lblSaturatedFat.Name = Strings.LblSaturatedFatName();
            // 
            // edtSaturatedFatDV
            // 
            resources.ApplyResources(edtSaturatedFatDV, Strings.EdtSaturatedFatDVName());
            edtSaturatedFatDV.Name = Strings.EdtSaturatedFatDVName();
            edtSaturatedFatDV.Validating += edtDailyValue_Validating;
            // 
            // lblSaturatedFatUnit
            // 
            resources.ApplyResources(lblSaturatedFatUnit, Strings.LblSaturatedFatUnitName());
            lblSaturatedFatUnit.Name = Strings.LblSaturatedFatUnitName();
            // 
            // lblCholesterol
            // 
            resources.ApplyResources(lblCholesterol, Strings.LblCholesterolName());
            lblCholesterol.Name = Strings.LblCholesterolName();
            // 
            // edtCholesterolDV
            // 
            resources.ApplyResources(edtCholesterolDV, Strings.EdtCholesterolDVName());
            edtCholesterolDV.Name = Strings.EdtCholesterolDVName();
            edtCholesterolDV.Validating += edtDailyValue_Validating;
            // 
            // lblCholesterolUnit
            // 
            resources.ApplyResources(lblCholesterolUnit, Strings.LblCholesterolUnitName());
            lblCholesterolUnit.Name = Strings.LblCholesterolUnitName();
            // 
            // lblSodium
            // 
            resources.ApplyResources(lblSodium, Strings.LblSodiumName());
            lblSodium.Name = Strings.LblSodiumName();
            // 
            // edtSodiumDV
            // 
            resources.ApplyResources(edtSodiumDV, Strings.EdtSodiumDVName());
            edtSodiumDV.Name = Strings.EdtSodiumDVName();
            edtSodiumDV.Validating += edtDailyValue_Validating;
            // 
            // lblSodiumUnit
            // 
            resources.ApplyResources(lblSodiumUnit, Strings.LblSodiumUnitName());
            lblSodiumUnit.Name = Strings.LblSodiumUnitName();
            // 
            // lblSalt
            // 
            resources.ApplyResources(lblSalt, Strings.LblSaltName());
            lblSalt.Name = Strings.LblSaltName();
            // 
            // edtSaltDV
            // 
            resources.ApplyResources(edtSaltDV, Strings.EdtSaltDVName());
            edtSaltDV.Name = Strings.EdtSaltDVName();
            edtSaltDV.Validating += edtDailyValue_Validating;
            // 
            // lblSaltUnit
            // 
            resources.ApplyResources(lblSaltUnit, Strings.LblSaltUnitName());
            lblSaltUnit.Name = Strings.LblSaltUnitName();
            // 
            // lblCarbs
            // 
            resources.ApplyResources(lblCarbs, Strings.LblCarbsName());
            lblCarbs.Name = Strings.LblCarbsName();
            // 
            // edtCarbsDV
            // 
            resources.ApplyResources(edtCarbsDV, Strings.EdtCarbsDVName());
            edtCarbsDV.Name = Strings.EdtCarbsDVName();
            edtCarbsDV.Validating += edtDailyValue_Validating;
            // 
            // lblCarbsUnit
            // 
            resources.ApplyResources(lblCarbsUnit, Strings.LblCarbsUnitName());
            lblCarbsUnit.Name = Strings.LblCarbsUnitName();
            // 
            // lblFiber
            // 
            resources.ApplyResources(lblFiber, Strings.LblFiberName());
            lblFiber.Name = Strings.LblFiberName();
            // 
            // edtFiberDV
            // 
            resources.ApplyResources(edtFiberDV, Strings.EdtFiberDVName());
            edtFiberDV.Name = Strings.EdtFiberDVName();
            edtFiberDV.Validating += edtDailyValue_Validating;
            // 
            // lblFiberUnit
            // 
            resources.ApplyResources(lblFiberUnit, Strings.LblFiberUnitName());
            lblFiberUnit.Name = Strings.LblFiberUnitName();
            // 
            // lblTotalSugars
            // 
            resources.ApplyResources(lblTotalSugars, Strings.LblTotalSugarsName());
            lblTotalSugars.Name = Strings.LblTotalSugarsName();
            // 
            // edtTotalSugarsDV
            // 
            resources.ApplyResources(edtTotalSugarsDV, Strings.EdtTotalSugarsDVName());
            edtTotalSugarsDV.Name = Strings.EdtTotalSugarsDVName();
            edtTotalSugarsDV.Validating += edtDailyValue_Validating;
            // 
            // lblTotalSugarsUnit
            // 
            resources.ApplyResources(lblTotalSugarsUnit, Strings.LblTotalSugarsUnitName());
            lblTotalSugarsUnit.Name = Strings.LblTotalSugarsUnitName();
            // 
            // lblAddedSugars
            // 
            resources.ApplyResources(lblAddedSugars, Strings.LblAddedSugarsName());
            lblAddedSugars.Name = Strings.LblAddedSugarsName();
            // 
            // edtAddedSugarsDV
            // 
            resources.ApplyResources(edtAddedSugarsDV, Strings.EdtAddedSugarsDVName());
            edtAddedSugarsDV.Name = Strings.EdtAddedSugarsDVName();
            edtAddedSugarsDV.Validating += edtDailyValue_Validating;
            // 
            // lblAddedSugarsUnit
            // 
            resources.ApplyResources(lblAddedSugarsUnit, Strings.LblAddedSugarsUnitName());
            lblAddedSugarsUnit.Name = Strings.LblAddedSugarsUnitName();
            // 
            // lblProtein
            // 
            resources.ApplyResources(lblProtein, Strings.LblProteinName());
            lblProtein.Name = Strings.LblProteinName();
            // 
            // edtProteinDV
            // 
            resources.ApplyResources(edtProteinDV, Strings.EdtProteinDVName());
            edtProteinDV.Name = Strings.EdtProteinDVName();
            edtProteinDV.Validating += edtDailyValue_Validating;
            // 
            // lblProteinUnit
            // 
            resources.ApplyResources(lblProteinUnit, Strings.LblProteinUnitName());
            lblProteinUnit.Name = Strings.LblProteinUnitName();
            // 
            // lblVitaminD
            // 
            resources.ApplyResources(lblVitaminD, Strings.LblVitaminDName());
            lblVitaminD.Name = Strings.LblVitaminDName();
            // 
            // edtVitaminDDV
            // 
            resources.ApplyResources(edtVitaminDDV, Strings.EdtVitaminDDVName());
            edtVitaminDDV.Name = Strings.EdtVitaminDDVName();
            edtVitaminDDV.Validating += edtDailyValue_Validating;
            // 
            // lblVitaminDUnit
            // 
            resources.ApplyResources(lblVitaminDUnit, Strings.LblVitaminDUnitName());
            lblVitaminDUnit.Name = Strings.LblVitaminDUnitName();
            // 
            // btnStandard
            // 
            resources.ApplyResources(btnStandard, Strings.BtnStandardName());
            btnStandard.Name = Strings.BtnStandardName();
            btnStandard.UseVisualStyleBackColor = true;
            btnStandard.Click += btnStandard_Click;
            // 
            // btnMale
            // 
            resources.ApplyResources(btnMale, Strings.BtnMaleName());
            btnMale.Name = Strings.BtnMaleName();
            btnMale.UseVisualStyleBackColor = true;
            btnMale.Click += btnMale_Click;
            // 
            // btnFemale
            // 
            resources.ApplyResources(btnFemale, Strings.BtnFemaleName());
            btnFemale.Name = Strings.BtnFemaleName();
            btnFemale.UseVisualStyleBackColor = true;
            btnFemale.Click += btnFemale_Click;
            // 
            // btnPregnant
            // 
            resources.ApplyResources(btnPregnant, Strings.BtnPregnantName());
            btnPregnant.Name = Strings.BtnPregnantName();
            btnPregnant.UseVisualStyleBackColor = true;
            btnPregnant.Click += btnPregnant_Click;
            // 
            // btnApply
            // 
            btnApply.DialogResult = DialogResult.OK;
            resources.ApplyResources(btnApply, Strings.BtnApplyName());
            btnApply.Name = Strings.BtnApplyName();
            btnApply.UseVisualStyleBackColor = true;
            btnApply.Click += btnApply_Click;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(btnCancel, Strings.BtnCancelName());
            btnCancel.Name = Strings.BtnCancelName();
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblCalcium
            // 
            resources.ApplyResources(lblCalcium, Strings.LblCalciumName());
            lblCalcium.Name = Strings.LblCalciumName();
            // 
            // edtCalciumDV
            // 
            resources.ApplyResources(edtCalciumDV, Strings.EdtCalciumDVName());
            edtCalciumDV.Name = Strings.EdtCalciumDVName();
            edtCalciumDV.Validating += edtDailyValue_Validating;
            // 
            // lblCalciumUnit
            // 
            resources.ApplyResources(lblCalciumUnit, Strings.LblCalciumUnitName());
            lblCalciumUnit.Name = Strings.LblCalciumUnitName();
            // 
            // lblIron
            // 
            resources.ApplyResources(lblIron, Strings.LblIronName());
            lblIron.Name = Strings.LblIronName();
            // 
            // edtIronDV
            // 
            resources.ApplyResources(edtIronDV, Strings.EdtIronDVName());
            edtIronDV.Name = Strings.EdtIronDVName();
            edtIronDV.Validating += edtDailyValue_Validating;
            // 
            // lblIronUnit
            // 
            resources.ApplyResources(lblIronUnit, Strings.LblIronUnitName());
            lblIronUnit.Name = Strings.LblIronUnitName();
            // 
            // lblPotassium
            // 
            resources.ApplyResources(lblPotassium, Strings.LblPotassiumName());
            lblPotassium.Name = Strings.LblPotassiumName();
            // 
            // edtPotassiumDV
            // 
            resources.ApplyResources(edtPotassiumDV, Strings.EdtPotassiumDVName());
            edtPotassiumDV.Name = Strings.EdtPotassiumDVName();
            edtPotassiumDV.Validating += edtDailyValue_Validating;
            // 
            // lblPotassiumUnit
            // 
            resources.ApplyResources(lblPotassiumUnit, Strings.LblPotassiumUnitName());
            lblPotassiumUnit.Name = Strings.LblPotassiumUnitName();
            // 
            // pnlFocus
            // 
            resources.ApplyResources(pnlFocus, Strings.PnlFocusName());
            pnlFocus.Name = Strings.PnlFocusName();
            // 
            // DailyValueForm
            // 
            AcceptButton = btnApply;
            resources.ApplyResources(this, Strings.FormResourceName());
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            Controls.Add(pnlFocus);
            Controls.Add(lblPotassium);
            Controls.Add(edtPotassiumDV);
            Controls.Add(lblPotassiumUnit);
            Controls.Add(lblIron);
            Controls.Add(edtIronDV);
            Controls.Add(lblIronUnit);
            Controls.Add(lblCalcium);
            Controls.Add(edtCalciumDV);
            Controls.Add(lblCalciumUnit);
            Controls.Add(btnCancel);
            Controls.Add(btnApply);
            Controls.Add(btnPregnant);
            Controls.Add(btnFemale);
            Controls.Add(btnMale);
            Controls.Add(btnStandard);
            Controls.Add(lblVitaminD);
            Controls.Add(edtVitaminDDV);
            Controls.Add(lblVitaminDUnit);
            Controls.Add(lblProtein);
            Controls.Add(edtProteinDV);
            Controls.Add(lblProteinUnit);
            Controls.Add(lblAddedSugars);
            Controls.Add(edtAddedSugarsDV);
            Controls.Add(lblAddedSugarsUnit);
            Controls.Add(lblTotalSugars);
            Controls.Add(edtTotalSugarsDV);
            Controls.Add(lblTotalSugarsUnit);
            Controls.Add(lblFiber);
            Controls.Add(edtFiberDV);
            Controls.Add(lblFiberUnit);
            Controls.Add(lblCarbs);
            Controls.Add(edtCarbsDV);
            Controls.Add(lblCarbsUnit);
            Controls.Add(lblSalt);
            Controls.Add(edtSaltDV);
            Controls.Add(lblSaltUnit);
            Controls.Add(lblSodium);
            Controls.Add(edtSodiumDV);
            Controls.Add(lblSodiumUnit);
            Controls.Add(lblCholesterol);
            Controls.Add(edtCholesterolDV);
            Controls.Add(lblCholesterolUnit);
            Controls.Add(lblSaturatedFat);
            Controls.Add(edtSaturatedFatDV);
            Controls.Add(lblSaturatedFatUnit);
            Controls.Add(lblTotalFatUnit);
            Controls.Add(edtTotalFatDV);
            Controls.Add(lblTotalFat);
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = Strings.DailyValueFormName();
            ShowIcon = false;
            ShowInTaskbar = false;
            Load += DailyValueForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
