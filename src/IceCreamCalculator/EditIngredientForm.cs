/*
 * Presents a modal editor for one ingredient's name, category, cost, density, sort order and about
 * forty nutrient values, working on a private copy that is written back only when the user
 * confirms. Apply builds the form, which copies the ingredient in its constructor. On Load the
 * nutrient grid is filled in a fixed row order, and every later handler addresses rows by that
 * index. Grid edits, text-box validation and the helper dialogs all change currentIngredient and
 * then call RefreshValues, which redraws the value column, reruns the consistency marks and
 * recomputes the nutrition panel. The OK handler checks the water, solids and alcohol balance and
 * name clashes, then saves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using baa;

namespace IceCreamCalculator;

public class EditIngredientForm : Form
{
	/// <summary>
	/// Working copy of the ingredient being edited; every handler reads and writes this object, and
	/// Apply copies it back to the caller's instance only after OK.
	/// </summary>
	private Ingredient currentIngredient;

	private IContainer components;

	private Button okButton;

	private Button cancelButton;

	private ToolTip toolTip;

	private Panel bottomPanel;

	/// <summary>
	/// Rows are addressed by fixed index (0 = water through 40 = Sugar2) in LoadIngredient,
	/// RefreshValues, CheckValues and both cell-validation handlers, so adding or reordering a row
	/// means updating all five.
	/// </summary>
	private DataGridView nutrientsGrid;

	private Panel namePanel;

	private TextBox nameTextBox;

	private Label nameLabel;

	private Label categoryLabel;

	private ComboBox categoryComboBox;

	private GroupBox nutrientSourceGroupBox;

	private Button resetButton;

	private Button nutrientDatabaseButton;

	private Button usdaButton;

	private Label idLabel;

	private CheckBox verifiedCheckBox;

	private Label lastModifiedLabel;

	private Button ingredientInfoButton;

	private Button infoButton;

	private DataGridViewTextBoxColumn nameColumn;

	private DataGridViewTextBoxColumn valueColumn;

	private DataGridViewTextBoxColumn unitColumn;

	private Button calculateButton;

	private Label ingredientsLabel;

	private Panel nutritionPanel;

	private Label carbsEUValueLabel;

	private Label captionLabel1;

	private Label energyKcalValueLabel;

	private Label captionLabel2;

	private Label saltValueLabel;

	private Label captionLabel3;

	private Label proteinValueLabel;

	private Label captionLabel4;

	private Label fiberValueLabel;

	private Label captionLabel5;

	private Label sugarsValueLabel;

	private Label captionLabel6;

	private Label carbsValueLabel;

	private Label captionLabel7;

	private Label saturatedFatValueLabel;

	private Label captionLabel8;

	private Label fatValueLabel;

	private Label captionLabel9;

	private Label energyKJValueLabel;

	private Label captionLabel10;

	private Label perLabel;

	private Label captionLabel11;

	private Label captionLabel12;

	private Button calcOtherSolidsButton;

	private Button addCategoryButton;

	private TextBox costTextBox;

	private Label costLabel;

	private Button costButton;

	private Button gramPerMlButton;

	private Label gramPerMlLabel;

	private TextBox gramPerMlTextBox;

	private Button restoreButton;

	private Label sortOrderLabel;

	private TextBox sortOrderTextBox;

	private Button filesButton;

	private Button aiButton;

	public EditIngredientForm(Ingredient i)
	{
		InitializeComponent();
		Translator.TranslateControl(this);
		// Sets a non-public instance property of the grid, named by bgt.ds(), to true through
		// reflection, because it cannot be set from outside the grid class.
		nutrientsGrid.GetType().GetProperty(bgt.ds(), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(nutrientsGrid, true, null);
		// Apply adds a single sub-ingredient with ID -2 when an ingredient has none; a lone entry
		// with ID -2 or below is removed here, so the editor starts with an empty list.
		if (i.SubIngredients.Count == 1 && i.SubIngredients[0].ID <= -2)
		{
			i.SubIngredients.Clear();
		}
		// Edits go to a copy, so pressing Cancel leaves the caller's ingredient untouched.
		currentIngredient = new Ingredient(i);
		// Restores the size saved by FormClosing; a width of 0 or less keeps the designer size.
		if (ICCForm.EditIngredientFormWidth > 0)
		{
			base.Size = new Size(ICCForm.EditIngredientFormWidth, ICCForm.EditIngredientFormHeight);
		}
	}

	[Obsolete]
	public static bool Apply(Ingredient2 i, bool allow_copy = false)
	{
		// Always returns false without showing anything.
		return false;
	}

	public static bool Apply(Ingredient i)
	{
		using EditIngredientForm editIngredientForm = new EditIngredientForm(i);
		if (editIngredientForm.ShowDialog() == DialogResult.OK)
		{
			// OK was pressed, and okButton_Click has already validated and saved the copy.
			i.CopyFrom(editIngredientForm.currentIngredient);
			// An ingredient with no sub-ingredients gets one entry named after itself at 100.0
			// with ID -2; the constructor strips exactly this shape out again on the next edit.
			if (i.SubIngredients.Count <= 0)
			{
				SubIngredientItem subIngredientItem = new SubIngredientItem(i.Name, 100.0, false, bgt.jG())
				{
					ID = -2
				};
				i.SubIngredients.Add(subIngredientItem);
			}
			return true;
		}
		return false;
	}

	private void EditIngredientForm_Load(object sender, EventArgs e)
	{
		LoadIngredient();
		// CheckValues runs after LoadIngredient because it colours rows that exist only once the
		// grid has been filled.
		CheckValues();
	}

	/// <summary>
	/// Rebuilds every display from currentIngredient. Handlers call it when the sub-ingredients,
	/// name or info text may have changed; for nutrient changes alone they call the lighter
	/// RefreshValues.
	/// </summary>
	private void LoadIngredient()
	{
		nameTextBox.Text = currentIngredient.Name;
		verifiedCheckBox.Checked = currentIngredient.NutrientsVerified;
		// Filling the categories selects the matching item, which fires
		// categoryComboBox_SelectedIndexChanged and writes the same category back to
		// currentIngredient.
		FillCategories();
		nameTextBox.Text = currentIngredient.Name;
		lastModifiedLabel.Text = LTF.LastModified + bgt.ad() + currentIngredient.ChangedDate.ToShortDateString();
		idLabel.Text = bgt.EU() + currentIngredient.ID.ToString();
		// The rows are rebuilt from scratch, so their order below is the index map the rest of the
		// class relies on.
		nutrientsGrid.Rows.Clear();
		Ingredient ingredient = currentIngredient;
		costTextBox.Text = ingredient.CostPerKgStr;
		sortOrderTextBox.Text = ingredient.SortOrder.ToString();
		gramPerMlTextBox.Text = ingredient.GramPermL.ToString(bgt.DX(), CultureInfo.InvariantCulture);
		nutrientsGrid.Rows.Add(LTF.Water, ingredient.Water.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.TotalSolids, ingredient.TotalSolids.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.OtherSolids, ingredient.OtherSolids.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.CocoaSolids, ingredient.CocoaSolids.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.MSNF, ingredient.MSNF.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.Protein, ingredient.Protein.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.TotalFat, ingredient.TotalFat.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.ButterFat, ingredient.MilkFat.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.CacaoFat, ingredient.CacaoFat.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.TotalSugars, ingredient.TotalSugars.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.Lactose, ingredient.Lactose.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.Salt, ingredient.Salt.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.Alcohol, ingredient.Alcohol.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.Stabilizers, ingredient.Stabilizers.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.Emulsifiers, ingredient.Emulsifiers.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.POD, ingredient.POD.ValStr, bgt.E());
		nutrientsGrid.Rows.Add(LTF.PAC, ingredient.PAC.ValStr, bgt.E());
		nutrientsGrid.Rows.Add(LTF.HardeningFactor, ingredient.HF.ValStr, bgt.E());
		nutrientsGrid.Rows.Add(LTF.MinimumAmount, ingredient.AmountMin.ValStr, bgt.Hh());
		nutrientsGrid.Rows.Add(LTF.MaximumAmount, ingredient.AmountMax.ValStr, bgt.Hh());
		nutrientsGrid.Rows.Add(LTF.Energy, ingredient.Energy.ValStr, bgt.Mc());
		nutrientsGrid.Rows.Add(LTF.SaturatedFat, ingredient.SaturatedFat.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.TransFat, ingredient.TransFat.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.Carbohydrates, ingredient.Carbohydrates.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.CarbsEU, ingredient.CarbohydratesEU.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.Fiber, ingredient.Fiber.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.AddedSugars, ingredient.AddedSugars.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.SugarAlcohol, ingredient.Polyols.ValStr, bgt.Hb());
		nutrientsGrid.Rows.Add(LTF.Cholesterol, ingredient.Cholesterol.ValStr, bgt.MD());
		nutrientsGrid.Rows.Add(LTF.Sodium, ingredient.Sodium.ValStr, bgt.MD());
		nutrientsGrid.Rows.Add(LTF.VitaminD, ingredient.VitaminD.ValStr, bgt.Md());
		nutrientsGrid.Rows.Add(LTF.Calcium, ingredient.Calcium.ValStr, bgt.MD());
		nutrientsGrid.Rows.Add(LTF.Iron, ingredient.Iron.ValStr, bgt.MD());
		nutrientsGrid.Rows.Add(LTF.Potassium, ingredient.Potassium.ValStr, bgt.MD());
		// The six user-defined rows pass no third value, so their unit cell stays empty.
		nutrientsGrid.Rows.Add(ICCForm.User1, ingredient.User1.ValStr);
		nutrientsGrid.Rows.Add(ICCForm.User2, ingredient.User2.ValStr);
		nutrientsGrid.Rows.Add(ICCForm.User3, ingredient.User3.ValStr);
		nutrientsGrid.Rows.Add(ICCForm.User4, ingredient.User4.ValStr);
		nutrientsGrid.Rows.Add(ICCForm.User5, ingredient.User5.ValStr);
		nutrientsGrid.Rows.Add(ICCForm.User6, ingredient.User6.ValStr);
		nutrientsGrid.Rows.Add(LTF.Sugar2, ingredient.Sugar2.ValStr, bgt.Hb());
		ingredientsLabel.Text = currentIngredient.IngredientAmountStr + bgt.Hh();
		toolTip.SetToolTip(ingredientsLabel, GetIngredientsToolTip());
		toolTip.SetToolTip(infoButton, currentIngredient.Info);
		// The ingredient-info, info and files buttons are tinted light green when they hold
		// content and get the default control colour back otherwise.
		if (GetIngredientsToolTip() == bgt.E())
		{
			ingredientInfoButton.UseVisualStyleBackColor = true;
			ingredientInfoButton.BackColor = SystemColors.Control;
		}
		else
		{
			ingredientInfoButton.BackColor = Color.FromArgb(192, 255, 192);
		}
		if (currentIngredient.Info == bgt.E())
		{
			infoButton.UseVisualStyleBackColor = true;
			infoButton.BackColor = SystemColors.Control;
		}
		else
		{
			infoButton.BackColor = Color.FromArgb(192, 255, 192);
		}
		if (currentIngredient.Files.Count <= 0)
		{
			filesButton.UseVisualStyleBackColor = true;
			filesButton.BackColor = SystemColors.Control;
		}
		else
		{
			filesButton.BackColor = Color.FromArgb(192, 255, 192);
		}
		UpdateNutritionLabel();
	}

	/// <summary>
	/// Lists each category from Program.CategoriesById and selects the one whose ID matches
	/// CategoryID. If none matches, SelectedIndex is left alone. Clearing also drops the single
	/// item the designer added from resources.
	/// </summary>
	private void FillCategories()
	{
		categoryComboBox.Items.Clear();
		int num = -1;
		foreach (Category value in Program.CategoriesById.Values)
		{
			int num2 = categoryComboBox.Items.Add(value);
			if (value.ID == currentIngredient.CategoryID)
			{
				num = num2;
			}
		}
		if (num >= 0)
		{
			categoryComboBox.SelectedIndex = num;
		}
	}

	/// <summary>
	/// Updates only the value column in place, so the 41 rows from LoadIngredient must already
	/// exist. It then reruns the marks and the nutrition panel, so any change to currentIngredient
	/// shows up everywhere.
	/// </summary>
	private void RefreshValues()
	{
		Ingredient ingredient = currentIngredient;
		costTextBox.Text = ingredient.CostPerKgStr;
		gramPerMlTextBox.Text = ingredient.GramPermL.ToString(bgt.DX(), CultureInfo.InvariantCulture);
		nutrientsGrid.Rows[0].Cells[1].Value = ingredient.Water.ValStr;
		nutrientsGrid.Rows[1].Cells[1].Value = ingredient.TotalSolids.ValStr;
		nutrientsGrid.Rows[2].Cells[1].Value = ingredient.OtherSolids.ValStr;
		nutrientsGrid.Rows[3].Cells[1].Value = ingredient.CocoaSolids.ValStr;
		nutrientsGrid.Rows[4].Cells[1].Value = ingredient.MSNF.ValStr;
		nutrientsGrid.Rows[5].Cells[1].Value = ingredient.Protein.ValStr;
		nutrientsGrid.Rows[6].Cells[1].Value = ingredient.TotalFat.ValStr;
		nutrientsGrid.Rows[7].Cells[1].Value = ingredient.MilkFat.ValStr;
		nutrientsGrid.Rows[8].Cells[1].Value = ingredient.CacaoFat.ValStr;
		nutrientsGrid.Rows[9].Cells[1].Value = ingredient.TotalSugars.ValStr;
		nutrientsGrid.Rows[10].Cells[1].Value = ingredient.Lactose.ValStr;
		nutrientsGrid.Rows[11].Cells[1].Value = ingredient.Salt.ValStr;
		nutrientsGrid.Rows[12].Cells[1].Value = ingredient.Alcohol.ValStr;
		nutrientsGrid.Rows[13].Cells[1].Value = ingredient.Stabilizers.ValStr;
		nutrientsGrid.Rows[14].Cells[1].Value = ingredient.Emulsifiers.ValStr;
		nutrientsGrid.Rows[15].Cells[1].Value = ingredient.POD.ValStr;
		nutrientsGrid.Rows[16].Cells[1].Value = ingredient.PAC.ValStr;
		nutrientsGrid.Rows[17].Cells[1].Value = ingredient.HF.ValStr;
		nutrientsGrid.Rows[18].Cells[1].Value = ingredient.AmountMin.ValStr;
		nutrientsGrid.Rows[19].Cells[1].Value = ingredient.AmountMax.ValStr;
		nutrientsGrid.Rows[20].Cells[1].Value = ingredient.Energy.ValStr;
		nutrientsGrid.Rows[21].Cells[1].Value = ingredient.SaturatedFat.ValStr;
		nutrientsGrid.Rows[22].Cells[1].Value = ingredient.TransFat.ValStr;
		nutrientsGrid.Rows[23].Cells[1].Value = ingredient.Carbohydrates.ValStr;
		nutrientsGrid.Rows[24].Cells[1].Value = ingredient.CarbohydratesEU.ValStr;
		nutrientsGrid.Rows[25].Cells[1].Value = ingredient.Fiber.ValStr;
		nutrientsGrid.Rows[26].Cells[1].Value = ingredient.AddedSugars.ValStr;
		nutrientsGrid.Rows[27].Cells[1].Value = ingredient.Polyols.ValStr;
		nutrientsGrid.Rows[28].Cells[1].Value = ingredient.Cholesterol.ValStr;
		nutrientsGrid.Rows[29].Cells[1].Value = ingredient.Sodium.ValStr;
		nutrientsGrid.Rows[30].Cells[1].Value = ingredient.VitaminD.ValStr;
		nutrientsGrid.Rows[31].Cells[1].Value = ingredient.Calcium.ValStr;
		nutrientsGrid.Rows[32].Cells[1].Value = ingredient.Iron.ValStr;
		nutrientsGrid.Rows[33].Cells[1].Value = ingredient.Potassium.ValStr;
		nutrientsGrid.Rows[34].Cells[1].Value = ingredient.User1.ValStr;
		nutrientsGrid.Rows[35].Cells[1].Value = ingredient.User2.ValStr;
		nutrientsGrid.Rows[36].Cells[1].Value = ingredient.User3.ValStr;
		nutrientsGrid.Rows[37].Cells[1].Value = ingredient.User4.ValStr;
		nutrientsGrid.Rows[38].Cells[1].Value = ingredient.User5.ValStr;
		nutrientsGrid.Rows[39].Cells[1].Value = ingredient.User6.ValStr;
		nutrientsGrid.Rows[40].Cells[1].Value = ingredient.Sugar2.ValStr;
		CheckValues();
		UpdateNutritionLabel();
	}

	/// <summary>
	/// Nutrient values are fractions of the whole, so 1.0 means all of it. Errors are pink and
	/// warnings yellow, and each row's tooltip gives the reason; a row that passes has its mark
	/// cleared so stale colours do not remain.
	/// </summary>
	private void CheckValues()
	{
		Ingredient ingredient = currentIngredient;
		if (ingredient.Water.Val < 0.0 || ingredient.Water.Val > 1.0)
		{
			SetCellError(0, bgt.ME());
		}
		else
		{
			ClearCellMark(0);
		}
		if (ingredient.TotalSolids.Val < 0.0 || ingredient.TotalSolids.Val > 1.0)
		{
			// Warns when the listed solids components differ from TotalSolids by more than 0.05.
			// Example: other 0.10, fat 0.10, sugars 0.20, protein 0.05 and the rest 0 sum to 0.45;
			// with TotalSolids 0.55 the gap of 0.10 raises the warning.
			SetCellError(1, bgt.ME());
		}
		else if (Math.Abs(ingredient.OtherSolids.Val + ingredient.TotalFat.Val + ingredient.TotalSugars.Val + ingredient.Stabilizers.Val + ingredient.Salt.Val + ingredient.Protein.Val - ingredient.TotalSolids.Val) > 0.05)
		{
			SetCellWarning(1, bgt.Me());
		}
		else
		{
			ClearCellMark(1);
		}
		// Carbohydrates below sugars plus fiber marks both the carbohydrate row (23) and the EU
		// carbohydrate row (24).
		if (ingredient.Carbohydrates.Val < ingredient.TotalSugars.Val + ingredient.Fiber.Val)
		{
			SetCellError(23, bgt.MF());
			SetCellError(24, bgt.Mf());
		}
		else
		{
			ClearCellMark(23);
			ClearCellMark(24);
		}
		// Compares formatted text, not numbers, so stored and computed energies that round to the
		// same string count as equal.
		double num = ingredient.CalcKCAL();
		string valStr = ingredient.Energy.ValStr;
		string text = (num * 100.0).ToString(bgt.ax(), CultureInfo.InvariantCulture);
		if (valStr != text)
		{
			SetCellError(20, bgt.MG() + text + bgt.Mg());
		}
		else
		{
			ClearCellMark(20);
		}
		// The fat checks work on the percent scale rounded to 2 decimals, so tiny floating-point
		// differences do not trigger an error.
		if (ICEAPI.IsLessRounded(ingredient.TotalFat.Val * 100.0, 100.0 * (ingredient.MilkFat.Val + ingredient.CacaoFat.Val), 2))
		{
			SetCellError(6, bgt.MH());
		}
		else
		{
			ClearCellMark(6);
		}
		if (ICEAPI.IsGreaterRounded(100.0 * ingredient.SaturatedFat.Val, 100.0 * ingredient.TotalFat.Val, 2))
		{
			SetCellError(21, bgt.Mh());
		}
		else
		{
			ClearCellMark(21);
		}
		if (ICEAPI.IsLessRounded(100.0 * ingredient.TotalSugars.Val, ingredient.Lactose.Val * 100.0, 2))
		{
			SetCellError(9, bgt.MI());
		}
		else
		{
			ClearCellMark(9);
		}
	}

	private void ClearCellMark(int row)
	{
		// Clearing copies the name cell's background, which keeps the alternating row shading from
		// the grid's style.
		nutrientsGrid.Rows[row].Cells[1].Style.BackColor = nutrientsGrid.Rows[row].Cells[0].Style.BackColor;
		nutrientsGrid.Rows[row].Cells[1].ToolTipText = bgt.E();
	}

	private void SetCellError(int row, string message)
	{
		nutrientsGrid.Rows[row].Cells[1].Style.BackColor = Color.FromArgb(255, 192, 192);
		nutrientsGrid.Rows[row].Cells[1].ToolTipText = message;
	}

	private void SetCellWarning(int row, string message)
	{
		nutrientsGrid.Rows[row].Cells[1].Style.BackColor = Color.FromArgb(255, 255, 192);
		nutrientsGrid.Rows[row].Cells[1].ToolTipText = message;
	}

	/// <summary>
	/// Runs the ingredient through a one-ingredient Recipe of 100.0 weight so the panel uses the
	/// recipe's own nutrition maths. The figures are then scaled to ICCForm.NutrientsPer; for
	/// example, with NutrientsPer 30 the factor is 0.3 and 200 kcal shows as 60.
	/// </summary>
	private void UpdateNutritionLabel()
	{
		Recipe recipe = new Recipe();
		recipe.AddIngredientWithWeight(currentIngredient, 100.0);
		recipe.Calc();
		// A shared setting of zero or below is reset to 100 here, which also changes it for the
		// rest of the program.
		if (ICCForm.NutrientsPer <= 0.0)
		{
			ICCForm.NutrientsPer = 100.0;
		}
		double num = ICCForm.NutrientsPer / 100.0;
		perLabel.Text = LTF.Per + bgt.ad() + ICCForm.NutrientsPer.ToString(bgt.Dx(), CultureInfo.InvariantCulture) + bgt.Hu();
		energyKcalValueLabel.Text = (recipe.IMix.Energy.PW * num).ToString(bgt.ax(), CultureInfo.InvariantCulture) + bgt.Mg();
		energyKJValueLabel.Text = (recipe.IMix.EnergyKJ.PW * num).ToString(bgt.ax(), CultureInfo.InvariantCulture) + bgt.Mi();
		fatValueLabel.Text = (recipe.IMix.TotalFat.PW * num).ToString(bgt.ax(), CultureInfo.InvariantCulture) + bgt.Hu();
		saturatedFatValueLabel.Text = (recipe.IMix.SaturatedFat.PW * num).ToString(bgt.ax(), CultureInfo.InvariantCulture) + bgt.Hu();
		carbsValueLabel.Text = (recipe.IMix.Carbohydrates.PW * num).ToString(bgt.ax(), CultureInfo.InvariantCulture) + bgt.Hu();
		carbsEUValueLabel.Text = (recipe.IMix.CarbohydratesEU.PW * num).ToString(bgt.ax(), CultureInfo.InvariantCulture) + bgt.Hu();
		sugarsValueLabel.Text = (recipe.IMix.TotalSugars.PW * num).ToString(bgt.ax(), CultureInfo.InvariantCulture) + bgt.Hu();
		fiberValueLabel.Text = (recipe.IMix.Fiber.PW * num).ToString(bgt.ax(), CultureInfo.InvariantCulture) + bgt.Hu();
		proteinValueLabel.Text = (recipe.IMix.Protein.PW * num).ToString(bgt.ax(), CultureInfo.InvariantCulture) + bgt.Hu();
		saltValueLabel.Text = (recipe.IMix.Salt.PW * num).ToString(bgt.ax(), CultureInfo.InvariantCulture) + bgt.Hu();
	}

	private void calculateButton_MouseDown(object sender, MouseEventArgs e)
	{
		// Moving focus off the grid or a text box first makes their validation handlers run, so a
		// pending edit is written into currentIngredient before any calculation. The other buttons
		// do the same.
		bottomPanel.Focus();
		ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
		contextMenuStrip.MinimumSize = new Size(calculateButton.Width, 0);
		contextMenuStrip.ShowCheckMargin = false;
		contextMenuStrip.ShowImageMargin = false;
		contextMenuStrip.Items.Add(new ToolStripMenuItem(LTF.NutrientInfo, null, NutrientInfo_Click));
		contextMenuStrip.Items.Add(new ToolStripMenuItem(LTF.Alcohol, null, Alcohol_Click));
		contextMenuStrip.Items[contextMenuStrip.Items.Count - 1].ToolTipText = LTF.Alcohol;
		contextMenuStrip.Items.Add(new ToolStripMenuItem(LTF.MSNF, null, Msnf_Click));
		contextMenuStrip.Items.Add(new ToolStripMenuItem(LTF.PACPOD, null, PacPod_Click));
		contextMenuStrip.Items.Add(new ToolStripMenuItem(LTF.HardeningFactor, null, HardeningFactor_Click));
		contextMenuStrip.Items.Add(new ToolStripMenuItem(LTF.Energy, null, Energy_Click));
		contextMenuStrip.Items.Add(new ToolStripMenuItem(LTF.Dairy, null, Dairy_Click));
		contextMenuStrip.Items.Add(new ToolStripMenuItem(LTF.ChocolateAdvanced, null, Chocolate_Click));
		contextMenuStrip.Items.Add(new ToolStripMenuItem(LTF.ListConnectedProducts, null, ListConnectedProducts_Click));
		contextMenuStrip.Items.Add(new ToolStripMenuItem(LTF.UsedIn, null, UsedIn_Click));
		// The menu is built on each press and opens under the button.
		contextMenuStrip.Show(calculateButton, new Point(0, calculateButton.Height), ToolStripDropDownDirection.Default);
	}

	private void UsedIn_Click(object sender, EventArgs e)
	{
		// Collects every recipe in Program.RecipesById that contains this ingredient; an empty
		// result shows a not-found message instead of the list form.
		Ingredient ri = currentIngredient;
		List<Recipe> list = new List<Recipe>();
		foreach (Recipe value in Program.RecipesById.Values)
		{
			if (value.HasIngredient(ri))
			{
				list.Add(value);
			}
		}
		if (list.Count <= 0)
		{
			MessageBox.Show(LTF.NotFound);
		}
		else
		{
			ListRCPXForm.Apply(list, ri);
		}
	}

	private void ListConnectedProducts_Click(object sender, EventArgs e)
	{
		Dictionary<int, Product>.ValueCollection values = Program.ProductsById.Values;
		StringBuilder stringBuilder = new StringBuilder();
		foreach (Product item in values)
		{
			// Products are matched by ingredient ID, so an ingredient whose ID has changed in this
			// editor is matched by its new ID.
			if (item.IngredientId == currentIngredient.ID)
			{
				stringBuilder.AppendLine(item.Name);
			}
		}
		if (stringBuilder.ToString() == bgt.E())
		{
			MessageBox.Show(LTF.NotFound, LTF.Products);
		}
		else
		{
			MessageBox.Show(stringBuilder.ToString(), LTF.Products);
		}
	}

	private void NutrientInfo_Click(object sender, EventArgs e)
	{
		Recipe recipe = new Recipe();
		// Unlike UpdateNutritionLabel, Calc is not called on this recipe before it is handed over.
		recipe.AddIngredientWithWeight(currentIngredient, 100.0);
		NutrientsForm.Apply(recipe, only_recipe: false);
	}

	private void Dairy_Click(object sender, EventArgs e)
	{
		// The dialog works in percent and storage in fractions: entering 36 stores 0.36 before the
		// dairy values are derived from it.
		double num = currentIngredient.MilkFat.Val * 100.0;
		if (InputStringForm.GetDouble(LTF.Fat, ref num))
		{
			num *= 0.01;
			currentIngredient.MilkFat.Val = num;
			currentIngredient.CalcDairyFromMilkFat();
			currentIngredient.PortionSize = 100.0;
			RefreshValues();
		}
	}

	private void Chocolate_Click(object sender, EventArgs e)
	{
		Ingredient ingredient = ChocolateForm.Apply();
		if (ingredient != null)
		{
			currentIngredient.CopyNutrientsFrom(ingredient);
			// Takes over the chocolate's sub-ingredient list as well, so it calls the full
			// LoadIngredient to rebuild the ingredients label and tooltip.
			currentIngredient.SubIngredients = ingredient.SubIngredients;
			currentIngredient.PortionSize = 100.0;
			LoadIngredient();
		}
	}

	private void Energy_Click(object sender, EventArgs e)
	{
		string valStr = currentIngredient.Energy.ValStr;
		currentIngredient.Energy.Val = currentIngredient.CalcKCAL();
		// The message shows the newly calculated value followed by the previous one.
		MessageBox.Show(bgt.MJ() + currentIngredient.Energy.ValStr + bgt.Mj() + valStr);
		RefreshValues();
	}

	private void HardeningFactor_Click(object sender, EventArgs e)
	{
		// Weighted sum, for example cacao fat 0.30, cocoa solids 0.20 and other fat 0.10 give 0.27
		// + 0.36 + 0.14 = 0.77.
		currentIngredient.HF.Val = currentIngredient.CacaoFat.Val * 0.9 + currentIngredient.CocoaSolids.Val * 1.8 + currentIngredient.OtherFat.Val * 1.4;
		MessageBox.Show(bgt.MK() + currentIngredient.HF.ValStr);
		RefreshValues();
		bottomPanel.Focus();
	}

	private void PacPod_Click(object sender, EventArgs e)
	{
		// Refreshes only when the dialog reports a change.
		if (CalcPACPOD.Apply(currentIngredient))
		{
			RefreshValues();
		}
	}

	private void Msnf_Click(object sender, EventArgs e)
	{
		currentIngredient.CalcMSNF();
		MessageBox.Show(bgt.Mk() + currentIngredient.MSNF.ValStr);
		RefreshValues();
		bottomPanel.Focus();
	}

	private void Alcohol_Click(object sender, EventArgs e)
	{
		double pAC = 0.0;
		double pOD = 0.0;
		double alcohol = 0.0;
		bool flag = false;
		if (AlcoholForm.Apply(out pAC, out pOD, out alcohol, out flag))
		{
			currentIngredient.Alcohol.Val = alcohol;
			currentIngredient.PAC.Val = pAC;
			currentIngredient.POD.Val = pOD;
			// When the dialog sets the flag, carbohydrates, total sugars and added sugars all take
			// the POD value, and energy is recalculated below from the new composition.
			if (flag)
			{
				currentIngredient.Carbohydrates.Val = pOD;
				currentIngredient.TotalSugars.Val = pOD;
				currentIngredient.AddedSugars.Val = pOD;
			}
			currentIngredient.CalcTotalSolids();
			// Water takes whatever remains after solids and alcohol, so the three still sum to
			// 1.0.
			currentIngredient.Water.Val = 1.0 - currentIngredient.TotalSolids.Val - currentIngredient.Alcohol.Val;
			if (flag)
			{
				currentIngredient.Energy.Val = currentIngredient.CalcKCAL();
			}
			RefreshValues();
		}
	}

	/// <summary>
	/// Rejects text in the value column that does not parse, and any negative number except in row
	/// 16 (PAC), which may be negative.
	/// </summary>
	private void nutrientsGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
	{
		if (e.ColumnIndex == 1)
		{
			double weight;
			e.Cancel = !ICEAPI.GetWeight(e.FormattedValue.ToString(), out weight);
			if (weight < 0.0 && e.RowIndex != 16)
			{
				e.Cancel = true;
			}
		}
	}

	/// <summary>
	/// Wired to CellEndEdit in InitializeComponent, so it runs once an edit has been committed.
	/// Each row writes its own field, and RefreshValues then reformats every row and reruns the
	/// checks.
	/// </summary>
	private void nutrientsGrid_CellValidated(object sender, DataGridViewCellEventArgs e)
	{
		int rowIndex = e.RowIndex;
		if (e.ColumnIndex != 1)
		{
			return;
		}
		string text = nutrientsGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
		ICEAPI.GetWeight(text, out var weight);
		switch (rowIndex)
		{
		// Editing water, total solids or alcohol recomputes the matching partner so that water +
		// solids + alcohol stays 1.0. For example, water 60% with no alcohol gives total solids
		// 0.40.
		case 0:
			currentIngredient.Water.SetFromPercentText(text);
			currentIngredient.TotalSolids.Val = 1.0 - currentIngredient.Water.Val - currentIngredient.Alcohol.Val;
			break;
		case 1:
			currentIngredient.TotalSolids.SetFromPercentText(text);
			currentIngredient.Water.Val = 1.0 - currentIngredient.TotalSolids.Val - currentIngredient.Alcohol.Val;
			break;
		case 2:
			currentIngredient.OtherSolids.SetFromPercentText(text);
			break;
		case 3:
			currentIngredient.CocoaSolids.SetFromPercentText(text);
			break;
		case 4:
			currentIngredient.MSNF.SetFromPercentText(text);
			break;
		case 5:
			currentIngredient.Protein.SetFromPercentText(text);
			break;
		case 6:
			currentIngredient.TotalFat.SetFromPercentText(text);
			break;
		case 7:
			currentIngredient.MilkFat.SetFromPercentText(text);
			break;
		case 8:
			currentIngredient.CacaoFat.SetFromPercentText(text);
			break;
		case 9:
			currentIngredient.TotalSugars.SetFromPercentText(text);
			break;
		case 10:
			currentIngredient.Lactose.SetFromPercentText(text);
			break;
		case 11:
			currentIngredient.Salt.SetFromPercentText(text);
			break;
		case 12:
			currentIngredient.Alcohol.SetFromPercentText(text);
			currentIngredient.Water.Val = 1.0 - currentIngredient.TotalSolids.Val - currentIngredient.Alcohol.Val;
			break;
		case 13:
			currentIngredient.Stabilizers.SetFromPercentText(text);
			break;
		case 14:
			currentIngredient.Emulsifiers.SetFromPercentText(text);
			break;
		case 15:
			currentIngredient.POD.SetFromPercentText(text);
			break;
		case 16:
			currentIngredient.PAC.SetFromPercentText(text);
			break;
		case 17:
			currentIngredient.HF.SetFromPercentText(text);
			break;
		case 18:
			currentIngredient.AmountMin.SetFromPercentText(text);
			break;
		case 19:
			currentIngredient.AmountMax.SetFromPercentText(text);
			break;
		case 20:
			currentIngredient.Energy.SetFromPercentText(text);
			break;
		case 21:
			currentIngredient.SaturatedFat.SetFromPercentText(text);
			break;
		case 22:
			currentIngredient.TransFat.SetFromPercentText(text);
			break;
		case 23:
			currentIngredient.Carbohydrates.SetFromPercentText(text);
			break;
		case 24:
			// The EU carbohydrate row has no field of its own: the entered value is turned into
			// Carbohydrates by adding fiber. Fiber 0.03 and an entry of 20 store 0.23, and
			// RefreshValues then displays the EU value derived from that.
			currentIngredient.Carbohydrates.Val = currentIngredient.Fiber.Val + weight * 0.01;
			break;
		case 25:
			currentIngredient.Fiber.SetFromPercentText(text);
			break;
		case 26:
			currentIngredient.AddedSugars.SetFromPercentText(text);
			break;
		case 27:
			currentIngredient.Polyols.SetFromPercentText(text);
			break;
		case 28:
			currentIngredient.Cholesterol.SetFromPercentText(text);
			break;
		case 29:
			currentIngredient.Sodium.SetFromPercentText(text);
			break;
		case 30:
			currentIngredient.VitaminD.SetFromPercentText(text);
			break;
		case 31:
			currentIngredient.Calcium.SetFromPercentText(text);
			break;
		case 32:
			currentIngredient.Iron.SetFromPercentText(text);
			break;
		case 33:
			currentIngredient.Potassium.SetFromPercentText(text);
			break;
		case 34:
			currentIngredient.User1.SetFromPercentText(text);
			break;
		case 35:
			currentIngredient.User2.SetFromPercentText(text);
			break;
		case 36:
			currentIngredient.User3.SetFromPercentText(text);
			break;
		case 37:
			currentIngredient.User4.SetFromPercentText(text);
			break;
		case 38:
			currentIngredient.User5.SetFromPercentText(text);
			break;
		case 39:
			currentIngredient.User6.SetFromPercentText(text);
			break;
		case 40:
			currentIngredient.Sugar2.SetFromPercentText(text);
			break;
		}
		RefreshValues();
	}

	private void nutrientsGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
	{
	}

	private void filesButton_Click(object sender, EventArgs e)
	{
		bottomPanel.Focus();
		// The colour is recomputed afterwards because the files dialog may have changed the list.
		EditFilesForm.Apply(currentIngredient.Files);
		if (currentIngredient.Files.Count <= 0)
		{
			filesButton.UseVisualStyleBackColor = true;
			filesButton.BackColor = SystemColors.Control;
		}
		else
		{
			filesButton.BackColor = Color.FromArgb(192, 255, 192);
		}
	}

	private void infoButton_Click(object sender, EventArgs e)
	{
		bottomPanel.Focus();
		EditInfo();
	}

	private void EditInfo()
	{
		// Passes the Info field by reference, so the dialog can replace the text directly.
		InputTextForm.Apply(LTF.Info, ref currentIngredient.Info);
		toolTip.SetToolTip(infoButton, currentIngredient.Info);
		if (currentIngredient.Info == bgt.E())
		{
			infoButton.UseVisualStyleBackColor = true;
			infoButton.BackColor = SystemColors.Control;
		}
		else
		{
			infoButton.BackColor = Color.FromArgb(192, 255, 192);
		}
	}

	private void usdaButton_Click(object sender, EventArgs e)
	{
		bottomPanel.Focus();
		bool wasData;
		// When the name differs from the source's name, the user is asked (default No) whether to
		// adopt it. PortionSize is set to 100 and the info text is copied as well; if data came
		// back, the info editor is opened next.
		Ingredient ingredient = USDAForm.Apply(nameTextBox.Text, out wasData);
		if (ingredient != null)
		{
			currentIngredient.CopyNutrientsFrom(ingredient);
			currentIngredient.PortionSize = 100.0;
			currentIngredient.Info = ingredient.Info;
			if (currentIngredient.Name != ingredient.Name && MessageBox.Show(LTF.UpdateNameQ, ingredient.Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				currentIngredient.Name = ingredient.Name;
			}
			LoadIngredient();
			if (wasData)
			{
				EditInfo();
			}
		}
	}

	private void nutrientDatabaseButton_Click(object sender, EventArgs e)
	{
		bottomPanel.Focus();
		bool wasData;
		Ingredient ingredient = NutrientForm.Apply(currentIngredient, out wasData);
		if (ingredient != null)
		{
			currentIngredient.CopyNutrientsFrom(ingredient);
			// Keeps the portion size that the nutrient database result reports, unlike the USDA
			// and dairy paths, which set 100.
			currentIngredient.PortionSize = ingredient.PortionSize;
			currentIngredient.Info = ingredient.Info;
			LoadIngredient();
			if (wasData)
			{
				EditInfo();
			}
		}
	}

	/// <summary>
	/// Each ingredient-string pair becomes one line. The contains, traces and other allergy lines
	/// are added only when their text differs from bgt.E(). Callers compare the whole result with
	/// bgt.E() to decide the button colour.
	/// </summary>
	private string GetIngredientsToolTip()
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (KeyValuePair<string, string> item in currentIngredient.IngredientsStringsCategory())
		{
			stringBuilder.AppendLine(item.Key + bgt.lk() + item.Value);
		}
		string text = currentIngredient.AllergyContain();
		string text2 = currentIngredient.AllergyTrace(null);
		string text3 = currentIngredient.AllergyOther();
		if (text != bgt.E())
		{
			stringBuilder.AppendLine(LTF.Contains + bgt.lk() + text);
		}
		if (text2 != bgt.E())
		{
			stringBuilder.AppendLine(LTF.Traces + bgt.lk() + text2);
		}
		if (text3 != bgt.E())
		{
			stringBuilder.AppendLine(LTF.Other + bgt.lk() + text3);
		}
		return stringBuilder.ToString();
	}

	private void ingredientInfoButton_Click(object sender, EventArgs e)
	{
		bottomPanel.Focus();
		// Afterwards the label and tooltip are rebuilt from currentIngredient, so any change made
		// through the passed lists is shown.
		IngredientInfoForm.Apply(currentIngredient.Name, currentIngredient.Allergens, currentIngredient.SubIngredients, true);
		ingredientsLabel.Text = currentIngredient.IngredientAmountStr + bgt.Hh();
		toolTip.SetToolTip(ingredientsLabel, GetIngredientsToolTip());
		if (GetIngredientsToolTip() == bgt.E())
		{
			ingredientInfoButton.UseVisualStyleBackColor = true;
			ingredientInfoButton.BackColor = SystemColors.Control;
		}
		else
		{
			ingredientInfoButton.BackColor = Color.FromArgb(192, 255, 192);
		}
	}

	private void nameTextBox_Validated(object sender, EventArgs e)
	{
		currentIngredient.Name = nameTextBox.Text;
	}

	private void categoryComboBox_SelectedIndexChanged(object sender, EventArgs e)
	{
		// A selected item that is not a Category sets the category to null.
		currentIngredient.Category = categoryComboBox.SelectedItem as Category;
	}

	private void verifiedCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		currentIngredient.NutrientsVerified = verifiedCheckBox.Checked;
	}

	private void resetButton_Click(object sender, EventArgs e)
	{
		bottomPanel.Focus();
		// Clears the values and then reloads, so grid, labels and button colours all reflect the
		// cleared ingredient.
		currentIngredient.ClearValues();
		LoadIngredient();
	}

	/// <summary>
	/// okButton has DialogResult.OK, so the form closes after this handler unless a failed check
	/// sets DialogResult.None. Checks run in order and the first failure stops with a message.
	/// </summary>
	private void okButton_Click(object sender, EventArgs e)
	{
		if (currentIngredient.TotalSolids.Val > 1.0)
		{
			MessageBox.Show(bgt.ML());
			base.DialogResult = DialogResult.None;
			return;
		}
		double num = currentIngredient.TotalSolids.Val + currentIngredient.Alcohol.Val + currentIngredient.Water.Val;
		// When the three parts are within 0.0001 of 1.0, they are rounded to 4 decimals and water
		// becomes the exact remainder. Example: 0.333333 and 0.666667 become 0.3333 and 0.6667.
		if (Math.Abs(num - 1.0) < 0.0001)
		{
			currentIngredient.TotalSolids.Val = Math.Round(currentIngredient.TotalSolids.Val, 4);
			currentIngredient.Alcohol.Val = Math.Round(currentIngredient.Alcohol.Val, 4);
			currentIngredient.Water.Val = Math.Round(currentIngredient.Water.Val, 4);
			currentIngredient.Water.Val = 1.0 - currentIngredient.TotalSolids.Val - currentIngredient.Alcohol.Val;
		}
		num = currentIngredient.TotalSolids.Val + currentIngredient.Alcohol.Val + currentIngredient.Water.Val;
		if (Math.Abs(1.0 - num) > 0.0001)
		{
			MessageBox.Show(bgt.Ml());
			base.DialogResult = DialogResult.None;
			return;
		}
		if (currentIngredient.TotalSolids.Val + currentIngredient.Alcohol.Val > 1.001)
		{
			MessageBox.Show(bgt.MM());
			base.DialogResult = DialogResult.None;
			return;
		}
		if (currentIngredient.TotalSugars.Val < currentIngredient.Lactose.Val)
		{
			MessageBox.Show(bgt.Mm());
			base.DialogResult = DialogResult.None;
			return;
		}
		if (currentIngredient.TotalSolids.Val + currentIngredient.Alcohol.Val == 0.0 && currentIngredient.Water.Val == 0.0)
		{
			currentIngredient.TotalSolids.Val = 1.0;
		}
		currentIngredient.Name = currentIngredient.Name.Trim();
		List<Ingredient> list = Program.IngredientsById.Values.Where(HasSameName).ToList();
		// Names match without regard to case. If another ingredient already uses the name and the
		// user agrees to replace it, the first match's ID is taken, so Save writes over that
		// entry.
		if (list.Count > 1 || (list.Count == 1 && list[0].ID != currentIngredient.ID))
		{
			if (MessageBox.Show(LTF.Ingredient + bgt.MN() + currentIngredient.Name + bgt.Mn() + LTF.NameAlreadyExists + bgt.v() + LTF.DoYouWantToReplaceItQ, LTF.Replace, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
			{
				base.DialogResult = DialogResult.None;
				nameTextBox.SelectAll();
				nameTextBox.Focus();
				return;
			}
			currentIngredient.ID = list[0].ID;
		}
		currentIngredient.NameUntranslated = currentIngredient.Name;
		currentIngredient.Save();
		base.DialogResult = DialogResult.OK;
	}

	private void EditIngredientForm_HelpButtonClicked(object sender, CancelEventArgs e)
	{
		// Cancelling stops the standard help cursor; the help target is opened instead.
		e.Cancel = true;
		ICEAPI.ProcessStart(bgt.MO());
	}

	private void EditIngredientForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		// Saves the size into the shared fields the constructor reads, so the next editor opens at
		// the same size.
		ICCForm.EditIngredientFormWidth = base.Size.Width;
		ICCForm.EditIngredientFormHeight = base.Size.Height;
	}

	private void calcOtherSolidsButton_Click(object sender, EventArgs e)
	{
		bottomPanel.Focus();
		// A computed negative OtherSolids is clamped to 0 before total solids and water are
		// derived from it.
		currentIngredient.CalcOtherSolids();
		if (currentIngredient.OtherSolids.Val < 0.0)
		{
			currentIngredient.OtherSolids.Val = 0.0;
		}
		currentIngredient.CalcTotalSolids();
		currentIngredient.Water.Val = 1.0 - currentIngredient.TotalSolids.Val - currentIngredient.Alcohol.Val;
		RefreshValues();
	}

	private void addCategoryButton_Click(object sender, EventArgs e)
	{
		bottomPanel.Focus();
		// When Category.Add returns null, nothing changes; otherwise selecting the new item fires
		// SelectedIndexChanged, which assigns it to the ingredient.
		Category category = Category.Add();
		if (category != null)
		{
			int index = categoryComboBox.Items.Add(category);
			categoryComboBox.SelectedIndex = index;
		}
	}

	private void EditIngredientForm_Shown(object sender, EventArgs e)
	{
		// An ingredient with a negative ID gets its name selected so typing replaces it.
		if (currentIngredient.ID < 0)
		{
			nameTextBox.Focus();
			nameTextBox.SelectAll();
		}
	}

	private void costButton_Click(object sender, EventArgs e)
	{
		bottomPanel.Focus();
		currentIngredient.CostPerKg = CostForm.Apply(currentIngredient.CostPerKg);
		RefreshValues();
	}

	private void costTextBox_Validating(object sender, CancelEventArgs e)
	{
		ICEAPI.ValidateNumeric(sender, e);
	}

	private void costTextBox_Validated(object sender, EventArgs e)
	{
		// Runs only after costTextBox_Validating lets the text through; RefreshValues then shows
		// the value again as CostPerKgStr.
		currentIngredient.CostPerKg = ICEAPI.GetWeight(costTextBox.Text);
		RefreshValues();
	}

	private void gramPerMlButton_Click(object sender, EventArgs e)
	{
		bottomPanel.Focus();
		// Passes the field by reference and redraws only when the dialog returns true.
		if (CalcGrampermlForm.Apply(ref currentIngredient.GramPermL))
		{
			RefreshValues();
		}
	}

	private void gramPerMlTextBox_Validating(object sender, CancelEventArgs e)
	{
		ICEAPI.ValidateNumeric(sender, e);
	}

	private void gramPerMlTextBox_Validated(object sender, EventArgs e)
	{
		currentIngredient.GramPermL = ICEAPI.GetWeight(gramPerMlTextBox.Text);
		RefreshValues();
	}

	/// <summary>
	/// Owner drawing applies Translator.GetString to each category name. The item at index 0, or
	/// any item that is not a Category, is drawn with the text bgt.E() instead of a name.
	/// </summary>
	private void categoryComboBox_DrawItem(object sender, DrawItemEventArgs e)
	{
		e.DrawBackground();
		if (e.Index < 0 || e.Index >= categoryComboBox.Items.Count)
		{
			return;
		}
		Category category = categoryComboBox.Items[e.Index] as Category;
		string text = bgt.E();
		if (e.Index > 0 && category != null)
		{
			text = category.Name;
		}
		e.Graphics.DrawString(Translator.GetString(text), e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
		e.DrawFocusRectangle();
	}

	private void restoreButton_Click(object sender, EventArgs e)
	{
		string text = bgt.Mo();
		// Chooses the prompt and the restore method by OldID: 0 or above restores by ID, otherwise
		// by name. The "working" form is shown while the restore runs and disposed afterwards.
		if (currentIngredient.OldID >= 0)
		{
			text = bgt.MP();
		}
		if (MessageBox.Show(text + bgt.Mp(), currentIngredient.Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
		{
			Form form = ICEAPI.ShowInfoMessage(LTF.Working + bgt.Cr());
			if (currentIngredient.OldID >= 0)
			{
				currentIngredient.RestoreStandardById();
			}
			else
			{
				currentIngredient.RestoreStandardByName();
			}
			form.Dispose();
		}
	}

	/// <summary>
	/// Translates a tooltip's text as it pops up. The handler is detached while the text is
	/// replaced so setting it cannot call back into this method, then attached again.
	/// </summary>
	private void toolTip_Popup(object sender, PopupEventArgs e)
	{
		toolTip.Popup -= toolTip_Popup;
		toolTip.SetToolTip(e.AssociatedControl, Translator.GetString(toolTip.GetToolTip(e.AssociatedControl)));
		toolTip.Popup += toolTip_Popup;
	}

	private void sortOrderTextBox_Validating(object sender, CancelEventArgs e)
	{
		ICEAPI.ValidateNumeric(sender, e);
	}

	private void sortOrderTextBox_Validated(object sender, EventArgs e)
	{
		// The cast drops the fraction, so 3.7 is stored as 3 and the text box is rewritten to
		// match.
		currentIngredient.SortOrder = (int)ICEAPI.GetWeight(sortOrderTextBox.Text);
		sortOrderTextBox.Text = currentIngredient.SortOrder.ToString();
	}

	private void aiButton_Click(object sender, EventArgs e)
	{
		bottomPanel.Focus();
		// Takes nutrients, name and info from the result, then always opens the info editor so the
		// returned text can be reviewed.
		Ingredient ingredient = IngredientFormNameAIForm.Apply(nameTextBox.Text);
		if (ingredient != null)
		{
			currentIngredient.CopyNutrientsFrom(ingredient);
			currentIngredient.Name = ingredient.Name;
			currentIngredient.Info = ingredient.Info;
			nameTextBox.Text = ingredient.Name;
			LoadIngredient();
			EditInfo();
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds and lays out the controls, loading their sizes and texts from the form's resources.
	/// It also wires the event handlers, including CellEndEdit to nutrientsGrid_CellValidated, sets
	/// OK and Cancel as the accept and cancel buttons, and makes the category list owner-drawn.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(EditIngredientForm));
		DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
		DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
		okButton = new Button();
		cancelButton = new Button();
		toolTip = new ToolTip(components);
		resetButton = new Button();
		nutrientDatabaseButton = new Button();
		usdaButton = new Button();
		verifiedCheckBox = new CheckBox();
		ingredientInfoButton = new Button();
		calculateButton = new Button();
		calcOtherSolidsButton = new Button();
		addCategoryButton = new Button();
		costButton = new Button();
		gramPerMlButton = new Button();
		aiButton = new Button();
		bottomPanel = new Panel();
		nutrientsGrid = new DataGridView();
		nameColumn = new DataGridViewTextBoxColumn();
		valueColumn = new DataGridViewTextBoxColumn();
		unitColumn = new DataGridViewTextBoxColumn();
		namePanel = new Panel();
		nameTextBox = new TextBox();
		nameLabel = new Label();
		categoryLabel = new Label();
		categoryComboBox = new ComboBox();
		nutrientSourceGroupBox = new GroupBox();
		idLabel = new Label();
		lastModifiedLabel = new Label();
		infoButton = new Button();
		ingredientsLabel = new Label();
		nutritionPanel = new Panel();
		carbsEUValueLabel = new Label();
		captionLabel1 = new Label();
		energyKcalValueLabel = new Label();
		captionLabel2 = new Label();
		saltValueLabel = new Label();
		captionLabel3 = new Label();
		proteinValueLabel = new Label();
		captionLabel4 = new Label();
		fiberValueLabel = new Label();
		captionLabel5 = new Label();
		sugarsValueLabel = new Label();
		captionLabel6 = new Label();
		carbsValueLabel = new Label();
		captionLabel7 = new Label();
		saturatedFatValueLabel = new Label();
		captionLabel8 = new Label();
		fatValueLabel = new Label();
		captionLabel9 = new Label();
		energyKJValueLabel = new Label();
		captionLabel10 = new Label();
		perLabel = new Label();
		captionLabel11 = new Label();
		captionLabel12 = new Label();
		costTextBox = new TextBox();
		costLabel = new Label();
		gramPerMlLabel = new Label();
		gramPerMlTextBox = new TextBox();
		restoreButton = new Button();
		sortOrderLabel = new Label();
		sortOrderTextBox = new TextBox();
		filesButton = new Button();
		bottomPanel.SuspendLayout();
		((ISupportInitialize)nutrientsGrid).BeginInit();
		namePanel.SuspendLayout();
		nutrientSourceGroupBox.SuspendLayout();
		nutritionPanel.SuspendLayout();
		SuspendLayout();
		componentResourceManager.ApplyResources(okButton, bgt.cb());
		okButton.DialogResult = DialogResult.OK;
		okButton.Name = bgt.cb();
		okButton.UseVisualStyleBackColor = true;
		okButton.Click += okButton_Click;
		componentResourceManager.ApplyResources(cancelButton, bgt.cc());
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.Name = bgt.cc();
		cancelButton.UseVisualStyleBackColor = true;
		toolTip.Popup += toolTip_Popup;
		componentResourceManager.ApplyResources(resetButton, bgt.dD());
		resetButton.BackColor = SystemColors.Control;
		resetButton.Name = bgt.dD();
		toolTip.SetToolTip(resetButton, componentResourceManager.GetString(bgt.lp()));
		resetButton.UseVisualStyleBackColor = false;
		resetButton.Click += resetButton_Click;
		nutrientDatabaseButton.BackColor = SystemColors.Control;
		componentResourceManager.ApplyResources(nutrientDatabaseButton, bgt.MQ());
		nutrientDatabaseButton.Name = bgt.MQ();
		toolTip.SetToolTip(nutrientDatabaseButton, componentResourceManager.GetString(bgt.Mq()));
		nutrientDatabaseButton.UseVisualStyleBackColor = false;
		nutrientDatabaseButton.Click += nutrientDatabaseButton_Click;
		usdaButton.BackColor = SystemColors.Control;
		componentResourceManager.ApplyResources(usdaButton, bgt.iv());
		usdaButton.Name = bgt.iv();
		toolTip.SetToolTip(usdaButton, componentResourceManager.GetString(bgt.MR()));
		usdaButton.UseVisualStyleBackColor = false;
		usdaButton.Click += usdaButton_Click;
		componentResourceManager.ApplyResources(verifiedCheckBox, bgt.hR());
		verifiedCheckBox.Name = bgt.hR();
		toolTip.SetToolTip(verifiedCheckBox, componentResourceManager.GetString(bgt.Mr()));
		verifiedCheckBox.UseVisualStyleBackColor = true;
		verifiedCheckBox.CheckedChanged += verifiedCheckBox_CheckedChanged;
		componentResourceManager.ApplyResources(ingredientInfoButton, bgt.MS());
		ingredientInfoButton.Name = bgt.MS();
		toolTip.SetToolTip(ingredientInfoButton, componentResourceManager.GetString(bgt.Ms()));
		ingredientInfoButton.UseVisualStyleBackColor = true;
		ingredientInfoButton.Click += ingredientInfoButton_Click;
		calculateButton.BackColor = SystemColors.Control;
		componentResourceManager.ApplyResources(calculateButton, bgt.MT());
		calculateButton.Name = bgt.MT();
		toolTip.SetToolTip(calculateButton, componentResourceManager.GetString(bgt.Mt()));
		calculateButton.UseVisualStyleBackColor = false;
		calculateButton.MouseDown += calculateButton_MouseDown;
		componentResourceManager.ApplyResources(calcOtherSolidsButton, bgt.MU());
		calcOtherSolidsButton.BackColor = SystemColors.Control;
		calcOtherSolidsButton.Name = bgt.MU();
		toolTip.SetToolTip(calcOtherSolidsButton, componentResourceManager.GetString(bgt.Mu()));
		calcOtherSolidsButton.UseVisualStyleBackColor = false;
		calcOtherSolidsButton.Click += calcOtherSolidsButton_Click;
		addCategoryButton.FlatAppearance.BorderSize = 0;
		componentResourceManager.ApplyResources(addCategoryButton, bgt.MV());
		addCategoryButton.Name = bgt.MV();
		toolTip.SetToolTip(addCategoryButton, componentResourceManager.GetString(bgt.Mv()));
		addCategoryButton.UseVisualStyleBackColor = true;
		addCategoryButton.Click += addCategoryButton_Click;
		costButton.BackColor = SystemColors.Control;
		costButton.FlatAppearance.BorderSize = 0;
		componentResourceManager.ApplyResources(costButton, bgt.MW());
		costButton.Name = bgt.MW();
		toolTip.SetToolTip(costButton, componentResourceManager.GetString(bgt.Mw()));
		costButton.UseVisualStyleBackColor = false;
		costButton.Click += costButton_Click;
		gramPerMlButton.BackColor = SystemColors.Control;
		gramPerMlButton.FlatAppearance.BorderSize = 0;
		componentResourceManager.ApplyResources(gramPerMlButton, bgt.MX());
		gramPerMlButton.Name = bgt.MX();
		toolTip.SetToolTip(gramPerMlButton, componentResourceManager.GetString(bgt.Mx()));
		gramPerMlButton.UseVisualStyleBackColor = false;
		gramPerMlButton.Click += gramPerMlButton_Click;
		aiButton.BackColor = SystemColors.Control;
		componentResourceManager.ApplyResources(aiButton, bgt.Gq());
		aiButton.Name = bgt.Gq();
		toolTip.SetToolTip(aiButton, componentResourceManager.GetString(bgt.lo()));
		aiButton.UseVisualStyleBackColor = false;
		aiButton.Click += aiButton_Click;
		bottomPanel.Controls.Add(okButton);
		bottomPanel.Controls.Add(cancelButton);
		componentResourceManager.ApplyResources(bottomPanel, bgt.T());
		bottomPanel.Name = bgt.T();
		nutrientsGrid.AllowUserToAddRows = false;
		nutrientsGrid.AllowUserToDeleteRows = false;
		nutrientsGrid.AllowUserToResizeRows = false;
		dataGridViewCellStyle.BackColor = Color.WhiteSmoke;
		nutrientsGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
		componentResourceManager.ApplyResources(nutrientsGrid, bgt.gX());
		dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
		dataGridViewCellStyle2.BackColor = Color.Azure;
		dataGridViewCellStyle2.Font = new Font(bgt.Do(), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
		dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
		dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
		dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
		nutrientsGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
		nutrientsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
		nutrientsGrid.Columns.AddRange(nameColumn, valueColumn, unitColumn);
		nutrientsGrid.EditMode = DataGridViewEditMode.EditOnEnter;
		nutrientsGrid.EnableHeadersVisualStyles = false;
		nutrientsGrid.Name = bgt.gX();
		nutrientsGrid.RowHeadersVisible = false;
		nutrientsGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
		nutrientsGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
		nutrientsGrid.ShowEditingIcon = false;
		nutrientsGrid.CellContentClick += nutrientsGrid_CellContentClick;
		nutrientsGrid.CellEndEdit += nutrientsGrid_CellValidated;
		nutrientsGrid.CellValidating += nutrientsGrid_CellValidating;
		nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		componentResourceManager.ApplyResources(nameColumn, bgt.ev());
		nameColumn.Name = bgt.ev();
		nameColumn.ReadOnly = true;
		nameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
		componentResourceManager.ApplyResources(valueColumn, bgt.JE());
		valueColumn.Name = bgt.JE();
		valueColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
		componentResourceManager.ApplyResources(unitColumn, bgt.eu());
		unitColumn.Name = bgt.eu();
		unitColumn.ReadOnly = true;
		unitColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
		namePanel.Controls.Add(nameTextBox);
		componentResourceManager.ApplyResources(namePanel, bgt.ce());
		namePanel.Name = bgt.ce();
		nameTextBox.BackColor = Color.White;
		componentResourceManager.ApplyResources(nameTextBox, bgt.MY());
		nameTextBox.Name = bgt.MY();
		nameTextBox.Validated += nameTextBox_Validated;
		componentResourceManager.ApplyResources(nameLabel, bgt.CV());
		nameLabel.Name = bgt.CV();
		componentResourceManager.ApplyResources(categoryLabel, bgt.CY());
		categoryLabel.Name = bgt.CY();
		categoryComboBox.AutoCompleteMode = AutoCompleteMode.Suggest;
		categoryComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
		categoryComboBox.DrawMode = DrawMode.OwnerDrawFixed;
		categoryComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		categoryComboBox.FormattingEnabled = true;
		categoryComboBox.Items.AddRange(new object[1] { componentResourceManager.GetString(bgt.My()) });
		componentResourceManager.ApplyResources(categoryComboBox, bgt.hi());
		categoryComboBox.Name = bgt.hi();
		categoryComboBox.DrawItem += categoryComboBox_DrawItem;
		categoryComboBox.SelectedIndexChanged += categoryComboBox_SelectedIndexChanged;
		nutrientSourceGroupBox.Controls.Add(aiButton);
		nutrientSourceGroupBox.Controls.Add(nutrientDatabaseButton);
		nutrientSourceGroupBox.Controls.Add(usdaButton);
		componentResourceManager.ApplyResources(nutrientSourceGroupBox, bgt.Cz());
		nutrientSourceGroupBox.Name = bgt.Cz();
		nutrientSourceGroupBox.TabStop = false;
		componentResourceManager.ApplyResources(idLabel, bgt.MZ());
		idLabel.ForeColor = SystemColors.ControlText;
		idLabel.Name = bgt.MZ();
		componentResourceManager.ApplyResources(lastModifiedLabel, bgt.Mz());
		lastModifiedLabel.ForeColor = SystemColors.ControlText;
		lastModifiedLabel.Name = bgt.Mz();
		infoButton.BackColor = SystemColors.Control;
		componentResourceManager.ApplyResources(infoButton, bgt.mA());
		infoButton.Name = bgt.mA();
		infoButton.UseVisualStyleBackColor = false;
		infoButton.Click += infoButton_Click;
		ingredientsLabel.BackColor = SystemColors.ControlLight;
		componentResourceManager.ApplyResources(ingredientsLabel, bgt.ma());
		ingredientsLabel.Name = bgt.ma();
		componentResourceManager.ApplyResources(nutritionPanel, bgt.mB());
		nutritionPanel.BackColor = Color.White;
		nutritionPanel.BorderStyle = BorderStyle.FixedSingle;
		nutritionPanel.Controls.Add(carbsEUValueLabel);
		nutritionPanel.Controls.Add(captionLabel1);
		nutritionPanel.Controls.Add(energyKcalValueLabel);
		nutritionPanel.Controls.Add(captionLabel2);
		nutritionPanel.Controls.Add(saltValueLabel);
		nutritionPanel.Controls.Add(captionLabel3);
		nutritionPanel.Controls.Add(proteinValueLabel);
		nutritionPanel.Controls.Add(captionLabel4);
		nutritionPanel.Controls.Add(fiberValueLabel);
		nutritionPanel.Controls.Add(captionLabel5);
		nutritionPanel.Controls.Add(sugarsValueLabel);
		nutritionPanel.Controls.Add(captionLabel6);
		nutritionPanel.Controls.Add(carbsValueLabel);
		nutritionPanel.Controls.Add(captionLabel7);
		nutritionPanel.Controls.Add(saturatedFatValueLabel);
		nutritionPanel.Controls.Add(captionLabel8);
		nutritionPanel.Controls.Add(fatValueLabel);
		nutritionPanel.Controls.Add(captionLabel9);
		nutritionPanel.Controls.Add(energyKJValueLabel);
		nutritionPanel.Controls.Add(captionLabel10);
		nutritionPanel.Controls.Add(perLabel);
		nutritionPanel.Controls.Add(captionLabel11);
		nutritionPanel.Controls.Add(captionLabel12);
		nutritionPanel.Name = bgt.mB();
		carbsEUValueLabel.BackColor = Color.White;
		carbsEUValueLabel.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(carbsEUValueLabel, bgt.mb());
		carbsEUValueLabel.Name = bgt.mb();
		captionLabel1.BackColor = Color.White;
		captionLabel1.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(captionLabel1, bgt.Iw());
		captionLabel1.Name = bgt.Iw();
		energyKcalValueLabel.BackColor = Color.White;
		energyKcalValueLabel.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(energyKcalValueLabel, bgt.mC());
		energyKcalValueLabel.Name = bgt.mC();
		captionLabel2.BackColor = Color.White;
		captionLabel2.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(captionLabel2, bgt.Ln());
		captionLabel2.Name = bgt.Ln();
		saltValueLabel.BackColor = Color.White;
		saltValueLabel.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(saltValueLabel, bgt.mc());
		saltValueLabel.Name = bgt.mc();
		captionLabel3.BackColor = Color.White;
		captionLabel3.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(captionLabel3, bgt.mD());
		captionLabel3.Name = bgt.mD();
		proteinValueLabel.BackColor = Color.White;
		proteinValueLabel.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(proteinValueLabel, bgt.md());
		proteinValueLabel.Name = bgt.md();
		captionLabel4.BackColor = Color.White;
		captionLabel4.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(captionLabel4, bgt.IW());
		captionLabel4.Name = bgt.IW();
		fiberValueLabel.BackColor = Color.White;
		fiberValueLabel.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(fiberValueLabel, bgt.mE());
		fiberValueLabel.Name = bgt.mE();
		captionLabel5.BackColor = Color.White;
		captionLabel5.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(captionLabel5, bgt.ik());
		captionLabel5.Name = bgt.ik();
		sugarsValueLabel.BackColor = Color.White;
		sugarsValueLabel.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(sugarsValueLabel, bgt.me());
		sugarsValueLabel.Name = bgt.me();
		captionLabel6.BackColor = Color.White;
		captionLabel6.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(captionLabel6, bgt.dp());
		captionLabel6.Name = bgt.dp();
		carbsValueLabel.BackColor = Color.White;
		carbsValueLabel.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(carbsValueLabel, bgt.mF());
		carbsValueLabel.Name = bgt.mF();
		captionLabel7.BackColor = Color.White;
		captionLabel7.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(captionLabel7, bgt.@do());
		captionLabel7.Name = bgt.@do();
		saturatedFatValueLabel.BackColor = Color.White;
		saturatedFatValueLabel.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(saturatedFatValueLabel, bgt.mf());
		saturatedFatValueLabel.Name = bgt.mf();
		captionLabel8.BackColor = Color.White;
		captionLabel8.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(captionLabel8, bgt.dn());
		captionLabel8.Name = bgt.dn();
		fatValueLabel.BackColor = Color.White;
		fatValueLabel.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(fatValueLabel, bgt.mG());
		fatValueLabel.Name = bgt.mG();
		captionLabel9.BackColor = Color.White;
		captionLabel9.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(captionLabel9, bgt.dM());
		captionLabel9.Name = bgt.dM();
		energyKJValueLabel.BackColor = Color.White;
		energyKJValueLabel.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(energyKJValueLabel, bgt.mg());
		energyKJValueLabel.Name = bgt.mg();
		captionLabel10.BackColor = Color.White;
		captionLabel10.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(captionLabel10, bgt.de());
		captionLabel10.Name = bgt.de();
		perLabel.BackColor = Color.White;
		perLabel.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(perLabel, bgt.DP());
		perLabel.Name = bgt.DP();
		captionLabel11.BackColor = Color.White;
		captionLabel11.BorderStyle = BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(captionLabel11, bgt.ij());
		captionLabel11.Name = bgt.ij();
		captionLabel12.BackColor = Color.White;
		componentResourceManager.ApplyResources(captionLabel12, bgt.CS());
		captionLabel12.ForeColor = SystemColors.ControlText;
		captionLabel12.Name = bgt.CS();
		componentResourceManager.ApplyResources(costTextBox, bgt.mH());
		costTextBox.Name = bgt.mH();
		costTextBox.Validating += costTextBox_Validating;
		costTextBox.Validated += costTextBox_Validated;
		componentResourceManager.ApplyResources(costLabel, bgt.CX());
		costLabel.Name = bgt.CX();
		componentResourceManager.ApplyResources(gramPerMlLabel, bgt.Dp());
		gramPerMlLabel.Name = bgt.Dp();
		componentResourceManager.ApplyResources(gramPerMlTextBox, bgt.mh());
		gramPerMlTextBox.Name = bgt.mh();
		gramPerMlTextBox.Validating += gramPerMlTextBox_Validating;
		gramPerMlTextBox.Validated += gramPerMlTextBox_Validated;
		componentResourceManager.ApplyResources(restoreButton, bgt.CR());
		restoreButton.Name = bgt.CR();
		restoreButton.UseVisualStyleBackColor = true;
		restoreButton.Click += restoreButton_Click;
		componentResourceManager.ApplyResources(sortOrderLabel, bgt.df());
		sortOrderLabel.Name = bgt.df();
		componentResourceManager.ApplyResources(sortOrderTextBox, bgt.mI());
		sortOrderTextBox.Name = bgt.mI();
		sortOrderTextBox.Validating += sortOrderTextBox_Validating;
		sortOrderTextBox.Validated += sortOrderTextBox_Validated;
		filesButton.BackColor = SystemColors.Control;
		componentResourceManager.ApplyResources(filesButton, bgt.mi());
		filesButton.Name = bgt.mi();
		filesButton.UseVisualStyleBackColor = false;
		filesButton.Click += filesButton_Click;
		AcceptButton = okButton;
		componentResourceManager.ApplyResources(this, bgt.u());
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = cancelButton;
		Controls.Add(filesButton);
		Controls.Add(sortOrderLabel);
		Controls.Add(sortOrderTextBox);
		Controls.Add(restoreButton);
		Controls.Add(gramPerMlButton);
		Controls.Add(gramPerMlLabel);
		Controls.Add(gramPerMlTextBox);
		Controls.Add(costButton);
		Controls.Add(costLabel);
		Controls.Add(costTextBox);
		Controls.Add(addCategoryButton);
		Controls.Add(calcOtherSolidsButton);
		Controls.Add(nutritionPanel);
		Controls.Add(ingredientsLabel);
		Controls.Add(calculateButton);
		Controls.Add(infoButton);
		Controls.Add(resetButton);
		Controls.Add(ingredientInfoButton);
		Controls.Add(idLabel);
		Controls.Add(verifiedCheckBox);
		Controls.Add(lastModifiedLabel);
		Controls.Add(nutrientSourceGroupBox);
		Controls.Add(categoryLabel);
		Controls.Add(categoryComboBox);
		Controls.Add(nameLabel);
		Controls.Add(nutrientsGrid);
		Controls.Add(namePanel);
		Controls.Add(bottomPanel);
		HelpButton = true;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = bgt.mJ();
		ShowIcon = false;
		ShowInTaskbar = false;
		HelpButtonClicked += EditIngredientForm_HelpButtonClicked;
		FormClosing += EditIngredientForm_FormClosing;
		base.Load += EditIngredientForm_Load;
		base.Shown += EditIngredientForm_Shown;
		bottomPanel.ResumeLayout(false);
		((ISupportInitialize)nutrientsGrid).EndInit();
		namePanel.ResumeLayout(false);
		namePanel.PerformLayout();
		nutrientSourceGroupBox.ResumeLayout(false);
		nutritionPanel.ResumeLayout(false);
		ResumeLayout(performLayout: false);
		PerformLayout();
	}

	private bool HasSameName(Ingredient other)
	{
		// Used as the Where predicate in okButton_Click; ToUpper follows the current culture, so
		// names that differ only in case count as the same.
		return other.Name.ToUpper() == currentIngredient.Name.ToUpper();
	}
}
