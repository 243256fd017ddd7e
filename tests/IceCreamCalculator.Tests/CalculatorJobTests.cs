/*
 * Drives the calculator dialogs (overrun, freezing curve, mix temperature, evaporation, stabilizer
 * ratio, Pearson square, milk and cream choice, the recipe wizard and heat transfer) against
 * recipes built from a temporary data folder seeded with StandardIngredients.ice. Every helper
 * that needs ingredients goes through Setup, which builds that folder once and rebuilds it only
 * when the database file has changed or no ingredients are loaded. Private handlers are invoked by
 * reflection through Call, and private controls are read through Dialogs.F. Modal dialogs opened
 * by the static Apply methods are answered by Dialogs.WhenShown timers, which must be armed before
 * Apply is called.
 */
using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IceCreamCalculator;
using Xunit;
using static Dialogs;

// The calculator jobs through the program's own forms, on a data folder started from the shipped ingredient list.
public class CalculatorJobTests
{
    /// <summary>
    /// The database path the last Setup produced; null until the first Setup. It is compared with
    /// ICCForm.DatabaseFile, so a switch of that static elsewhere, as IngredientJobTests.Window
    /// makes, forces a fresh data folder.
    /// </summary>
    static string db;

    static void Setup()
    {
        // The current data is reused only while it is the database Setup made and it still holds
        // ingredients.
        if (db != null && ICCForm.DatabaseFile == db && global::A.DataStore.IngredientsById.Count > 0)
            return;
        // A GUID-named folder under the temp path, so two setups never share files.
        string dir = Path.Combine(Path.GetTempPath(), "icc-calc-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // The ingredient list is copied from the test output folder, and File.Copy throws if it is
        // not there.
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StandardIngredients.ice"), Path.Combine(dir, "StandardIngredients.ice"));
        ICEAPI.DataFolder = dir;
        // DatabaseFile is emptied before Load and read back into db afterwards, so later Setup
        // calls compare against whatever it holds once Load has run.
        ICCForm.DatabaseFile = "";
        global::A.DataStore.Load();
        db = ICCForm.DatabaseFile;
        // The unit is added only when the list is empty, so repeated setups do not duplicate the
        // litre entry.
        if (ICCForm.VolumeUnits.Count == 0)
            ICCForm.VolumeUnits.Add(new System.Collections.Generic.KeyValuePair<string, double>("l", 1)); // as the main window sets them
    }

    /// <summary>
    /// Runs Setup, then builds a new Ingredient from the first stored one whose Name starts with
    /// the given prefix, with Weight set to w. First throws when no name matches, and prefix
    /// matching takes whichever match comes first.
    /// </summary>
    static Ingredient I(string name, double w)
    {
        Setup();
        return new Ingredient(global::A.DataStore.IngredientsById.Values.First(x => x.Name.StartsWith(name))) { Weight = w };
    }

    /// <summary>
    /// A vanilla base of 600 + 250 + 30 + 120 + 30 + 4 = 1034 g. Calc runs before returning, so
    /// forms and asserts see computed figures such as FP and FreezingCurve.
    /// </summary>
    static Recipe Mix()
    {
        var r = new Recipe { Name = "Vanilla" };
        r.Ingredients.AddRange(new[] { I("Whole milk", 600), I("Cream", 250), I("Skim milk powder", 30), I("Sucrose", 120), I("Dextrose", 30), I("Stabilizer", 4) });
        r.Calc();
        return r;
    }

    /// <summary>
    /// Invokes a private instance method by name alone. GetMethod throws AmbiguousMatchException if
    /// the name is overloaded, and exceptions from the handler arrive wrapped in
    /// TargetInvocationException.
    /// </summary>
    static object Call(object o, string name, params object[] a) => o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, a);
    /// <summary>
    /// Reads a result box with invariant culture after stripping trailing percent signs, e.g.
    /// "40.00%" gives 40.
    /// </summary>
    static double D(string s) => double.Parse(s.TrimEnd('%'), CultureInfo.InvariantCulture);

