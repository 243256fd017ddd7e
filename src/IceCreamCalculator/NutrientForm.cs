/*
 * Shows a modal dialog where nutrition-label amounts for one portion are typed in and turned into
 * an Ingredient whose values are fractions per unit of weight. Apply opens the form and hands back
 * res only when the dialog ends with OK. Load fills the boxes from the given ingredient as if they
 * described a 100-unit portion, then rescales them to the ingredient's own portion size. After
 * that, each validated edit goes through ScaleToPortionSize and Recalculate, which rebuild a
 * scratch Ingredient only to refresh the water and carbohydrate boxes. The OK button and the AI
 * button each build the final result. The scaling flag and previousPortionSize are shared by all
 * of these paths.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.Globalization;

namespace IceCreamCalculator;

public class NutrientForm : Form
{
  /// <summary>
  /// Result handed back by Apply. It is set by OkButton_Click, or by AiButton_Click when the AI
  /// call returns an ingredient.
  /// </summary>
  public Ingredient? res = null;
  Ingredient? ingredient = null;
  /// <summary>
  /// Set only on the AI path, so the caller can tell which way res was produced.
  /// </summary>
  bool fromAI = false;
  /// <summary>
  /// While true, Recalculate returns at once, so it cannot run on half-rescaled box values during
  /// ScaleToPortionSize.
  /// </summary>
  bool scaling = false;

  private IContainer? components = null;
  private Label label10;
  private Label label11;
  private Label label12;
  private Label label13;
  private Label label14;
  private Label label15;
  private Label label16;
  private Label label17;
  private TextBox totalFatTextBox;
  private TextBox proteinTextBox;
  private TextBox saltTextBox;
  private TextBox calciumTextBox;
  private TextBox vitaminDTextBox;
  private TextBox totalSugarsTextBox;
  private TextBox potassiumTextBox;
  private TextBox ironTextBox;
  private TextBox portionSizeTextBox;
  private Label label20;
  private Label label21;
  private Label label22;
  private Label label23;
  private Label label24;
  private Label label25;
  private Label label26;
  private Label label27;
  private Label label28;
  private Label label29;
  private Button okButton;
  private Button cancelButton;
  private Label label30;
  private TextBox carbohydratesTextBox;
  private Label label31;
  private TextBox energyTextBox;
  private Label label33;
  private Label label34;
  private Label label35;
  private TextBox saturatedFatTextBox;
  private Label label36;
  private Label label37;
  private TextBox transFatTextBox;
  private Label label38;
  private Label label39;
  private TextBox cholesterolTextBox;
  private Label label40;
  private Label label41;
  private TextBox sodiumTextBox;
  private Label label42;
  private Label label43;
  private TextBox fiberTextBox;
  private Label label44;
  private Label label23B;
  private TextBox addedSugarsTextBox;
  private Label label19;
  private Label label45;
  private RadioButton chocolateRadioButton;
  private RadioButton dairyRadioButton;
  private RadioButton plainRadioButton;
  private GroupBox typeGroupBox;
  private Button exampleButton;
  private Label label2;
  private TextBox waterTextBox;
  private Label label5;
  private GroupBox solidsGroupBox;
  private Label label19B;
  private TextBox extraSolidsTextBox;
  private Label label46;
  private Label label47;
  private TextBox carbohydratesEuTextBox;
  private Label label48;
  private Button convertButton;
  private RadioButton dairyHalfLactoseRadioButton;
  private RadioButton carbsUsRadioButton;
  private RadioButton carbsEuRadioButton;
  private Button kilojouleButton;
  private Button aiButton;

  /// <summary>
  /// Portion size that the current box values refer to. ScaleToPortionSize divides the new size by
  /// this to get its factor, so it must be updated right after every rescale.
  /// </summary>
  double previousPortionSize = 100;
  public NutrientForm(Ingredient i)
  {
    InitializeComponent();
    // Runs after InitializeComponent because the controls it translates must already exist.
    Translator.TranslateControl(this);

    ingredient = i;
  }

  [Obsolete]
  public static Ingredient2? Apply(Ingredient2 i)
  {
    // Returns its argument as it is, without showing the form.
    return i;
  }

  public static Ingredient? Apply(Ingredient i, out bool fromai)
  {
    fromai = false;

    // The using block disposes the form after ShowDialog returns, but res and fromAI are read
    // before that, inside the block.
    using (var f = new NutrientForm(i))
    {
      if (f.ShowDialog() == DialogResult.OK)
      {
        fromai = f.fromAI;
        return f.res;
      }
    }

    return null;
  }

  void NutrientForm_Load(
    object? sender,
    EventArgs e)
  {
    // Both radio buttons are set explicitly; UpdateCarbsMode is then called so that only the box
    // for the chosen carbohydrate mode is enabled.
    carbsUsRadioButton.Checked = ICCForm.CarbsUS;
    carbsEuRadioButton.Checked = !ICCForm.CarbsUS;
    UpdateCarbsMode();

    energyTextBox.Text = ingredient!.Energy!.ValStr;

    totalFatTextBox.Text = ingredient.TotalFat!.ValStr;
    saturatedFatTextBox.Text = ingredient.SaturatedFat!.ValStr;
    transFatTextBox.Text = ingredient.TransFat!.ValStr;
    cholesterolTextBox.Text = ingredient.Cholesterol!.ValStr;
    sodiumTextBox.Text = ingredient.Sodium!.ValStr;
    saltTextBox.Text = ingredient.Salt!.ValStr;
    carbohydratesTextBox.Text = ingredient.Carbohydrates!.ValStr;
    carbohydratesEuTextBox.Text = ingredient.CarbohydratesEU!.ValStr;
    fiberTextBox.Text = ingredient.Fiber!.ValStr;
    totalSugarsTextBox.Text = ingredient.TotalSugars!.ValStr;
    addedSugarsTextBox.Text = ingredient.AddedSugars!.ValStr;
    proteinTextBox.Text = ingredient.Protein!.ValStr;

    vitaminDTextBox.Text = ingredient.VitaminD!.ValStr;
    calciumTextBox.Text = ingredient.Calcium!.ValStr;
    ironTextBox.Text = ingredient.Iron!.ValStr;
    potassiumTextBox.Text = ingredient.Potassium!.ValStr;

    // The first pass computes the water the raw box values imply, using the portion size then in
    // the box, so that the next lines can compare it with the ingredient's own water.
    Recalculate();

    var w1 = ICEAPI.GetWeight(waterTextBox.Text);
    var w2 = 1 - ingredient.TotalSolids!.Val - ingredient.Alcohol!.Val;
    // The extra-solids box takes up the difference between the two water figures. For example,
    // displayed water 90 and solids plus alcohol 0.15 give w2 = 0.85 and w0 = 90 − 85 = 5. Feeding
    // 5 back as extra solids lowers the recomputed water by exactly 5.
    var w0 = w1 - w2 * 100;
    
    extraSolidsTextBox.Text = w0.ToString("G", CultureInfo.InvariantCulture);

    Recalculate();
    
    portionSizeTextBox.Text = ingredient.PortionSize
      .ToString("G", CultureInfo.InvariantCulture);
    
    // previousPortionSize is still 100 here, so every box is scaled from a 100-unit basis to the
    // ingredient's PortionSize. For example, a portion of 30 scales each value by 0.3.
    ScaleToPortionSize();
    
    previousPortionSize = ICEAPI.GetWeight(portionSizeTextBox.Text);
  }

  void TextBox_Validated(object? sender, EventArgs e)
  {
    // For any box other than portion size the factor is 1, so values stay as they are and only
    // Recalculate has an effect. A changed portion size rescales every amount.
    ScaleToPortionSize();
    previousPortionSize = ICEAPI.GetWeight(portionSizeTextBox.Text);
  }

  /// <summary>
  /// Builds a throwaway Ingredient from the boxes only to refresh derived boxes: water, and the US
  /// or EU carbohydrate figure. It returns early while scaling, or when the portion size is zero or
  /// negative, so nothing divides by zero.
  /// </summary>
  void Recalculate()
  {
    if (scaling) return;

    var portionsize = ICEAPI.GetWeight(portionSizeTextBox.Text);

    if (portionsize <= 0) return;

    // k turns per-portion amounts into per-unit fractions. Boxes scaled by a further 1/1000 or
    // 1/1,000,000 hold amounts entered in a smaller unit than the others.
    var k = 1 / portionsize;

    var ing = new Ingredient();
    var iw = ICEAPI.GetWeight(extraSolidsTextBox.Text) * k;

    ing.Energy!.Val = ICEAPI.GetWeight(energyTextBox.Text) * k;
    ing.TotalFat!.Val = ICEAPI.GetWeight(totalFatTextBox.Text) * k;
    ing.SaturatedFat!.Val = ICEAPI.GetWeight(saturatedFatTextBox.Text) * k;
    ing.TransFat!.Val = ICEAPI.GetWeight(transFatTextBox.Text) * k;
    ing.Cholesterol!.Val = ICEAPI.GetWeight(cholesterolTextBox.Text) * k / 1000;
    ing.Sodium!.Val = ICEAPI.GetWeight(sodiumTextBox.Text) * k / 1000;
    ing.Salt!.Val = ICEAPI.GetWeight(saltTextBox.Text) * k;
    ing.Fiber!.Val = ICEAPI.GetWeight(fiberTextBox.Text) * k;

    // In EU mode the US total is derived as EU carbohydrates plus fiber and written back to its
    // box. For example, portion 100, EU 10 and fiber 2 give 0.1 + 0.02 = 0.12, shown as 12.
    // OkButton_Click later reads only the US box.
    if (carbsUsRadioButton.Checked)
    {
      ing.Carbohydrates!.Val = ICEAPI.GetWeight(carbohydratesTextBox.Text) * k;
    }
    else
    {
      var carbsEU = ICEAPI.GetWeight(carbohydratesEuTextBox.Text) * k;
      ing.Carbohydrates!.Val = carbsEU + ing.Fiber.Val;
      carbohydratesTextBox.Text = (ing.Carbohydrates.Val * portionsize)
        .ToString("G", CultureInfo.InvariantCulture);
    }

    // The EU box always shows what the Ingredient's CarbohydratesEU property yields from the
    // values set above, in both modes.
    carbohydratesEuTextBox.Text = (ing.CarbohydratesEU!.Val * portionsize)
      .ToString("G", CultureInfo.InvariantCulture);

    ing.TotalSugars!.Val = ICEAPI.GetWeight(totalSugarsTextBox.Text) * k;
    ing.AddedSugars!.Val = ICEAPI.GetWeight(addedSugarsTextBox.Text) * k;
    ing.Protein!.Val = ICEAPI.GetWeight(proteinTextBox.Text) * k;

    ing.VitaminD!.Val = ICEAPI.GetWeight(vitaminDTextBox.Text) * k / 1000000;
    ing.Calcium!.Val = ICEAPI.GetWeight(calciumTextBox.Text) * k / 1000;
    ing.Iron!.Val = ICEAPI.GetWeight(ironTextBox.Text) * k / 1000;
    ing.Potassium!.Val = ICEAPI.GetWeight(potassiumTextBox.Text) * k / 1000;

    // Carbohydrates not counted as sugar are treated as other solids. The value is clamped at zero
    // when sugars exceed carbohydrates, and the extra-solids amount is then added on top.
    ing.OtherSolids!.Val =
      ing.Carbohydrates.Val - ing.TotalSugars.Val;
    if (ing.OtherSolids.Val < 0) ing.OtherSolids.Val = 0;
    ing.OtherSolids.Val += iw;

    // Only the dairy and chocolate choices add type-specific values in this preview.
    if (!plainRadioButton.Checked)
    {
      if (dairyRadioButton.Checked)
      {
        ing.MilkFat!.Val = ing.TotalFat.Val;
        ing.Lactose!.Val = ing.TotalSugars.Val - ing.AddedSugars.Val;
        ing.MSNF!.Val = ing.Lactose.Val +
          ing.Protein.Val + ing.OtherSolids.Val;
      }
      else if (chocolateRadioButton.Checked)
      {
        ing.CacaoFat!.Val = ing.OtherFat!.Val;
        ing.CocoaSolids!.Val = ing.OtherSolids.Val;
      }
    }

    // A zero or negative energy entry is replaced by the Ingredient's own CalcKCAL estimate.
    if (ing.Energy.Val <= 0)
    {
      ing.Energy.Val = ing.CalcKCAL();
    }

    ing.TotalSolids!.Val = ing.OtherSolids.Val +
      ing.TotalFat.Val + ing.TotalSugars.Val + ing.Protein.Val;

    // Water is whatever is left after solids and alcohol, shown per portion.
    ing.Water!.Val = 1 - ing.TotalSolids.Val - ing.Alcohol!.Val;

    waterTextBox.Text = (ing.Water.Val * portionsize)
      .ToString("G", CultureInfo.InvariantCulture);
  }

  private void TextBox_Validating(object? sender, CancelEventArgs e)
  {
    if (sender is TextBox tb)
    {
      // Cancelling keeps focus in the box until it holds a number that parses and is not negative,
      // so the Validated handlers only see valid text.
      if (!ICEAPI.GetWeight(tb.Text, out var v))
        e.Cancel = true;
      if (v < 0) e.Cancel = true;
    }
  }

  void OkButton_Click(
    object? sender,
    EventArgs e)
  {
    ICCForm.CarbsUS = carbsUsRadioButton.Checked;

    var portionsize = ICEAPI.GetWeight(portionSizeTextBox.Text);

    // okButton carries DialogResult.OK, so the dialog would close on its own; resetting
    // DialogResult to None keeps it open when the portion size is zero or negative.
    if (portionsize <= 0)
    {
      DialogResult = DialogResult.None;
      return;
    }

    var k = 1 / portionsize;

    var ing = new Ingredient();
    var iw = ICEAPI.GetWeight(extraSolidsTextBox.Text) * k;

    ing.Energy!.Val = ICEAPI.GetWeight(energyTextBox.Text) * k;
    ing.TotalFat!.Val = ICEAPI.GetWeight(totalFatTextBox.Text) * k;
    ing.SaturatedFat!.Val = ICEAPI.GetWeight(saturatedFatTextBox.Text) * k;
    ing.TransFat!.Val = ICEAPI.GetWeight(transFatTextBox.Text) * k;
    ing.Cholesterol!.Val = ICEAPI.GetWeight(cholesterolTextBox.Text) * k / 1000;
    ing.Sodium!.Val = ICEAPI.GetWeight(sodiumTextBox.Text) * k / 1000;
    ing.Salt!.Val = ICEAPI.GetWeight(saltTextBox.Text) * k;
    // Reads only the US carbohydrate box. In EU mode this relies on Recalculate having written the
    // derived total there.
    ing.Carbohydrates!.Val = ICEAPI.GetWeight(carbohydratesTextBox.Text) * k;
    ing.Fiber!.Val = ICEAPI.GetWeight(fiberTextBox.Text) * k;
    ing.TotalSugars!.Val = ICEAPI.GetWeight(totalSugarsTextBox.Text) * k;
    ing.AddedSugars!.Val = ICEAPI.GetWeight(addedSugarsTextBox.Text) * k;
    ing.Protein!.Val = ICEAPI.GetWeight(proteinTextBox.Text) * k;

    ing.VitaminD!.Val = ICEAPI.GetWeight(vitaminDTextBox.Text) * k / 1000000;
    ing.Calcium!.Val = ICEAPI.GetWeight(calciumTextBox.Text) * k / 1000;
    ing.Iron!.Val = ICEAPI.GetWeight(ironTextBox.Text) * k / 1000;
    ing.Potassium!.Val = ICEAPI.GetWeight(potassiumTextBox.Text) * k / 1000;

    ing.OtherSolids!.Val =
      ing.Carbohydrates.Val - ing.TotalSugars.Val;
    if (ing.OtherSolids.Val < 0) ing.OtherSolids.Val = 0;
    ing.OtherSolids.Val += iw;

    // lactose and h1 stay zero except in half-lactose dairy mode. sugarsForLactose switches from
    // total sugars to added sugars in both dairy modes.
    double lactose = 0;
    double h1 = 0;
    double sugarsForLactose = ing.TotalSugars.Val;

    if (!plainRadioButton.Checked)
    {
      if (dairyRadioButton.Checked)
      {
        ing.MilkFat!.Val = ing.TotalFat.Val;
        ing.Lactose!.Val = ing.TotalSugars.Val - ing.AddedSugars.Val;
        sugarsForLactose = ing.AddedSugars.Val;

        // With MilkFat equal to TotalFat, this sums to other solids plus total sugars plus
        // protein.
        ing.MSNF!.Val = 
          ing.OtherSolids.Val +
          ing.TotalFat.Val + 
          ing.TotalSugars.Val + 
          ing.Protein.Val - 
          ing.MilkFat.Val;
      }
      else if (dairyHalfLactoseRadioButton.Checked)
      {
        ing.MilkFat!.Val = ing.TotalFat.Val;
        // Half of the non-added sugars goes into both lactose and h1. For example, total sugars 6
        // and added 2 give 2. ing.Lactose itself is not set on this path.
        lactose = 
          (ing.TotalSugars.Val - ing.AddedSugars.Val) * 0.5;
        h1 = lactose;
        sugarsForLactose = ing.AddedSugars.Val;

        ing.MSNF!.Val = 
          ing.OtherSolids.Val +
          ing.TotalFat.Val + 
          ing.TotalSugars.Val + 
          ing.Protein.Val - 
          ing.MilkFat.Val;
      }
      else if (chocolateRadioButton.Checked)
      {
        ing.CacaoFat!.Val = ing.OtherFat!.Val;
        ing.CocoaSolids!.Val = ing.OtherSolids.Val;
      }
    }

    if (ing.Energy.Val <= 0)
    {
      ing.Energy.Val = ing.CalcKCAL();
    }

    ing.TotalSolids!.Val = ing.OtherSolids.Val + 
      ing.TotalFat.Val + ing.TotalSugars.Val + ing.Protein.Val;

    ing.Water!.Val = 1 - ing.TotalSolids.Val - ing.Alcohol!.Val;

    // POD and PAC receive the same argument list, built from the sugar split chosen above.
    ing.POD!.Val = 
      ICEAPI.CalcPOD(sugarsForLactose, ing.Lactose!.Val, lactose, 
        0, 0, h1, 0, 0);

    ing.PAC!.Val = 
      ICEAPI.CalcPAC(sugarsForLactose, ing.Lactose.Val, lactose, 
        0, 0, h1, 0, 0);

    // The hardening factor is computed only for the chocolate type.
    if (chocolateRadioButton.Checked)
    {
      ing.CalcHardeningFactor();
    }

    ing.PortionSize = portionsize;
    
    res = ing;
  }

  private void SodiumTextBox_Validated(
    object? sender,
    EventArgs e)
  {
    // Salt is derived as sodium × 0.001 × 2.54, so 43 in the sodium box gives 0.10922 in the salt
    // box.
    var sodium = ICEAPI.GetWeight(sodiumTextBox.Text) * 0.001;
    var salt = sodium * 2.54;
    saltTextBox.Text = salt.ToString("G", CultureInfo.InvariantCulture);
    Recalculate();
  }

  private void SaltTextBox_Validated(
    object? sender,
    EventArgs e)
  {
    var salt = ICEAPI.GetWeight(saltTextBox.Text);
    // This is the inverse of the sodium handler: 0.11 salt gives about 43.3 in the sodium box.
    var sodium = 1000 * salt / 2.54;
    sodiumTextBox.Text = sodium.ToString("G", CultureInfo.InvariantCulture);
    Recalculate();
  }

  private void ExampleButton_Click(
    object? sender, 
    EventArgs ev)
  {
    // whole milk 3.25 %, per 100 g (USDA)
    portionSizeTextBox.Text = "100";
    // The values describe a 100-unit portion, so the basis is reset to match. Setting Text
    // directly fires no Validated handler, hence the explicit Recalculate below.
    previousPortionSize = 100;
    energyTextBox.Text = "61";
    totalFatTextBox.Text = "3.25";
    saturatedFatTextBox.Text = "1.86";
    transFatTextBox.Text = "0";
    cholesterolTextBox.Text = "10";
    sodiumTextBox.Text = "43";
    saltTextBox.Text = "0.11";
    carbohydratesTextBox.Text = "4.8";
    carbohydratesEuTextBox.Text = "4.8";
    fiberTextBox.Text = "0";
    totalSugarsTextBox.Text = "4.8";
    addedSugarsTextBox.Text = "0";
    proteinTextBox.Text = "3.15";

    vitaminDTextBox.Text = "1.3";
    calciumTextBox.Text = "113";
    ironTextBox.Text = "0.03";
    potassiumTextBox.Text = "132";

    Recalculate();
  }

  private void WaterTextBox_Validated(object? sender, EventArgs e)
  {

  }

  private void TypeRadioButton_CheckedChanged(object? sender, EventArgs e)
  {
    // Runs for the button being cleared as well as the one being set, so Recalculate can run twice
    // for a single click.
    Recalculate();
  }

  private void ScaleToPortionSize()
  {
    // With no usable old or new size there is nothing to scale by, so only the derived boxes are
    // refreshed.
    if (ICEAPI.GetWeight(portionSizeTextBox.Text) <= 0 || previousPortionSize <= 0) { Recalculate(); return; }
    scaling = true;
    // For example, changing the portion from 100 to 250 gives k = 2.5, and fat 3.25 becomes 8.125.
    // The water box is not scaled here; the Recalculate at the end derives it again.
    var k = ICEAPI.GetWeight(portionSizeTextBox.Text) / previousPortionSize;

    energyTextBox.Text = (ICEAPI.GetWeight(energyTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);
    totalFatTextBox.Text = (ICEAPI.GetWeight(totalFatTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);
    saturatedFatTextBox.Text = (ICEAPI.GetWeight(saturatedFatTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);
    transFatTextBox.Text = (ICEAPI.GetWeight(transFatTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);
    cholesterolTextBox.Text = (ICEAPI.GetWeight(cholesterolTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);
    sodiumTextBox.Text = (ICEAPI.GetWeight(sodiumTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);
    saltTextBox.Text = (ICEAPI.GetWeight(saltTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);
    carbohydratesTextBox.Text = (ICEAPI.GetWeight(carbohydratesTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);
    carbohydratesEuTextBox.Text = (ICEAPI.GetWeight(carbohydratesEuTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);
    fiberTextBox.Text = (ICEAPI.GetWeight(fiberTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);
    totalSugarsTextBox.Text = (ICEAPI.GetWeight(totalSugarsTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);
    addedSugarsTextBox.Text = (ICEAPI.GetWeight(addedSugarsTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);
    proteinTextBox.Text = (ICEAPI.GetWeight(proteinTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);

    vitaminDTextBox.Text = (ICEAPI.GetWeight(vitaminDTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);
    calciumTextBox.Text = (ICEAPI.GetWeight(calciumTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);
    ironTextBox.Text = (ICEAPI.GetWeight(ironTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);
    potassiumTextBox.Text = (ICEAPI.GetWeight(potassiumTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);
    extraSolidsTextBox.Text = (ICEAPI.GetWeight(extraSolidsTextBox.Text) * k).ToString("G", CultureInfo.InvariantCulture);

    scaling = false;
    Recalculate();
  }

  private void ConvertButton_Click(object? sender, EventArgs ev)
  {
    // Moving focus away triggers validation of the box being edited, so a pending edit is
    // committed before the portion size is read.
    typeGroupBox.Focus();

    if (ConvertForm.Convert(ingredient!.Name,
      ICEAPI.GetWeight(portionSizeTextBox.Text), ingredient!.GramPermL, out var v))
    {
      // The converted size becomes the new portion size, and all amounts are rescaled from the old
      // basis.
      portionSizeTextBox.Text = v.ToString("G", CultureInfo.InvariantCulture);
      ScaleToPortionSize();
      previousPortionSize = ICEAPI.GetWeight(portionSizeTextBox.Text);
    }
  }

  private void CarbsUsRadioButton_CheckedChanged(object? sender, EventArgs e)
  {
    UpdateCarbsMode();
  }

  void UpdateCarbsMode()
  {
    // Exactly one of the two carbohydrate boxes is editable, matching the mode that Recalculate
    // reads. Only the US radio button has a handler, which works because checking either button
    // changes the US button's state.
    carbohydratesTextBox.Enabled = carbsUsRadioButton.Checked;
    carbohydratesEuTextBox.Enabled = carbsEuRadioButton.Checked;
  }

  private void NutrientForm_FormClosing(object? sender, FormClosingEventArgs e)
  {
    // The carbohydrate mode is saved on every close, including Cancel.
    ICCForm.CarbsUS = carbsUsRadioButton.Checked;
  }

  private void NutrientForm_HelpButtonClicked(object? sender, CancelEventArgs e)
  {
    // Cancelling the event stops the form's help-cursor mode; the help page is opened instead.
    e.Cancel = true;
    ICEAPI.ProcessStart(ICEAPI.BaseURL() + "nutrients.html",
      "");
  }

  private void KilojouleButton_Click(object? sender, EventArgs e)
  {
    typeGroupBox.Focus();
    // The energy box holds kcal and 1 kcal = 4.184 kJ, so 61 kcal is offered as 255.224 kJ and the
    // answer is converted back.
    var val = ICEAPI.GetWeight(energyTextBox.Text) * 4.184;

    if (InputStringForm.GetDouble(
      LTF.Energy + " (kJ)",
      ref val))
    {
      energyTextBox.Text = (val / 4.184).ToString("G", CultureInfo.InvariantCulture);
    }
  }

  async private void AiButton_Click(object? sender, EventArgs e)
  {
    typeGroupBox.Focus();

    var st = ingredient!.Name.Trim();
    var st2 = ingredient.Info.Trim();

    // The name and info strings are passed by ref, so edits made in that dialog are what the AI
    // request uses.
    if (IngredientFormNameAIForm.Apply(ref st, ref st2))
    {
      // The button is disabled and the wait cursor shown for the duration of the await. Both are
      // restored on every path out of this branch.
      aiButton.Enabled = false;
      Cursor = Cursors.WaitCursor;
      var values = CreateIngredientFromInputs();

      if (values == null)
      {
        aiButton.Enabled = true;
        Cursor = Cursors.Default;
        return;
      }

      var tt = new USDAItem(
        st);

      // Per-unit fractions times 100 give amounts for 100 units. For example, fat 3.25 on a 100
      // portion gives 0.0325, sent as 3.25. The boxes divided by 1000 are sent in their
      // smaller-unit scale.
      tt.KCAL = values.Energy!.Val * 100;
      tt.TotalFat = values.TotalFat!.Val * 100;
      tt.SaturatedFat = values.SaturatedFat!.Val * 100;
      tt.TransFat = values.TransFat!.Val * 100;
      tt.Cholesterol = values.Cholesterol!.Val * 100;
      tt.Sodium = values.Sodium!.Val * 100;
      tt.Salt = values.Salt!.Val * 100;
      tt.Carbs = values.Carbohydrates!.Val * 100;
      tt.Fiber = values.Fiber!.Val * 100;
      tt.TotalSugars = values.TotalSugars!.Val * 100;
      tt.Protein = values.Protein!.Val * 100;

      tt.VitaminD = values.VitaminD!.Val * 100;
      tt.Calcium = values.Calcium!.Val * 100;
      tt.Iron = values.Iron!.Val * 100;
      tt.Potassium = values.Potassium!.Val * 100;

      var v = await 
        IceCreamCalculatorOpenAI.OpenAI.FromIngredientAsync(st, st2, tt);

      if (v != null)
      {
        this.res = v;
        fromAI = true;
        // Setting OK closes the dialog, so Apply returns the AI ingredient with fromai true.
        DialogResult = DialogResult.OK;
      }
      else
      {
        // None keeps the dialog open after the error message.
        DialogResult = DialogResult.None;
        MessageBox.Show(
          Translator.NoResultsRetrieved,
          Translator.AIServiceError,
          MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      aiButton.Enabled = true;
      Cursor = Cursors.Default;
    }
  }

  /// <summary>
  /// Converts only the directly entered boxes to per-unit fractions, without derived solids, water
  /// or type values. It returns null when the portion size is zero or negative.
  /// </summary>
  Ingredient? CreateIngredientFromInputs()
  {
    var portionsize = ICEAPI.GetWeight(portionSizeTextBox.Text);

    if (portionsize <= 0) return null;

    var k = 1 / portionsize;

    return new Ingredient()
      {
        Energy = { Val = ICEAPI.GetWeight(energyTextBox.Text) * k },
        TotalFat = { Val = ICEAPI.GetWeight(totalFatTextBox.Text) * k },
        SaturatedFat = { Val = ICEAPI.GetWeight(saturatedFatTextBox.Text) * k },
        TransFat = { Val = ICEAPI.GetWeight(transFatTextBox.Text) * k },
        Cholesterol = { Val = ICEAPI.GetWeight(cholesterolTextBox.Text) * k / 1000 },
        Sodium = { Val = ICEAPI.GetWeight(sodiumTextBox.Text) * k / 1000 },
        Salt = { Val = ICEAPI.GetWeight(saltTextBox.Text) * k },
        Carbohydrates = { Val = ICEAPI.GetWeight(carbohydratesTextBox.Text) * k },
        Fiber = { Val = ICEAPI.GetWeight(fiberTextBox.Text) * k },
        TotalSugars = { Val = ICEAPI.GetWeight(totalSugarsTextBox.Text) * k },
        AddedSugars = { Val = ICEAPI.GetWeight(addedSugarsTextBox.Text) * k },
        Protein = { Val = ICEAPI.GetWeight(proteinTextBox.Text) * k },

        VitaminD = { Val = ICEAPI.GetWeight(vitaminDTextBox.Text) * k / 1000000 },
        Calcium = { Val = ICEAPI.GetWeight(calciumTextBox.Text) * k / 1000 },
        Iron = { Val = ICEAPI.GetWeight(ironTextBox.Text) * k / 1000 },
        Potassium = { Val = ICEAPI.GetWeight(potassiumTextBox.Text) * k / 1000 },
      };
  }
  

  protected override void Dispose(bool disposing)
  {
    if (disposing && (components != null))
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  /// <summary>
  /// Builds the controls from resources and wires them up. Every numeric box shares
  /// TextBox_Validating. Sodium and salt have their own Validated handlers that keep the pair in
  /// step, the water box uses WaterTextBox_Validated, and every other numeric box uses
  /// TextBox_Validated. The plain type and US carbohydrate buttons start checked.
  /// </summary>
  private void InitializeComponent()
  {
    var res = new ComponentResourceManager(typeof(NutrientForm));
    label10 = new Label();
    label11 = new Label();
    label12 = new Label();
    label13 = new Label();
    label14 = new Label();
    label15 = new Label();
    label16 = new Label();
    label17 = new Label();
    totalFatTextBox = new TextBox();
    proteinTextBox = new TextBox();
    saltTextBox = new TextBox();
    calciumTextBox = new TextBox();
    vitaminDTextBox = new TextBox();
    totalSugarsTextBox = new TextBox();
    potassiumTextBox = new TextBox();
    ironTextBox = new TextBox();
    portionSizeTextBox = new TextBox();
    label20 = new Label();
    label21 = new Label();
    label22 = new Label();
    label23 = new Label();
    label24 = new Label();
    label25 = new Label();
    label26 = new Label();
    label27 = new Label();
    label28 = new Label();
    label29 = new Label();
    okButton = new Button();
    cancelButton = new Button();
    label30 = new Label();
    carbohydratesTextBox = new TextBox();
    label31 = new Label();
    energyTextBox = new TextBox();
    label33 = new Label();
    label34 = new Label();
    label35 = new Label();
    saturatedFatTextBox = new TextBox();
    label36 = new Label();
    label37 = new Label();
    transFatTextBox = new TextBox();
    label38 = new Label();
    label39 = new Label();
    cholesterolTextBox = new TextBox();
    label40 = new Label();
    label41 = new Label();
    sodiumTextBox = new TextBox();
    label42 = new Label();
    label43 = new Label();
    fiberTextBox = new TextBox();
    label44 = new Label();
    label23B = new Label();
    addedSugarsTextBox = new TextBox();
    label19 = new Label();
    label45 = new Label();
    chocolateRadioButton = new RadioButton();
    dairyRadioButton = new RadioButton();
    plainRadioButton = new RadioButton();
    typeGroupBox = new GroupBox();
    dairyHalfLactoseRadioButton = new RadioButton();
    exampleButton = new Button();
    label2 = new Label();
    waterTextBox = new TextBox();
    label5 = new Label();
    solidsGroupBox = new GroupBox();
    label19B = new Label();
    extraSolidsTextBox = new TextBox();
    label46 = new Label();
    label47 = new Label();
    carbohydratesEuTextBox = new TextBox();
    label48 = new Label();
    convertButton = new Button();
    carbsUsRadioButton = new RadioButton();
    carbsEuRadioButton = new RadioButton();
    kilojouleButton = new Button();
    aiButton = new Button();
    typeGroupBox.SuspendLayout();
    solidsGroupBox.SuspendLayout();
    SuspendLayout();
    res.ApplyResources(label10, "label10");
    label10.Name = "label10";
    res.ApplyResources(label11, "label11");
    label11.Name = "label11";
    res.ApplyResources(label12, "label12");
    label12.Name = "label12";
    res.ApplyResources(label13, "label13");
    label13.Name = "label13";
    res.ApplyResources(label14, "label14");
    label14.Name = "label14";
    res.ApplyResources(label15, "label15");
    label15.Name = "label15";
    res.ApplyResources(label16, "label16");
    label16.Name = "label16";
    res.ApplyResources(label17, "label17");
    label17.Name = "label17";
    res.ApplyResources(totalFatTextBox, "textBox13");
    totalFatTextBox.Name = "textBox13";
    totalFatTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    totalFatTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(proteinTextBox, "textBox5");
    proteinTextBox.Name = "textBox5";
    proteinTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    proteinTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(saltTextBox, "gRoneThree");
    saltTextBox.Name = "gRoneThree";
    saltTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    saltTextBox.Validated += new EventHandler(SaltTextBox_Validated);
    res.ApplyResources(calciumTextBox, "gRtwoSix");
    calciumTextBox.Name = "gRtwoSix";
    calciumTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    calciumTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(vitaminDTextBox, "textBox7");
    vitaminDTextBox.Name = "textBox7";
    vitaminDTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    vitaminDTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(totalSugarsTextBox, "textBox12");
    totalSugarsTextBox.Name = "textBox12";
    totalSugarsTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    totalSugarsTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(potassiumTextBox, "textBox8");
    potassiumTextBox.Name = "textBox8";
    potassiumTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    potassiumTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(ironTextBox, "textBox9");
    ironTextBox.Name = "textBox9";
    ironTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    ironTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(portionSizeTextBox, "textBox1");
    portionSizeTextBox.Name = "textBox1";
    portionSizeTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    portionSizeTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(label20, "label20");
    label20.Name = "label20";
    res.ApplyResources(label21, "label21");
    label21.Name = "label21";
    res.ApplyResources(label22, "label22");
    label22.Name = "label22";
    res.ApplyResources(label23, "label23");
    label23.Name = "label23";
    res.ApplyResources(label24, "label24");
    label24.Name = "label24";
    res.ApplyResources(label25, "label25");
    label25.Name = "label25";
    res.ApplyResources(label26, "label26");
    label26.Name = "label26";
    res.ApplyResources(label27, "label27");
    label27.Name = "label27";
    res.ApplyResources(label28, "label28");
    label28.Name = "label28";
    res.ApplyResources(label29, "label29");
    label29.Name = "label29";
    res.ApplyResources(okButton, "OkBTN");
    okButton.DialogResult = DialogResult.OK;
    okButton.Name = "OkBTN";
    okButton.UseVisualStyleBackColor = true;
    okButton.Click += new EventHandler(this.OkButton_Click);
    res.ApplyResources(cancelButton, "CancelBTN");
    cancelButton.DialogResult = DialogResult.Cancel;
    cancelButton.Name = "CancelBTN";
    cancelButton.UseVisualStyleBackColor = true;
    res.ApplyResources(label30, "label30");
    label30.Name = "label30";
    res.ApplyResources(carbohydratesTextBox, "textBox2");
    carbohydratesTextBox.Name = "textBox2";
    carbohydratesTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    carbohydratesTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(label31, "label31");
    label31.Name = "label31";
    res.ApplyResources(energyTextBox, "textBox3");
    energyTextBox.Name = "textBox3";
    energyTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    energyTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(label33, "label33");
    label33.Name = "label33";
    res.ApplyResources(label34, "label34");
    label34.Name = "label34";
    res.ApplyResources(label35, "label35");
    label35.Name = "label35";
    res.ApplyResources(saturatedFatTextBox, "textBox14");
    saturatedFatTextBox.Name = "textBox14";
    saturatedFatTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    saturatedFatTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(label36, "label36");
    label36.Name = "label36";
    res.ApplyResources(label37, "label37");
    label37.Name = "label37";
    res.ApplyResources(transFatTextBox, "textBox15");
    transFatTextBox.Name = "textBox15";
    transFatTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    transFatTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(label38, "label38");
    label38.Name = "label38";
    res.ApplyResources(label39, "label39");
    label39.Name = "label39";
    res.ApplyResources(cholesterolTextBox, "textBox17");
    cholesterolTextBox.Name = "textBox17";
    cholesterolTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    cholesterolTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(label40, "label40");
    label40.Name = "label40";
    res.ApplyResources(label41, "label41");
    label41.Name = "label41";
    res.ApplyResources(sodiumTextBox, "label3");
    sodiumTextBox.Name = "label3";
    sodiumTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    sodiumTextBox.Validated += new EventHandler(this.SodiumTextBox_Validated);
    res.ApplyResources(label42, "label42");
    label42.Name = "label42";
    res.ApplyResources(label43, "label43");
    label43.Name = "label43";
    res.ApplyResources(fiberTextBox, "textBox19");
    fiberTextBox.Name = "textBox19";
    fiberTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    fiberTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(label44, "label44");
    label44.Name = "label44";
    res.ApplyResources(label23B, "label23B");
    label23B.Name = "label23";
    res.ApplyResources(addedSugarsTextBox, "textBox23");
    addedSugarsTextBox.Name = "textBox23";
    addedSugarsTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    addedSugarsTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(label19, "label19");
    label19.Name = "label19";
    res.ApplyResources(label45, "label45");
    label45.Name = "label45";
    res.ApplyResources(chocolateRadioButton, "radioButton3");
    chocolateRadioButton.Name = "radioButton3";
    chocolateRadioButton.UseVisualStyleBackColor = true;
    chocolateRadioButton.CheckedChanged += new EventHandler(this.TypeRadioButton_CheckedChanged);
    res.ApplyResources(dairyRadioButton, "radioButton2");
    dairyRadioButton.Name = "radioButton2";
    dairyRadioButton.UseVisualStyleBackColor = true;
    dairyRadioButton.CheckedChanged += new EventHandler(this.TypeRadioButton_CheckedChanged);
    res.ApplyResources(plainRadioButton, "radioButton1");
    plainRadioButton.Checked = true;
    plainRadioButton.Name = "radioButton1";
    plainRadioButton.TabStop = true;
    plainRadioButton.UseVisualStyleBackColor = true;
    plainRadioButton.CheckedChanged += new EventHandler(this.TypeRadioButton_CheckedChanged);
    typeGroupBox.Controls.Add(dairyHalfLactoseRadioButton);
    typeGroupBox.Controls.Add(plainRadioButton);
    typeGroupBox.Controls.Add(dairyRadioButton);
    typeGroupBox.Controls.Add(chocolateRadioButton);
    res.ApplyResources(typeGroupBox, "groupBox1");
    typeGroupBox.Name = "groupBox1";
    typeGroupBox.TabStop = false;
    res.ApplyResources(dairyHalfLactoseRadioButton, "radioButton4");
    dairyHalfLactoseRadioButton.Name = "radioButton4";
    dairyHalfLactoseRadioButton.TabStop = true;
    dairyHalfLactoseRadioButton.UseVisualStyleBackColor = true;
    dairyHalfLactoseRadioButton.CheckedChanged += new EventHandler(this.TypeRadioButton_CheckedChanged);
    res.ApplyResources(exampleButton, "button1");
    exampleButton.Name = "button1";
    exampleButton.UseVisualStyleBackColor = true;
    exampleButton.Click += new EventHandler(this.ExampleButton_Click);
    res.ApplyResources(label2, "label2");
    label2.Name = "label2";
    waterTextBox.BackColor = SystemColors.Control;
    res.ApplyResources(waterTextBox, "textBox4");
    waterTextBox.Name = "textBox4";
    waterTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    waterTextBox.Validated += new EventHandler(this.WaterTextBox_Validated);
    res.ApplyResources(label5, "label5");
    label5.Name = "label5";
    solidsGroupBox.Controls.Add(label19B);
    solidsGroupBox.Controls.Add(extraSolidsTextBox);
    solidsGroupBox.Controls.Add(label46);
    solidsGroupBox.Controls.Add(waterTextBox);
    solidsGroupBox.Controls.Add(label2);
    solidsGroupBox.Controls.Add(label5);
    res.ApplyResources(solidsGroupBox, "groupBox2");
    solidsGroupBox.Name = "groupBox2";
    solidsGroupBox.TabStop = false;
    res.ApplyResources(label19B, "label19B");
    label19B.Name = "label19";
    res.ApplyResources(extraSolidsTextBox, "textBox6");
    extraSolidsTextBox.Name = "textBox6";
    extraSolidsTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    extraSolidsTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(label46, "label46");
    label46.Name = "label46";
    res.ApplyResources(label47, "label47");
    label47.Name = "label47";
    res.ApplyResources(carbohydratesEuTextBox, "textBox24");
    carbohydratesEuTextBox.Name = "textBox24";
    carbohydratesEuTextBox.Validating += new CancelEventHandler(this.TextBox_Validating);
    carbohydratesEuTextBox.Validated += new EventHandler(this.TextBox_Validated);
    res.ApplyResources(label48, "label48");
    label48.Name = "label48";
    res.ApplyResources(convertButton, "h3_btn");
    convertButton.Name = "h3_btn";
    convertButton.UseVisualStyleBackColor = true;
    convertButton.Click += new EventHandler(this.ConvertButton_Click);
    res.ApplyResources(carbsUsRadioButton, "radioButton_OC");
    carbsUsRadioButton.Checked = true;
    carbsUsRadioButton.Name = "radioButton_OC";
    carbsUsRadioButton.TabStop = true;
    carbsUsRadioButton.UseVisualStyleBackColor = true;
    carbsUsRadioButton.CheckedChanged += new EventHandler(CarbsUsRadioButton_CheckedChanged);
    res.ApplyResources(carbsEuRadioButton, "radioButton_US");
    carbsEuRadioButton.Name = "radioButton_US";
    carbsEuRadioButton.UseVisualStyleBackColor = true;
    res.ApplyResources(kilojouleButton, "gW7gvvG3TYqRfr");
    kilojouleButton.Name = "gW7gvvG3TYqRfr";
    kilojouleButton.UseVisualStyleBackColor = true;
    kilojouleButton.Click += new EventHandler(this.KilojouleButton_Click);
    res.ApplyResources(aiButton, "gxj6MmVspc");
    aiButton.Name = "gxj6MmVspc";
    aiButton.UseVisualStyleBackColor = true;
    aiButton.Click += new EventHandler(this.AiButton_Click);
    AcceptButton = okButton;
    res.ApplyResources(this, "$this");
    AutoScaleMode = AutoScaleMode.Font;
    CancelButton = cancelButton;
    Controls.Add(aiButton);
    Controls.Add(kilojouleButton);
    Controls.Add(carbsEuRadioButton);
    Controls.Add(carbsUsRadioButton);
    Controls.Add(convertButton);
    Controls.Add(label47);
    Controls.Add(carbohydratesEuTextBox);
    Controls.Add(label48);
    Controls.Add(solidsGroupBox);
    Controls.Add(exampleButton);
    Controls.Add(typeGroupBox);
    Controls.Add(label45);
    Controls.Add(label23B);
    Controls.Add(addedSugarsTextBox);
    Controls.Add(label19);
    Controls.Add(label43);
    Controls.Add(fiberTextBox);
    Controls.Add(label44);
    Controls.Add(label41);
    Controls.Add(sodiumTextBox);
    Controls.Add(label42);
    Controls.Add(label39);
    Controls.Add(cholesterolTextBox);
    Controls.Add(label40);
    Controls.Add(label37);
    Controls.Add(transFatTextBox);
    Controls.Add(label38);
    Controls.Add(label35);
    Controls.Add(saturatedFatTextBox);
    Controls.Add(label36);
    Controls.Add(label34);
    Controls.Add(energyTextBox);
    Controls.Add(label33);
    Controls.Add(label30);
    Controls.Add(carbohydratesTextBox);
    Controls.Add(label31);
    Controls.Add(cancelButton);
    Controls.Add(okButton);
    Controls.Add(label27);
    Controls.Add(label28);
    Controls.Add(label29);
    Controls.Add(label24);
    Controls.Add(label25);
    Controls.Add(label26);
    Controls.Add(label23);
    Controls.Add(label22);
    Controls.Add(label21);
    Controls.Add(portionSizeTextBox);
    Controls.Add(label20);
    Controls.Add(potassiumTextBox);
    Controls.Add(ironTextBox);
    Controls.Add(calciumTextBox);
    Controls.Add(vitaminDTextBox);
    Controls.Add(totalSugarsTextBox);
    Controls.Add(saltTextBox);
    Controls.Add(proteinTextBox);
    Controls.Add(totalFatTextBox);
    Controls.Add(label13);
    Controls.Add(label14);
    Controls.Add(label15);
    Controls.Add(label16);
    Controls.Add(label17);
    Controls.Add(label12);
    Controls.Add(label11);
    Controls.Add(label10);
    FormBorderStyle = FormBorderStyle.FixedDialog;
    HelpButton = true;
    MaximizeBox = false;
    MinimizeBox = false;
    Name = "NutrientForm";
    ShowIcon = false;
    ShowInTaskbar = false;
    HelpButtonClicked += new CancelEventHandler(this.NutrientForm_HelpButtonClicked);
    FormClosing += new FormClosingEventHandler(this.NutrientForm_FormClosing);
    Load += new EventHandler(this.NutrientForm_Load);
    typeGroupBox.ResumeLayout(false);
    typeGroupBox.PerformLayout();
    solidsGroupBox.ResumeLayout(false);
    solidsGroupBox.PerformLayout();
    ResumeLayout(false);
    PerformLayout();
  }
}
