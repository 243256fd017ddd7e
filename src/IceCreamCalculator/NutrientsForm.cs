/*
 * Displays a nutrition facts dialog for one recipe. The constructor builds two new Recipe objects
 * from the recipe it is given: one kept as the base, the other passed through AutoVerify. Calc
 * then writes the ingredient list and allergy lines into the text box, the per-amount nutrient
 * values scaled by ICCForm.NutrientsPer, and the percentage figures computed against the
 * ICCForm.DV* values. Ticking the add-ins box or changing the amount rebuilds the displayed recipe
 * from the base through CalcRecipe and then runs Calc again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using static baa.bgt;

namespace IceCreamCalculator;

public partial class NutrientsForm : Form
{
    /// <summary>
    /// The recipe that Calc reads and that the info button lists. CalcRecipe replaces it whenever
    /// the add-ins box or the amount changes.
    /// </summary>
    Recipe _recipeAutoVerified;

    /// <summary>
    /// The base recipe, which is not auto-verified itself; CalcRecipe builds each new displayed
    /// recipe from it.
    /// </summary>
    Recipe _recipe;

    private void NutrientsForm_Load(object sender, EventArgs e)
    {
        Calc();
    }

    /// <summary>
    /// Rebuilds every value on the form from _recipeAutoVerified and the shared ICCForm settings,
    /// so it can be run again at any time after those change.
    /// </summary>
    void Calc()
    {
        _textNutrientMain.Text = E();

        // Each category/text pair from IngredientsStringsCategory is appended as one entry,
        // followed by the contains, traces and other allergy lines.
        foreach (KeyValuePair<string, string> kvp in _recipeAutoVerified.IMix.IngredientsStringsCategory())
        {
            _textNutrientMain.Text += kvp.Key + lk() + kvp.Value + v();
        }

        _textNutrientMain.Text += v() + LTF.Contains + lk() + _recipeAutoVerified.IMix.AllergyContain();
        _textNutrientMain.Text += v() + LTF.Traces + lk() + _recipeAutoVerified.IMix.AllergyTrace(null);
        _textNutrientMain.Text += v() + LTF.Other + lk() + _recipeAutoVerified.IMix.AllergyOther();

        // A zero or negative amount is replaced with 100 and written back to the shared static, so
        // later openings of the dialog also see 100.
        if (ICCForm.NutrientsPer <= 0)
        {
            ICCForm.NutrientsPer = 100; // Default value
        }

        // NutrientsPer is a double, so the division is floating point. For example, 250 gives k =
        // 2.5 and 50 gives 0.5, and each PW value is multiplied by k.
        double k = ICCForm.NutrientsPer / 100;

        _labelPerG.Text = LTF.Per + ad() + ICCForm.NutrientsPer.ToString(Dx(), CultureInfo.InvariantCulture) + Hu();
        _labelCal0.Text = (_recipeAutoVerified.IMix.Energy.PW * k).ToString(ax(), CultureInfo.InvariantCulture) + Mg();
        _labelkJ1.Text = (_recipeAutoVerified.IMix.EnergyKJ.PW * k).ToString(ax(), CultureInfo.InvariantCulture) + Mi();
        _labelValueFatg.Text = (_recipeAutoVerified.IMix.TotalFat.PW * k).ToString(ax(), CultureInfo.InvariantCulture) + Hu();
        _labelVaSatg.Text = (_recipeAutoVerified.IMix.SaturatedFat.PW * k).ToString(ax(), CultureInfo.InvariantCulture) + Hu();
        _labelVaCarbg.Text = (_recipeAutoVerified.IMix.Carbohydrates.PW * k).ToString(ax(), CultureInfo.InvariantCulture) + Hu();
        _labelValueCarbo.Text = (_recipeAutoVerified.IMix.CarbohydratesEU.PW * k).ToString(ax(), CultureInfo.InvariantCulture) + Hu();
        _labelSugarValueg.Text = (_recipeAutoVerified.IMix.TotalSugars.PW * k).ToString(ax(), CultureInfo.InvariantCulture) + Hu();
        _labelFibValueg.Text = (_recipeAutoVerified.IMix.Fiber.PW * k).ToString(ax(), CultureInfo.InvariantCulture) + Hu();
        _labelProtValueg.Text = (_recipeAutoVerified.IMix.Protein.PW * k).ToString(ax(), CultureInfo.InvariantCulture) + Hu();
        _labelVaSaltg.Text = (_recipeAutoVerified.IMix.Salt.PW * k).ToString(ax(), CultureInfo.InvariantCulture) + Hu();
        // The extra factor of 1000 feeds the milligram-named labels; a PW of 0.002 at NutrientsPer
        // 100 shows 2. Vitamin D below uses 1,000,000 instead.
        _labelVaSodiummg.Text = (_recipeAutoVerified.IMix.Sodium.PW * k * 1000).ToString(ax(), CultureInfo.InvariantCulture) + apn();
        _labelCalciummg.Text = (_recipeAutoVerified.IMix.Calcium.PW * k * 1000).ToString(ax(), CultureInfo.InvariantCulture) + apn();
        _labelIronmg.Text = (_recipeAutoVerified.IMix.Iron.PW * k * 1000).ToString(ax(), CultureInfo.InvariantCulture) + apn();
        _labelVitDug.Text = (_recipeAutoVerified.IMix.VitaminD.PW * k * 1000000).ToString(ax(), CultureInfo.InvariantCulture) + apO();
        _labelKaliummg.Text = (_recipeAutoVerified.IMix.Potassium.PW * k * 1000).ToString(ax(), CultureInfo.InvariantCulture) + apn();
        _labelFatTransg.Text = (_recipeAutoVerified.IMix.TransFat.PW * k).ToString(ax(), CultureInfo.InvariantCulture) + Hu();
        _labelCholesterolmg.Text = (_recipeAutoVerified.IMix.Cholesterol.PW * k * 1000).ToString(ax(), CultureInfo.InvariantCulture) + apn();
        _labelAddedSugarsValg.Text = (_recipeAutoVerified.IMix.AddedSugars.PW * k).ToString(ax(), CultureInfo.InvariantCulture) + Hu();

        // Each percentage is computed from the nutrient's Val, its daily value from ICCForm, and
        // the current NutrientsPer. The mg and mcg variants are used for the micronutrient rows.
        _labelValueFatp.Text = _recipeAutoVerified.IMix.TotalFat.Amount(_recipeAutoVerified.IMix.TotalFat.Val, ICCForm.DVTotalFat, ICCForm.NutrientsPer, 0, true);
        _labelSatFatp.Text = _recipeAutoVerified.IMix.SaturatedFat.Amount(_recipeAutoVerified.IMix.SaturatedFat.Val, ICCForm.DVSaturatedFat, ICCForm.NutrientsPer, 0, true);
        _labelCholesterolp.Text = _recipeAutoVerified.IMix.Cholesterol.AmountMg(_recipeAutoVerified.IMix.Cholesterol.Val, ICCForm.DVCholesterol, ICCForm.NutrientsPer, 0, true);
        _labelVaSodiump.Text = _recipeAutoVerified.IMix.Sodium.AmountMg(_recipeAutoVerified.IMix.Sodium.Val, ICCForm.DVSodium, ICCForm.NutrientsPer, 0, true);
        _labelSaltVp.Text = _recipeAutoVerified.IMix.Sodium.Amount(_recipeAutoVerified.IMix.Salt.Val, ICCForm.DVSalt, ICCForm.NutrientsPer, 0, true);
        _labelCarboVp.Text = _recipeAutoVerified.IMix.Carbohydrates.Amount(_recipeAutoVerified.IMix.Carbohydrates.Val, ICCForm.DVCarbs, ICCForm.NutrientsPer, 0, true);
        _labelFibVp.Text = _recipeAutoVerified.IMix.Fiber.Amount(_recipeAutoVerified.IMix.Fiber.Val, ICCForm.DVFiber, ICCForm.NutrientsPer, 0, true);
        _labelSugarsVp.Text = _recipeAutoVerified.IMix.AddedSugars.Amount(_recipeAutoVerified.IMix.AddedSugars.Val, ICCForm.DVAddedSugars, ICCForm.NutrientsPer, 0, true);
        _labelSugarVp.Text = _recipeAutoVerified.IMix.TotalSugars.Amount(_recipeAutoVerified.IMix.TotalSugars.Val, ICCForm.DVTotalSugars, ICCForm.NutrientsPer, 0, true);
        _labelProtVp.Text = _recipeAutoVerified.IMix.Protein.Amount(_recipeAutoVerified.IMix.Protein.Val, ICCForm.DVProtein, ICCForm.NutrientsPer, 0, true);
        _labelVitDp.Text = _recipeAutoVerified.IMix.VitaminD.AmountMcg(_recipeAutoVerified.IMix.VitaminD.Val, ICCForm.DVVitaminD, ICCForm.NutrientsPer, 0, true);
        _labelCalciump.Text = _recipeAutoVerified.IMix.Calcium.AmountMg(_recipeAutoVerified.IMix.Calcium.Val, ICCForm.DVCalcium, ICCForm.NutrientsPer, 0, true);
        _labelIronp.Text = _recipeAutoVerified.IMix.Iron.AmountMg(_recipeAutoVerified.IMix.Iron.Val, ICCForm.DVIron, ICCForm.NutrientsPer, 0, true);
        _labelPotasiump.Text = _recipeAutoVerified.IMix.Potassium.AmountMg(_recipeAutoVerified.IMix.Potassium.Val, ICCForm.DVPotassium, ICCForm.NutrientsPer, 0, true);

        // The loop stops at the first unverified ingredient. An empty ingredient list leaves
        // haveAll true, which hides the warning label and the info button.
        bool haveAll = true;

        foreach (Ingredient ingredient in _recipeAutoVerified.Ingredients)
        {
            if (!ingredient.NutrientsVerified)
            {
                haveAll = false;
                break;
            }
        }

        if (!haveAll)
        {
            _labelInfo.Visible = true;
            _buttonInfo.Visible = true;
            _labelInfo.Text = LTF.SomeIngredientsNotVerified;
            _labelInfo.ForeColor = Color.Red;
        }
        else
        {
            _buttonInfo.Visible = false;
            _labelInfo.Visible = false;
        }
    }

    Recipe CalcRecipe()
    {
        // AutoVerify runs before Calc so that the calculation sees the sub-ingredients it adds to
        // ingredients that had none.
        var recipenew = _recipe.GetRecipeWithAddins(_checkBoxAddins.Checked);
        AutoVerify(recipenew);
        recipenew.Calc();
        return recipenew;
    }

    [Obsolete]
    public static void Apply(Recipe2 r)
    {
    }

    /// <summary>
    /// The using declaration disposes the form once the modal ShowDialog returns. only_recipe
    /// decides whether the add-ins check box is shown.
    /// </summary>
    public static void Apply(Recipe r, bool only_recipe = true)
    {
        using var form = new NutrientsForm(r, only_recipe);
        form.ShowDialog();
    }

    public NutrientsForm(Recipe r, bool showaddincheckbox)
    {
        // Translation must follow InitializeComponent, because it works on the controls that
        // InitializeComponent creates.
        InitializeComponent();

        Translator.TranslateControl(this);

        _recipe = new Recipe(r);
        _recipeAutoVerified = new Recipe(r);

        if (!showaddincheckbox)
        {
            _checkBoxAddins.Visible = false;
        }

        AutoVerify(_recipeAutoVerified);
    }

    /// <summary>
    /// Changes the recipe's ingredients in place. Each ingredient with no sub-ingredients gets
    /// exactly one SubIngredientItem that carries its own name and the value 100.
    /// </summary>
    static void AutoVerify(Recipe r)
    {
        // Auto verification ignores already set values.
        foreach (var ingredient in r.Ingredients)
        {
            if (ingredient.SubIngredients.Count <= 0)
            {
                var si = new SubIngredientItem(ingredient.Name, 100, false, jG());
                ingredient.SubIngredients.Add(si);
            }
        }
    }

    private void _checkBoxAddins_CheckedChanged(object sender, EventArgs e)
    {
        // The new recipe is built from the unmodified base each time, so ticking and unticking the
        // box does not stack changes.
        _recipeAutoVerified = CalcRecipe();
        Calc();
    }

    private void NutrientsForm_HelpButtonClicked(object sender, CancelEventArgs e)
    {
        // Cancelling stops the form from entering its built-in help mode; the external process is
        // started instead.
        e.Cancel = true;
        ICEAPI.ProcessStart(apo(), E());
    }

    private void _buttonChange_Click(object sender, EventArgs e)
    {
        _panelNutrients.Focus();

        // The current amount is passed as the starting value. It is stored and the form
        // recalculated only when GetDouble returns true.
        double d = ICCForm.NutrientsPer;

        if (InputStringForm.GetDouble(apP(), ref d))
        {
            ICCForm.NutrientsPer = d;
            _recipeAutoVerified = CalcRecipe();
            Calc();
        }
    }

    private void NutrientsForm_Shown(object sender, EventArgs e)
    {
        _panelNutrients.Focus();
    }

    private void _buttonInfo_Click(object sender, EventArgs e)
    {
        _panelNutrients.Focus();

        string s = LTF.NotVerified;

        // Lists every unverified ingredient name, each added to the message on its own line.
        foreach (var ingredient in _recipeAutoVerified.Ingredients)
        {
            if (!ingredient.NutrientsVerified)
            {
                s += v() + ingredient.Name;
            }
        }

        MessageBox.Show(s, LTF.Info);
    }

    private void _buttonInfoCalciumD_Click(object sender, EventArgs e)
    {
        DailyValueForm.Apply();
        // The daily values may have changed in that dialog, and Calc reads the ICCForm.DV* values
        // again for the percentage labels.
        Calc();
    }
}