    /// <summary>
    /// Raises a Validating handler directly, as if focus had left the box holding text, and checks
    /// Cancel, which is how WinForms refuses a value.
    /// </summary>
    static void Validate(TextBox box, string text, string handler, Form f, bool refused)
    {
        box.Text = text;
        var e = new CancelEventArgs();
        Call(f, handler, box, e);
        Assert.Equal(refused, e.Cancel);
    }

    [Fact]
    public void Overrun_FromTheWeightOfACupOfMixAndOfIceCream()
    {
        using (var f = new OverrunForm(Mix()))
        {
            // For one cup, overrun is (mix weight − ice cream weight) / ice cream weight: (150 −
            // 100) / 100 = 50%, shown to two decimals.
            F<TextBox>(f, "mixWeightTextBox").Text = "150";
            F<TextBox>(f, "iceCreamWeightTextBox").Text = "100";
            // Calculate is invoked by reflection once both boxes hold their text.
            Call(f, "Calculate");
            Assert.Equal("50.00%", F<Label>(f, "weightOverrunLabel").Text);
        }
    }

    [Fact]
    public void Overrun_AWeightThatIsNoNumberIsRefused()
    {
        using (var f = new OverrunForm(Mix()))
            Validate(F<TextBox>(f, "mixWeightTextBox"), "abc", "ValueTextBox_Validating", f, true);
    }

    [Fact]
    public void FreezingCurve_ShowsTheFrozenWaterTheRecipeComputesAtEachTemperature()
    {
        var r = Mix();
        using (var f = new FreezingCurveForm(r, null))
        {
            // The test expects the eighth list row to hold FP − 5, with temperature and frozen
            // percent both rounded to whole numbers. For example, an FP of −2.6 gives t = −7.6,
            // shown as "-8".
            double t = r.FP - 5;
            Assert.StartsWith(t.ToString("0") + " : " + r.FreezingCurve.Get(t).ToString("0") + "% : ", F<ListBox>(f, "listBox").Items[7].ToString());
            // The series maps frozen water percent (x) to temperature (y), so its point at x = 50
            // must match the inverted curve at 50%, to six places.
            var curve = F<System.Windows.Forms.DataVisualization.Charting.Chart>(f, "chart").Series["FreezingCurveIceCream"].Points;
            Assert.Equal(r.FreezingCurve.Invert().Get(50), curve.First(p => p.XValue == 50).YValues[0], 6);
            // Colder means more ice: the frozen share at −20 exceeds the share at −10.
            Assert.True(r.FreezingCurve.Get(-20) > r.FreezingCurve.Get(-10));
        }
    }

    [Fact]
    public void FreezingCurve_AFrozenWaterShareThatIsNoNumberIsRefused()
    {
        using (var f = new FreezingCurveForm(Mix(), null))
            Validate(F<TextBox>(f, "iceCreamTextBox"), "cold", "iceCreamTextBox_Validating", f, true);
    }

    [Fact]
    public void MixTemperature_TwoEqualMixesMeetHalfWay()
    {
        // Celsius is a static that other tests change, so it is set before the form reads
        // temperatures.
        ICCForm.Celsius = true;
        using (var f = new MixTemperatureForm(new[] { I("Whole milk", 500) }.ToList(), new[] { I("Whole milk", 500) }.ToList()))
        {
            F<TextBox>(f, "m_T1").Text = "20";
            F<TextBox>(f, "m_T2").Text = "60";
            Call(f, "Calculate");
            // Equal masses of the same ingredient at 20 and 60 degrees settle at their mean, 40.
            Assert.Equal(40, D(F<TextBox>(f, "m_Result").Text), 6);
        }
    }

    [Fact]
    public void MixTemperature_ACocoaMixBelowItsMeltingPointJustMixes()
    {
        ICCForm.Celsius = true;
        using (var f = new MixTemperatureForm(new[] { I("Cocoa powder", 100) }.ToList(), new[] { I("Whole milk", 500) }.ToList()))
        {
            F<TextBox>(f, "m_T1").Text = "20";
            F<TextBox>(f, "m_T2").Text = "25";
            Call(f, "Calculate");
            // Cocoa at 20 and milk at 25 with no phase change in between, so the result must lie
            // between the two starting temperatures.
            Assert.InRange(D(F<TextBox>(f, "m_Result").Text), 20, 25);
        }
    }

