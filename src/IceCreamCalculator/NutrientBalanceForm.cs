/*
 * Shows a modal dialog that loads an ingredient's nutrient figures, rescales them to an editable
 * portion size and, on OK, turns them into a new per-gram ingredient plus a chart of tolerance
 * ranges. The static Apply opens the form and returns both results only when the dialog closes
 * with OK. While the dialog is open, each validated text box runs Recalculate. Recalculate
 * rescales the nutrient boxes by the ratio of the new portion to lastWeight, then lets
 * RecalculateIngredient keep the US and EU carbohydrate boxes in step. OnCalculate checks the
 * portion, the name and the target file, divides every box by the portion weight and builds the
 * chart from the ticked check boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace IceCreamCalculator
{
	public class NutrientBalanceForm : Form
	{
		/// <summary>
		/// Source of the starting values, read in OnFormLoad and for the name and density passed to
		/// the gram conversion.
		/// </summary>
		private Ingredient remainderIngredient;
		/// <summary>
		/// Set only by OnCalculate once every check has passed, so it stays null when the dialog is
		/// cancelled.
		/// </summary>
		private Ingredient resultIngredient;
		/// <summary>
		/// Created by OnCalculate alongside resultIngredient and read by Apply after an OK close.
		/// </summary>
		public Chart chart;
		/// <summary>
		/// The portion size the nutrient boxes currently match; Recalculate scales relative to it.
		/// It starts at 100, so the first Recalculate converts the loaded figures to the loaded
		/// portion size.
		/// </summary>
		private double lastWeight = 100;
		/// <summary>
		/// Set while Recalculate rewrites the boxes; RecalculateIngredient returns at once while it
		/// is true.
		/// </summary>
		private bool dontCalc = false;

		/// <summary>
		/// The ingredient is only stored here; its values reach the controls in OnFormLoad.
		/// </summary>
		public NutrientBalanceForm(Ingredient i)
		{
			InitializeComponent();
			Translator.TranslateControl(this);

			remainderIngredient = i;
		}

		/// <summary>
		/// Returns its input unchanged with a null chart and shows no form.
		/// </summary>
		[Obsolete]
		public static Ingredient2 Apply(Ingredient2 i, out ICCChart chart)
		{
			chart = null;
			return i;
		}

		/// <summary>
		/// The form is disposed when the using block ends, so both results are read inside it; any
		/// other close gives null and a null chart.
		/// </summary>
		public static Ingredient Apply(Ingredient i, out Chart chart)
		{
			chart = null;

			using (var form = new NutrientBalanceForm(i))
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					chart = form.chart;
					return form.resultIngredient;
				}
			}

			return null;
		}

		/// <summary>
		/// Order matters: the nutrient boxes are filled first, then the portion box, then
		/// Recalculate scales the boxes from lastWeight to that portion, and only then is
		/// lastWeight moved to the portion.
		/// </summary>
		private void OnFormLoad(object sender, EventArgs e)
		{
			txtName.Text = remainderIngredient.Name;

			rbrCarbsUS.Checked = ICCForm.CarbsUS;
			rbrCarbsEU.Checked = !ICCForm.CarbsUS;
			SetCarbsUserProperties();

			txtEnergy.Text = remainderIngredient.Energy.ValStr;
			txtTotalFat.Text = remainderIngredient.TotalFat.ValStr;
			txtSaturatedFat.Text = remainderIngredient.SaturatedFat.ValStr;
			txtSalt.Text = remainderIngredient.Salt.ValStr;
			txtCarbohydrates.Text = remainderIngredient.Carbohydrates.ValStr;
			txtCarbsEU.Text = remainderIngredient.CarbohydratesEU.ValStr;
			txtFiber.Text = remainderIngredient.Fiber.ValStr;
			txtTotalSugars.Text = remainderIngredient.TotalSugars.ValStr;
			txtProtein.Text = remainderIngredient.Protein.ValStr;
			// Runs before the portion box is filled, so it reads the portion text the designer set
			// and returns early if that is not positive.
			RecalculateIngredient();

			txtPortionSize.Text = remainderIngredient.PortionSize.ToString(CultureInfo.InvariantCulture);

			// lastWeight is still 100 here, so k is PortionSize / 100; a portion of 30 turns an
			// energy of 200 into 60.
			Recalculate();

			lastWeight = ICEAPI.GetWeight(txtPortionSize.Text);
		}

		/// <summary>
		/// Only the box for the chosen carbohydrate convention can be edited; RecalculateIngredient
		/// derives the other one.
		/// </summary>
		private void SetCarbsUserProperties()
		{
			txtCarbohydrates.Enabled = rbrCarbsUS.Checked;
			txtCarbsEU.Enabled = rbrCarbsEU.Checked;
		}

		/// <summary>
		/// A portion change from 100 to 50 gives k = 0.5 and halves every nutrient box. If the
		/// portion is unchanged, k is 1 and the boxes are only rewritten in invariant-culture form.
		/// </summary>
		private void Recalculate()
		{
			dontCalc = true;
			double newWeight = ICEAPI.GetWeight(txtPortionSize.Text);
			// With a zero or negative weight on either side no ratio exists, so the boxes keep
			// their text and only the carbohydrate sync runs.
			if (newWeight <= 0 || lastWeight <= 0) { dontCalc = false; RecalculateIngredient(); return; }
			double k = newWeight / lastWeight;

			txtEnergy.Text = ((ICEAPI.GetWeight(txtEnergy.Text)) * k).ToString(CultureInfo.InvariantCulture);
			txtTotalFat.Text = ((ICEAPI.GetWeight(txtTotalFat.Text)) * k).ToString(CultureInfo.InvariantCulture);
			txtSaturatedFat.Text = ((ICEAPI.GetWeight(txtSaturatedFat.Text)) * k).ToString(CultureInfo.InvariantCulture);
			txtSalt.Text = ((ICEAPI.GetWeight(txtSalt.Text)) * k).ToString(CultureInfo.InvariantCulture);
			txtCarbohydrates.Text = ((ICEAPI.GetWeight(txtCarbohydrates.Text)) * k).ToString(CultureInfo.InvariantCulture);
			txtCarbsEU.Text = ((ICEAPI.GetWeight(txtCarbsEU.Text)) * k).ToString(CultureInfo.InvariantCulture);
			txtFiber.Text = ((ICEAPI.GetWeight(txtFiber.Text)) * k).ToString(CultureInfo.InvariantCulture);
			txtTotalSugars.Text = ((ICEAPI.GetWeight(txtTotalSugars.Text)) * k).ToString(CultureInfo.InvariantCulture);
			txtProtein.Text = ((ICEAPI.GetWeight(txtProtein.Text)) * k).ToString(CultureInfo.InvariantCulture);
			dontCalc = false;
			RecalculateIngredient();
		}

		/// <summary>
		/// Divides each box by the portion weight to get per-gram fractions, then writes the
		/// derived carbohydrate figures back, scaled up to the portion again.
		/// </summary>
		private void RecalculateIngredient()
		{
			if (dontCalc) return;
			double weight = ICEAPI.GetWeight(txtPortionSize.Text);
			if (weight <= 0) return;

			var k = 1 / weight;
			Ingredient newIngredient = new Ingredient();

			newIngredient.Energy.Val = ICEAPI.GetWeight(txtEnergy.Text) * k;
			newIngredient.TotalFat.Val = ICEAPI.GetWeight(txtTotalFat.Text) * k;
			newIngredient.SaturatedFat.Val = ICEAPI.GetWeight(txtSaturatedFat.Text) * k;
			newIngredient.Salt.Val = ICEAPI.GetWeight(txtSalt.Text) * k;
			newIngredient.Fiber.Val = ICEAPI.GetWeight(txtFiber.Text) * k;

			if (rbrCarbsUS.Checked)
			{
				newIngredient.Carbohydrates.Val = ICEAPI.GetWeight(txtCarbohydrates.Text) * k;
			}
			else
			{
				double eu = ICEAPI.GetWeight(txtCarbsEU.Text) * k;
				// In EU mode, US carbohydrates are EU carbohydrates plus fiber: portion 50, EU box
				// 10 and fiber box 2 give 0.2 + 0.04 = 0.24 per gram, written back as 12.
				newIngredient.Carbohydrates.Val = eu + newIngredient.Fiber.Val;
				txtCarbohydrates.Text = (newIngredient.Carbohydrates.Val * weight).ToString(CultureInfo.InvariantCulture);
			}

			// Runs in both modes, so the EU box always shows the value the Ingredient derives from
			// the figures set above.
			txtCarbsEU.Text = (newIngredient.CarbohydratesEU.Val * weight).ToString(CultureInfo.InvariantCulture);

			newIngredient.TotalSugars.Val = ICEAPI.GetWeight(txtTotalSugars.Text) * k;
			newIngredient.Protein.Val = ICEAPI.GetWeight(txtProtein.Text) * k;

			if (newIngredient.Energy.Val <= 0) newIngredient.Energy.Val = newIngredient.CalcKCAL();

			newIngredient.TotalSolids.Val = newIngredient.OtherSolids.Val + newIngredient.TotalFat.Val + newIngredient.TotalSugars.Val + newIngredient.Protein.Val;
			newIngredient.Water.Val = 1 - newIngredient.TotalSolids.Val - newIngredient.Alcohol.Val;
		}

		/// <summary>
		/// The box is rescaled and lastWeight updated only when the conversion dialog reports
		/// success; otherwise nothing changes.
		/// </summary>
		private void OnGramPortionSize(object sender, EventArgs e)
		{
			if (ConvertForm.Convert(remainderIngredient.Name, ICEAPI.GetWeight(txtPortionSize.Text), remainderIngredient.GramPermL, out double converted))
			{
				txtPortionSize.Text = converted.ToString(CultureInfo.InvariantCulture);
				Recalculate();

				lastWeight = ICEAPI.GetWeight(txtPortionSize.Text);
			}
		}

		/// <summary>
		/// Wired to the OK button, whose DialogResult is OK. Each failed check sets DialogResult to
		/// None, which keeps the dialog open for correction.
		/// </summary>
		private void OnCalculate(object sender, EventArgs e)
		{
			ICCForm.CarbsUS = rbrCarbsUS.Checked;

			double weight = ICEAPI.GetWeight(txtPortionSize.Text);

			if (weight <= 0)
			{
				MessageBox.Show(LTF.PortionSizeCannotBeZero);
				this.DialogResult = DialogResult.None;
				return;
			}

			if (txtName.Text.Trim() == string.Empty)
			{
				MessageBox.Show(LTF.NameEmpty);
				this.DialogResult = DialogResult.None;
				txtName.SelectAll();
				txtName.Focus();
				return;
			}

			// A name that already has an XML file in the data folder is rejected, so an existing
			// ingredient file is never overwritten from here.
			var file = System.IO.Path.Combine(ICEAPI.DataFolder, txtName.Text + ".xml");

			if (System.IO.File.Exists(file))
			{
				MessageBox.Show(txtName.Text + ": " + LTF.AlreadyExists);
				this.DialogResult = DialogResult.None;
				txtName.SelectAll();
				txtName.Focus();
				return;
			}

			var k = 1 / weight;
			Ingredient newIngredient = new Ingredient();

			newIngredient.Energy.Val = ICEAPI.GetWeight(txtEnergy.Text) * k;
			newIngredient.TotalFat.Val = ICEAPI.GetWeight(txtTotalFat.Text) * k;
			newIngredient.SaturatedFat.Val = ICEAPI.GetWeight(txtSaturatedFat.Text) * k;
			newIngredient.Salt.Val = ICEAPI.GetWeight(txtSalt.Text) * k;
			// In EU mode this box holds the total that RecalculateIngredient derived from the EU
			// carbohydrates and fiber.
			newIngredient.Carbohydrates.Val = ICEAPI.GetWeight(txtCarbohydrates.Text) * k;
			newIngredient.Fiber.Val = ICEAPI.GetWeight(txtFiber.Text) * k;
			newIngredient.TotalSugars.Val = ICEAPI.GetWeight(txtTotalSugars.Text) * k;
			newIngredient.Protein.Val = ICEAPI.GetWeight(txtProtein.Text) * k;
			// Carbohydrates not counted as sugars become other solids, floored at zero when sugars
			// exceed carbohydrates.
			newIngredient.OtherSolids.Val = newIngredient.Carbohydrates.Val - newIngredient.TotalSugars.Val;

			if (newIngredient.OtherSolids.Val < 0) newIngredient.OtherSolids.Val = 0;

			double Bob = 0;
			double Solsrout = 0;
			double sugarsPAC = newIngredient.TotalSugars.Val;

			if (newIngredient.Energy.Val <= 0) newIngredient.Energy.Val = newIngredient.CalcKCAL();

			// Water is whatever remains of one gram after solids and alcohol, e.g. solids 0.3 and
			// no alcohol leave 0.7.
			newIngredient.TotalSolids.Val = newIngredient.OtherSolids.Val + newIngredient.TotalFat.Val + newIngredient.TotalSugars.Val + newIngredient.Protein.Val;
			newIngredient.Water.Val = 1 - newIngredient.TotalSolids.Val - newIngredient.Alcohol.Val;

			// Only the total sugars and lactose vary here; every other argument is zero.
			newIngredient.POD.Val = ICEAPI.CalcPOD(sugarsPAC, newIngredient.Lactose.Val, Bob, 0, 0, Solsrout, 0, 0);
			newIngredient.PAC.Val = ICEAPI.CalcPAC(sugarsPAC, newIngredient.Lactose.Val, Bob, 0, 0, Solsrout, 0, 0);

			newIngredient.PortionSize = weight;
			// Stores the portion weight the figures came from, while Weight and FinalWeight are
			// set to 100.
			newIngredient.Weight = newIngredient.FinalWeight = 100;

			resultIngredient = newIngredient;

			chart = new Chart();
			chart.Name = txtName.Text;

			// The entered deviation is halved into a fraction on each side: 10 gives 0.05, so a
			// value of 20 yields the range 19 to 21.
			double deviation = ICEAPI.GetWeight(txtMaxDeviation.Text) * 0.005;

			if (cbEnergy.Checked)
			{
				var value = newIngredient.Energy.PW;

				// Energy passes 0.1 where every other item passes 1 in the same position.
				chart.Items.Add(new DataItem(baa.bgt.aLX(), LTF.Calories,
					value - (value * deviation),
					value + (value * deviation),
					true, true, 0.1, false, false, true));
			}

			if (cbTotalFat.Checked)
			{
				var value = newIngredient.TotalFat.PW;

				chart.Items.Add(new DataItem(baa.bgt.hK(), LTF.TotalFat,
					value - (value * deviation),
					value + (value * deviation),
					true, true, 1, false, false, true));
			}

			if (cbSaturatedFat.Checked)
			{
				var value = newIngredient.SaturatedFat.PW;

				chart.Items.Add(new DataItem(baa.bgt.hs(), LTF.SaturatedFat,
					value - (value * deviation),
					value + (value * deviation),
					true, true, 1, false, false, true));
			}

			if (cbSalt.Checked)
			{
				var value = newIngredient.Salt.PW;

				chart.Items.Add(new DataItem("Salt", LTF.Salt,
					value - (value * deviation),
					value + (value * deviation),
					true, true, 1, false, false, true));
			}

			if (cbCarbohydrates.Checked)
			{
				// The carbohydrate item follows the convention chosen by the radio buttons, so
				// only one of the two carbohydrate figures is charted.
				if (rbrCarbsUS.Checked)
				{
					var value = newIngredient.Carbohydrates.PW;

					chart.Items.Add(new DataItem("Carbohydrates", LTF.Carbohydrates,
						value - (value * deviation),
						value + (value * deviation),
						true, true, 1, false, false, true));
				}
				else
				{
					var value = newIngredient.CarbohydratesEU.PW;

					chart.Items.Add(new DataItem(baa.bgt.afR(), LTF.CarbsEU,
						value - (value * deviation),
						value + (value * deviation),
						true, true, 1, false, false, true));
				}
			}

			if (cbFiber.Checked)
			{
				var value = newIngredient.Fiber.PW;

				chart.Items.Add(new DataItem("Fiber", LTF.Fiber,
					value - (value * deviation),
					value + (value * deviation),
					true, true, 1, false, false, true));
			}

			if (cbTotalSugars.Checked)
			{
				var value = newIngredient.TotalSugars.PW;

				chart.Items.Add(new DataItem(baa.bgt.hL(), LTF.TotalSugars,
					value - (value * deviation),
					value + (value * deviation),
					true, true, 1, false, false, true));
			}

			if (cbProtein.Checked)
			{
				var value = newIngredient.Protein.PW;

				chart.Items.Add(new DataItem("Protein", LTF.Protein,
					value - (value * deviation),
					value + (value * deviation),
					true, true, 1, false, false, true));
			}

			chart.BalanceOrder = cbBalanceOrder.Checked;
		}

		/// <summary>
		/// Cancelling keeps the focus in the box, so unparsable or negative text cannot be left and
		/// the Validated handlers never see it.
		/// </summary>
		private void OnTextBoxValidating(object sender, CancelEventArgs e)
		{
			var TB = sender as TextBox;

			if (TB != null)
			{
				if (!ICEAPI.GetWeight(TB.Text, out double weight))
				{
					e.Cancel = true;
				}

				if (weight < 0)
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Rescales the nutrient boxes to the new portion, then records it so the next change
		/// scales from here.
		/// </summary>
		private void OnPortionSizeValidated(object sender, EventArgs e)
		{
			Recalculate();

			lastWeight = ICEAPI.GetWeight(txtPortionSize.Text);
		}

		/// <summary>
		/// Wired only to the US button; a radio button pair raises CheckedChanged on the button
		/// that changes, including on uncheck, so this handler sees every switch.
		/// </summary>
		private void OnRBChanged(object sender, EventArgs e)
		{
			SetCarbsUserProperties();
		}

		/// <summary>
		/// Same steps as for the portion box; since lastWeight already matches the portion, the
		/// ratio is 1 and the main effect is the carbohydrate sync.
		/// </summary>
		private void OnValidatedTextBox(object sender, EventArgs e)
		{
			Recalculate();

			lastWeight = ICEAPI.GetWeight(txtPortionSize.Text);
		}

		/// <summary>
		/// Cancelling the event stops the default help-cursor mode; the help page opens instead.
		/// </summary>
		private void OnHelpClick(object sender, CancelEventArgs e)
		{
			e.Cancel = true;
			ICEAPI.ProcessStart(@"https://docs.example/nutrient-balance", "");
		}

		/// <summary>
		/// Releases the designer's component container together with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Every nutrient box shares one Validating check and rescales on Validated. The portion
		/// box has its own Validated handler, while the deviation box only validates. OK and Cancel
		/// double as the Enter and Escape buttons.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NutrientBalanceForm));
			this.rbrCarbsEU = new System.Windows.Forms.RadioButton();
			this.rbrCarbsUS = new System.Windows.Forms.RadioButton();
			this.btnGramPortionSize = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtCarbsEU = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtFiber = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.txtSaturatedFat = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.txtEnergy = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.txtCarbohydrates = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.txtPortionSize = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.txtTotalSugars = new System.Windows.Forms.TextBox();
			this.txtSalt = new System.Windows.Forms.TextBox();
			this.txtProtein = new System.Windows.Forms.TextBox();
			this.txtTotalFat = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label22 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.txtMaxDeviation = new System.Windows.Forms.TextBox();
			this.txtName = new System.Windows.Forms.TextBox();
			this.label24 = new System.Windows.Forms.Label();
			this.cbEnergy = new System.Windows.Forms.CheckBox();
			this.label25 = new System.Windows.Forms.Label();
			this.cbTotalFat = new System.Windows.Forms.CheckBox();
			this.cbSaturatedFat = new System.Windows.Forms.CheckBox();
			this.cbSalt = new System.Windows.Forms.CheckBox();
			this.cbCarbohydrates = new System.Windows.Forms.CheckBox();
			this.cbFiber = new System.Windows.Forms.CheckBox();
			this.cbTotalSugars = new System.Windows.Forms.CheckBox();
			this.cbProtein = new System.Windows.Forms.CheckBox();
			this.cbBalanceOrder = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// rbrCarbsEU
			// 
			resources.ApplyResources(this.rbrCarbsEU, "rbrCarbsEU");
			this.rbrCarbsEU.Name = "rbrCarbsEU";
			this.rbrCarbsEU.UseVisualStyleBackColor = true;
			// 
			// rbrCarbsUS
			// 
			resources.ApplyResources(this.rbrCarbsUS, "rbrCarbsUS");
			this.rbrCarbsUS.Checked = true;
			this.rbrCarbsUS.Name = "rbrCarbsUS";
			this.rbrCarbsUS.TabStop = true;
			this.rbrCarbsUS.UseVisualStyleBackColor = true;
			this.rbrCarbsUS.CheckedChanged += new System.EventHandler(this.OnRBChanged);
			// 
			// btnGramPortionSize
			// 
			resources.ApplyResources(this.btnGramPortionSize, "btnGramPortionSize");
			this.btnGramPortionSize.Name = "btnGramPortionSize";
			this.btnGramPortionSize.UseVisualStyleBackColor = true;
			this.btnGramPortionSize.Click += new System.EventHandler(this.OnGramPortionSize);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// txtCarbsEU
			// 
			resources.ApplyResources(this.txtCarbsEU, "txtCarbsEU");
			this.txtCarbsEU.Name = "txtCarbsEU";
			this.txtCarbsEU.Validating += new System.ComponentModel.CancelEventHandler(this.OnTextBoxValidating);
			this.txtCarbsEU.Validated += new System.EventHandler(this.OnValidatedTextBox);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// txtFiber
			// 
			resources.ApplyResources(this.txtFiber, "txtFiber");
			this.txtFiber.Name = "txtFiber";
			this.txtFiber.Validating += new System.ComponentModel.CancelEventHandler(this.OnTextBoxValidating);
			this.txtFiber.Validated += new System.EventHandler(this.OnValidatedTextBox);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// txtSaturatedFat
			// 
			resources.ApplyResources(this.txtSaturatedFat, "txtSaturatedFat");
			this.txtSaturatedFat.Name = "txtSaturatedFat";
			this.txtSaturatedFat.Validating += new System.ComponentModel.CancelEventHandler(this.OnTextBoxValidating);
			this.txtSaturatedFat.Validated += new System.EventHandler(this.OnValidatedTextBox);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// txtEnergy
			// 
			resources.ApplyResources(this.txtEnergy, "txtEnergy");
			this.txtEnergy.Name = "txtEnergy";
			this.txtEnergy.Validating += new System.ComponentModel.CancelEventHandler(this.OnTextBoxValidating);
			this.txtEnergy.Validated += new System.EventHandler(this.OnValidatedTextBox);
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// txtCarbohydrates
			// 
			resources.ApplyResources(this.txtCarbohydrates, "txtCarbohydrates");
			this.txtCarbohydrates.Name = "txtCarbohydrates";
			this.txtCarbohydrates.Validating += new System.ComponentModel.CancelEventHandler(this.OnTextBoxValidating);
			this.txtCarbohydrates.Validated += new System.EventHandler(this.OnValidatedTextBox);
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			// 
			// label14
			// 
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			// 
			// label15
			// 
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			// 
			// label16
			// 
			resources.ApplyResources(this.label16, "label16");
			this.label16.Name = "label16";
			// 
			// txtPortionSize
			// 
			resources.ApplyResources(this.txtPortionSize, "txtPortionSize");
			this.txtPortionSize.Name = "txtPortionSize";
			this.txtPortionSize.Validating += new System.ComponentModel.CancelEventHandler(this.OnTextBoxValidating);
			this.txtPortionSize.Validated += new System.EventHandler(this.OnPortionSizeValidated);
			// 
			// label17
			// 
			resources.ApplyResources(this.label17, "label17");
			this.label17.Name = "label17";
			// 
			// txtTotalSugars
			// 
			resources.ApplyResources(this.txtTotalSugars, "txtTotalSugars");
			this.txtTotalSugars.Name = "txtTotalSugars";
			this.txtTotalSugars.Validating += new System.ComponentModel.CancelEventHandler(this.OnTextBoxValidating);
			this.txtTotalSugars.Validated += new System.EventHandler(this.OnValidatedTextBox);
			// 
			// txtSalt
			// 
			resources.ApplyResources(this.txtSalt, "txtSalt");
			this.txtSalt.Name = "txtSalt";
			this.txtSalt.Validating += new System.ComponentModel.CancelEventHandler(this.OnTextBoxValidating);
			this.txtSalt.Validated += new System.EventHandler(this.OnValidatedTextBox);
			// 
			// txtProtein
			// 
			resources.ApplyResources(this.txtProtein, "txtProtein");
			this.txtProtein.Name = "txtProtein";
			this.txtProtein.Validating += new System.ComponentModel.CancelEventHandler(this.OnTextBoxValidating);
			this.txtProtein.Validated += new System.EventHandler(this.OnValidatedTextBox);
			// 
			// txtTotalFat
			// 
			resources.ApplyResources(this.txtTotalFat, "txtTotalFat");
			this.txtTotalFat.Name = "txtTotalFat";
			this.txtTotalFat.Validating += new System.ComponentModel.CancelEventHandler(this.OnTextBoxValidating);
			this.txtTotalFat.Validated += new System.EventHandler(this.OnValidatedTextBox);
			// 
			// label18
			// 
			resources.ApplyResources(this.label18, "label18");
			this.label18.Name = "label18";
			// 
			// label19
			// 
			resources.ApplyResources(this.label19, "label19");
			this.label19.Name = "label19";
			// 
			// label20
			// 
			resources.ApplyResources(this.label20, "label20");
			this.label20.Name = "label20";
			// 
			// label21
			// 
			resources.ApplyResources(this.label21, "label21");
			this.label21.Name = "label21";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.OnCalculate);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// label22
			// 
			resources.ApplyResources(this.label22, "label22");
			this.label22.Name = "label22";
			// 
			// label23
			// 
			resources.ApplyResources(this.label23, "label23");
			this.label23.Name = "label23";
			// 
			// txtMaxDeviation
			// 
			resources.ApplyResources(this.txtMaxDeviation, "txtMaxDeviation");
			this.txtMaxDeviation.Name = "txtMaxDeviation";
			this.txtMaxDeviation.Validating += new System.ComponentModel.CancelEventHandler(this.OnTextBoxValidating);
			// 
			// txtName
			// 
			resources.ApplyResources(this.txtName, "txtName");
			this.txtName.Name = "txtName";
			// 
			// label24
			// 
			resources.ApplyResources(this.label24, "label24");
			this.label24.Name = "label24";
			// 
			// cbEnergy
			// 
			resources.ApplyResources(this.cbEnergy, "cbEnergy");
			this.cbEnergy.Checked = true;
			this.cbEnergy.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbEnergy.Name = "cbEnergy";
			this.cbEnergy.UseVisualStyleBackColor = true;
			// 
			// label25
			// 
			resources.ApplyResources(this.label25, "label25");
			this.label25.Name = "label25";
			// 
			// cbTotalFat
			// 
			resources.ApplyResources(this.cbTotalFat, "cbTotalFat");
			this.cbTotalFat.Checked = true;
			this.cbTotalFat.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbTotalFat.Name = "cbTotalFat";
			this.cbTotalFat.UseVisualStyleBackColor = true;
			// 
			// cbSaturatedFat
			// 
			resources.ApplyResources(this.cbSaturatedFat, "cbSaturatedFat");
			this.cbSaturatedFat.Name = "cbSaturatedFat";
			this.cbSaturatedFat.UseVisualStyleBackColor = true;
			// 
			// cbSalt
			// 
			resources.ApplyResources(this.cbSalt, "cbSalt");
			this.cbSalt.Name = "cbSalt";
			this.cbSalt.UseVisualStyleBackColor = true;
			// 
			// cbCarbohydrates
			// 
			resources.ApplyResources(this.cbCarbohydrates, "cbCarbohydrates");
			this.cbCarbohydrates.Checked = true;
			this.cbCarbohydrates.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbCarbohydrates.Name = "cbCarbohydrates";
			this.cbCarbohydrates.UseVisualStyleBackColor = true;
			// 
			// cbFiber
			// 
			resources.ApplyResources(this.cbFiber, "cbFiber");
			this.cbFiber.Name = "cbFiber";
			this.cbFiber.UseVisualStyleBackColor = true;
			// 
			// cbTotalSugars
			// 
			resources.ApplyResources(this.cbTotalSugars, "cbTotalSugars");
			this.cbTotalSugars.Checked = true;
			this.cbTotalSugars.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbTotalSugars.Name = "cbTotalSugars";
			this.cbTotalSugars.UseVisualStyleBackColor = true;
			// 
			// cbProtein
			// 
			resources.ApplyResources(this.cbProtein, "cbProtein");
			this.cbProtein.Checked = true;
			this.cbProtein.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbProtein.Name = "cbProtein";
			this.cbProtein.UseVisualStyleBackColor = true;
			// 
			// cbBalanceOrder
			// 
			resources.ApplyResources(this.cbBalanceOrder, "cbBalanceOrder");
			this.cbBalanceOrder.Checked = true;
			this.cbBalanceOrder.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbBalanceOrder.Name = "cbBalanceOrder";
			this.cbBalanceOrder.UseVisualStyleBackColor = true;
			// 
			// NutrientBalanceForm
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.cbBalanceOrder);
			this.Controls.Add(this.cbProtein);
			this.Controls.Add(this.cbTotalSugars);
			this.Controls.Add(this.cbFiber);
			this.Controls.Add(this.cbCarbohydrates);
			this.Controls.Add(this.cbSalt);
			this.Controls.Add(this.cbSaturatedFat);
			this.Controls.Add(this.cbTotalFat);
			this.Controls.Add(this.label25);
			this.Controls.Add(this.cbEnergy);
			this.Controls.Add(this.label24);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label23);
			this.Controls.Add(this.txtMaxDeviation);
			this.Controls.Add(this.label22);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.rbrCarbsEU);
			this.Controls.Add(this.rbrCarbsUS);
			this.Controls.Add(this.btnGramPortionSize);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtCarbsEU);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtFiber);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.txtSaturatedFat);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.txtEnergy);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.txtCarbohydrates);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.txtPortionSize);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.txtTotalSugars);
			this.Controls.Add(this.txtSalt);
			this.Controls.Add(this.txtProtein);
			this.Controls.Add(this.txtTotalFat);
			this.Controls.Add(this.label18);
			this.Controls.Add(this.label19);
			this.Controls.Add(this.label20);
			this.Controls.Add(this.label21);
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NutrientBalanceForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OnHelpClick);
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Designer container disposed in Dispose; the control fields below are created and wired
		/// in InitializeComponent.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RadioButton rbrCarbsEU;
		private System.Windows.Forms.RadioButton rbrCarbsUS;
		private System.Windows.Forms.Button btnGramPortionSize;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtCarbsEU;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtFiber;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtSaturatedFat;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtEnergy;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtCarbohydrates;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox txtPortionSize;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox txtTotalSugars;
		private System.Windows.Forms.TextBox txtSalt;
		private System.Windows.Forms.TextBox txtProtein;
		private System.Windows.Forms.TextBox txtTotalFat;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.TextBox txtMaxDeviation;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.CheckBox cbEnergy;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.CheckBox cbTotalFat;
		private System.Windows.Forms.CheckBox cbSaturatedFat;
		private System.Windows.Forms.CheckBox cbSalt;
		private System.Windows.Forms.CheckBox cbCarbohydrates;
		private System.Windows.Forms.CheckBox cbFiber;
		private System.Windows.Forms.CheckBox cbTotalSugars;
		private System.Windows.Forms.CheckBox cbProtein;
		private System.Windows.Forms.CheckBox cbBalanceOrder;
	}
}