    [Fact]
    public void Evaporation_TheWeightAfterCookingSetsTheRecipesEvaporation()
    {
        var r = Mix();
        // The timer is armed before Apply shows the modal dialog. Inside the dialog, a final
        // weight of 90% of the recipe is entered and OK is clicked.
        WhenShown<EvaporationForm>(f =>
        {
            F<TextBox>(f, "finalWeightBox").Text = (r.Weight() * 0.9).ToString(CultureInfo.InvariantCulture);
            f.AcceptButton.PerformClick();
        });
        Assert.True(EvaporationForm.Apply(r));
        // Losing 10% of the weight (1034 g to 930.6 g) is stored as an Evaporation of 0.1.
        Assert.Equal(0.1, r.Evaporation, 6);
    }

    [Fact]
    public void EvaporateIngredient_LeavesAllButWaterRicherPerGram()
    {
        var milk = I("Whole milk", 1000);
        // Removing 20% of 1000 g of milk as water leaves 800 g, and every non-water share rises by
        // 1/0.8. For example, a fat share of 0.035 becomes 0.04375.
        var boiled = EvapIngredientForm.Evaporate(milk, 0.2);
        Assert.Equal(milk.MilkFat.Val / 0.8, boiled.MilkFat.Val, 6);
        Assert.Equal(800, boiled.Weight, 6);
        // The evaporated ingredient is stored in the data store under an ID of its own, different
        // from the milk's.
        Assert.True(global::A.DataStore.IngredientsById.ContainsKey(boiled.ID) && boiled.ID != milk.ID);
    }

    [Fact]
    public void Stabilizers_AGivenTotalScalesTheStabilizingIngredientsOfTheRecipe()
    {
        var r = Mix();
        WhenShown<StabilizerRatioForm>(f =>
        {
            F<TextBox>(f, "textFull").Text = "6";
            // Setting Text raises no validation without a focus change, so the Validated handler
            // is called by hand.
            Call(f, "textFull_Validated", f, EventArgs.Empty);
            F<Button>(f, "btOk").PerformClick();
        });
        Assert.True(StabilizerRatioForm.Apply(r));
        r.Calc();
        // After Apply and Calc, the stabilizer weights of all ingredients, summed, must equal the
        // 6 g entered once both are rounded to one decimal.
        Assert.Equal(6, r.Ingredients.Sum(i => i.Stabilizers.WVal), 1);
    }

    [Fact]
    public void PearsonSquare_AnotherMilkKeepsTheFatAndWeightOfMilkAndCream()
    {
        var r = Mix();
        Ingredient milk = r.Ingredients[0], cream = r.Ingredients[1];
        // The totals that must survive the swap: 850 g, and the grams of milk fat, which is each
        // weight times its fat share, summed over milk and cream.
        double weight = milk.Weight + cream.Weight, fat = milk.Weight * milk.MilkFat.Val + cream.Weight * cream.MilkFat.Val;
        WhenShown<ParsonSquareForm>(f =>
        {
            var box = F<ComboBox>(f, "cbx_milk");
            // FindIndex gives −1 when no item starts with the text, which leaves the combo box
            // with no selection.
            box.SelectedIndex = box.Items.Cast<string>().ToList().FindIndex(s => s.StartsWith("Skim milk 0.1%"));
            F<Button>(f, "button2").PerformClick();
        });
        // Apply puts the skim milk in the milk's slot and keeps cream in the second slot, with new
        // weights.
        Assert.True(ParsonSquareForm.Apply(r, milk, cream));
        Ingredient skim = r.Ingredients[0], cream2 = r.Ingredients[1];
        Assert.StartsWith("Skim milk 0.1%", skim.Name);
        Assert.Equal(weight, skim.Weight + cream2.Weight, 1);   // the form hands the weights on as shown, to 0.01 g
        Assert.Equal(fat, skim.Weight * skim.MilkFat.Val + cream2.Weight * cream2.MilkFat.Val, 1);
    }

    [Fact]
    public void MilkCream_OneIngredientAsBothMilkAndCreamIsDeclined()
    {
        var r = Mix();
        WhenShown<MilkCreamSelectorForm>(f =>
        {
            // Setting cream to the milk's index names one ingredient for both roles.
            F<ComboBox>(f, "creamBox").SelectedIndex = F<ComboBox>(f, "milkBox").SelectedIndex;
            f.AcceptButton.PerformClick();
        });
        // A declined choice returns false and leaves milk null.
        Assert.False(MilkCreamSelectorForm.Apply(r, out var milk, out var cream));
        Assert.Null(milk);
    }

    // the ingredients the user chose for the wizard before (what it saves in its TAG table when it closes)
    static Wizard2Form Wizard()
    {
        // Seeds TAG with twelve ingredients found by name prefix and ranked 0 to 11, so the wizard
        // starts from a fixed set of picks. INSERT OR REPLACE replaces any row that conflicts on a
        // unique key when the database is reused.
        Setup();
        // Opens a separate connection to the database file Setup loaded.
        using (var con = new SQLiteConnection("Data Source=" + ICCForm.DatabaseFile))
        {
            con.Open();
            var c = con.CreateCommand();
            int v = 0;
            foreach (var n in new[] { "Whole milk", "Water", "Cream", "Cocoa", "Dextrose", "Glucose", "Skim milk 0", "Sucrose", "Skim milk powder", "Egg yolk", "Stabilizer", "Emulsifier" })
            {
                // The SQL is built from the integer ID and the counter. For example, the third
                // prefix, "Cream", is stored with Value 2.
                c.CommandText = "INSERT OR REPLACE INTO TAG(IngredientID, Value) VALUES(" + global::A.DataStore.IngredientsById.Values.First(x => x.Name.StartsWith(n)).ID + "," + v++ + ")";
                c.ExecuteNonQuery();
            }
        }
        var w = new Wizard2Form();
        // The form is never displayed, so its Shown handler is invoked by hand to load the
        // choices.
        Call(w, "Wizard2Form_Shown", w, EventArgs.Empty);
        F<RadioButton>(w, "standardRadioButton").Checked = true;
        return w;
    }

    [Fact]
    public void Wizard_ProposesAGelatoWithinItsTarget()
    {
        using (var w = Wizard())
        {
            var flavor = F<ComboBox>(w, "flavorComboBox");
            // The first WizRecipe whose Count is 0 becomes the flavour.
            flavor.SelectedItem = flavor.Items.Cast<WizRecipe>().First(x => x.Count == 0);
            Call(w, "CreateButton_Click", w, EventArgs.Empty);
            Assert.Equal(DialogResult.OK, w.DialogResult);
            // The proposal must weigh 1000 g, to three places, and keep MSNF between 5 and 9.
            Assert.Equal(1000, w.result.Weight(), 3);
            Assert.InRange(w.result.GetDataDict(false)["MSNF"].V, 5, 9);
            Assert.Equal(7, w.result.Ingredients.Count);   // milk, cream, milk powder, two sugars, emulsifier, stabilizer
        }
    }

    // the data folder's Formulas.ini (read as the main window reads it on start) defines each figure the wizard aims at:
    // its ice cream meets most of its targets
    [Fact]
    public void Wizard_TheShippedFormulasLetAnIceCreamMeetItsTargets()
    {
        // Each section of the shipped Formulas.ini becomes a Formula named after it, with its text
        // read under the key baa.bgt.MB() returns and the fixed arguments 2, "" and "".
        using (var ini = new IniFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Formulas.ini")))
            foreach (string s in ini.Sections)
                ICCForm.Formulas.Add(new Formula(s, ini.ReadString(s, baa.bgt.MB(), ""), 2, "", ""));
        // The finally block empties the static formula list, so later tests do not inherit these
        // formulas.
        try
        {
            using (var w = Wizard())
            {
                F<RadioButton>(w, "iceCreamRadioButton").Checked = true;
                var flavor = F<ComboBox>(w, "flavorComboBox");
                flavor.SelectedItem = flavor.Items.Cast<WizRecipe>().First(x => x.Count == 0);
                Call(w, "CreateButton_Click", w, EventArgs.Empty);
                var data = w.result.GetDataDict(false);
                // targets is a private dictionary keyed by figure name, and its values carry
                // public Min and Max fields, which bound reads by reflection.
                var targets = F<System.Collections.IDictionary>(w, "targets");
                Func<object, string, double> bound = (c, f) => (double)c.GetType().GetField(f).GetValue(c);
                // Every target must have a matching figure before the count below indexes data by
                // each key.
                Assert.All(targets.Keys.Cast<string>(), k => Assert.True(data.ContainsKey(k), k));
                // A target is met when the figure lies within Min and Max, both inclusive. At
                // least 7 must be met, and a failure reports the count, e.g. "6 of 10".
                int met = targets.Keys.Cast<string>().Count(k => data[k].V >= bound(targets[k], "Min") && data[k].V <= bound(targets[k], "Max"));
                Assert.True(met >= 7, met + " of " + targets.Count);
            }
        }
        finally
        {
            ICCForm.Formulas.Clear();
        }
    }

    [Fact]
    public void Wizard_DoesNothingWithoutAFlavour()
    {
        using (var w = Wizard())
        {
            // With no flavour selected, the create handler must leave result null.
            F<ComboBox>(w, "flavorComboBox").SelectedIndex = -1;
            Call(w, "CreateButton_Click", w, EventArgs.Empty);
            Assert.Null(w.result);
        }
    }

    /// <summary>
    /// Shows the form so its handlers can run, picks the first grid option and sets the room
    /// temperature. The caller disposes the form.
    /// </summary>
    static HeatTransferForm HeatTransfer(string room)
    {
        var f = new HeatTransferForm(Mix());
        f.Show();
        F<ComboBox>(f, "gridCombo").SelectedIndex = 0;
        F<TextBox>(f, "roomTempBox").Text = room;
        return f;
    }

    [Fact]
    public void HeatTransfer_ARunDrawsTheTemperatureFieldAndItsTimeCurve()
    {
        using (var f = HeatTransfer("-20"))
        {
            Call(f, "button1_Click", f, EventArgs.Empty);
            var grid = F<VoxelRenderer.VoxelPanel>(f, "heatTransferViewer").Grid;
            // After a run at −20, no voxel holding ice cream is warmer than 5 degrees (1e-6
            // tolerance).
            Assert.True(grid.Voxels.Where(v => v.VolumeFraction > 0).Max(v => v.Temperature) <= 5 + 1e-6);
            var max = F<System.Windows.Forms.DataVisualization.Charting.Chart>(f, "chart1").Series[0].Points;
            Assert.True(max.Count > 2);
            // The curve starts at 10. The pairs built by Zip check that each later point has a
            // larger x and a maximum no higher than the one before it.
            Assert.Equal(10, max.First().YValues[0], 3);
            Assert.True(max.Zip(max.Skip(1), (a, b) => b.XValue > a.XValue && b.YValues[0] <= a.YValues[0] + 1e-6).All(x => x));
        }
    }

    // the air of the overrun lowers the ice cream's density (twice the volume at 100% overrun)
    [Fact]
    public void HeatTransfer_TheAirOfTheOverrunLowersTheDensity()
    {
        var r = Mix();
        r.Overrun = 25;
        // Density at −10 falls as 1/(1 + overrun), so d100 / d25 = 1.25 / 2 = 0.625, to three
        // places.
        double d25 = new IceCreamRecipe(r).CalculateDensity(-10);
        r.Overrun = 100;
        double d100 = new IceCreamRecipe(r).CalculateDensity(-10);
        Assert.Equal(1.25 / 2, d100 / d25, 3);
    }

    [Fact]
    public void HeatTransfer_ARoomWarmerThanTheTargetIsRefused()
    {
        using (var f = HeatTransfer("20"))
        {
            bool told = false;
            // The click handler blocks in a message box's modal loop, so a timer polls the open
            // forms for it, records that it appeared and closes it so the handler can return.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().FullName.Contains("MessageBox"));
                if (box == null) return;
                told = true;
                timer.Stop();
                box.Close();
            };
            timer.Start();
            Call(f, "button1_Click", f, EventArgs.Empty);
            Assert.True(told);
            // The refused run must leave the chart with no points.
            Assert.Empty(F<System.Windows.Forms.DataVisualization.Charting.Chart>(f, "chart1").Series[0].Points);
        }
    }
}
