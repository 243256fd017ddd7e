using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IceCreamCalculator;
using Xunit;
using static Dialogs;

// The nutrition jobs through the program's own forms: nutrients table, daily values, nutrient balance, label.
public class NutritionJobTests
{
    /// <summary>
    /// Takes nutrient values as fractions of the weight. Milk at 600 g with fat 0.035 gives 21 g of
    /// fat, and cream at 250 g with 0.35 gives 87.5 g, so the mix has 108.5 g in 1000 g.
    /// </summary>
    static Ingredient I(string name, double w, double fat, double sugars, double protein)
    {
        var i = new Ingredient { Name = name, Weight = w };
        i.TotalFat.Val = fat;
        // Sugars are also stored as carbohydrates.
        i.TotalSugars.Val = i.Carbohydrates.Val = sugars;
        i.Protein.Val = protein;
        // Energy comes from CalcKCAL, called only after fat, sugars and protein are set.
        i.Energy.Val = i.CalcKCAL();
        return i;
    }

    // 1000 g: fat 10.85 g, sugars 17.88 g, protein 2.04 g per 100 g
    static Recipe Mix()
    {
        var r = new Recipe { Name = "Vanilla" };
        r.Ingredients.AddRange(new[] { I("Whole milk", 600, 0.035, 0.048, 0.034), I("Cream", 250, 0.35, 0, 0), I("Sugar", 150, 0, 1, 0) });
        return r;
    }

    /// <summary>
    /// Finds a non-public instance method by name alone, so an overloaded name would make GetMethod
    /// throw.
    /// </summary>
    static object Call(object o, string name, params object[] a) => o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, a);

    [Fact]
    public void NutrientsTable_ShowsAServingOfTheThreeIngredients()
    {
        // This static setting is shared by every test. At 200 g per serving, fat is 10.85 × 2 =
        // 21.70 g, sugars 35.76 g and protein 4.08 g.
        ICCForm.NutrientsPer = 200;
        using (var f = new NutrientsForm(Mix(), true))
        {
            f.Show();
            Assert.Equal("21.70 g", F<Label>(f, "_labelValueFatg").Text);
            Assert.Equal("35.76 g", F<Label>(f, "_labelSugarValueg").Text);
            Assert.Equal("4.08 g", F<Label>(f, "_labelProtValueg").Text);
            Assert.Contains("Whole milk, Cream", F<TextBox>(f, "_textNutrientMain").Text);
        }
    }

    [Fact]
    public void DailyValues_PercentagesFollowTheAppliedSettings()
    {
        ICCForm.NutrientsPer = 100;
        using (var dv = new DailyValueForm())
        {
            dv.Show();
            F<TextBox>(dv, "edtTotalFatDV").Text = "50";
            // A protein value that is no number must leave that percentage label empty.
            F<TextBox>(dv, "edtProteinDV").Text = "N/A";
            // The apply handler is called with a null sender, and its values are written into
            // static ICCForm fields.
            Call(dv, "btnApply_Click", null, EventArgs.Empty);
        }
        Assert.Equal(50, ICCForm.DVTotalFat);
        using (var f = new NutrientsForm(Mix(), true))
        {
            f.Show();
            Assert.StartsWith("22", F<Label>(f, "_labelValueFatp").Text);   // 21.7 % of 50 g
            Assert.Equal("", F<Label>(f, "_labelProtVp").Text);
        }
        // Puts back the static daily values so that later tests start from them.
        ICCForm.DVTotalFat = 78;
        ICCForm.DVProtein = 50;
    }

    [Fact]
    public void NutrientBalance_ChartNamesTheRecipesDataRows()
    {
        if (ICCForm.VolumeUnits.Count == 0)
            ICCForm.VolumeUnits.Add(new System.Collections.Generic.KeyValuePair<string, double>("l", 1)); // as the main window sets them
        var mix = Mix().AsIngredient();
        using (var f = new NutrientBalanceForm(mix))
        {
            f.Show();
            // Gives each run a name of its own.
            F<TextBox>(f, "txtName").Text = "Vanilla balance " + Guid.NewGuid().ToString("N");
            Call(f, "OnCalculate", null, EventArgs.Empty);
            // A fresh copy of the mix is used as the reference, so each chart item's DataName must
            // be one of its keys.
            var data = Mix().GetDataDict(false);
            Assert.NotEmpty(f.chart.Items);
            Assert.All(f.chart.Items, d => Assert.True(data.ContainsKey(d.DataName), d.DataName));
            // The item found by baa.bgt.hK() must have a Min to Max range that holds the recipe's
            // own value under that key.
            var fat = f.chart.Items.First(d => d.DataName == baa.bgt.hK());
            Assert.InRange(data[baa.bgt.hK()].V, fat.Min, fat.Max);
        }
    }

    [Fact]
    public void NutrientBalance_RefusesAnEmptyOrNonNumericEntry()
    {
        using (var f = new NutrientBalanceForm(Mix().AsIngredient()))
        {
            var box = F<TextBox>(f, "txtTotalFat");
            // An empty entry, a non-numeric entry and a negative entry must each cancel
            // validation.
            foreach (var text in new[] { "", "abc", "-1" })
            {
                box.Text = text;
                var e = new CancelEventArgs();
                Call(f, "OnTextBoxValidating", box, e);
                Assert.True(e.Cancel, text);
            }
        }
    }

    [Fact]
    public void LabelSettings_TakeAnEmptyBestBeforeAsNone()
    {
        // A non-zero start value makes the change to 0 visible.
        LabelForm.BestBefore = 5;
        using (var f = new LabelSettingsForm())
        {
            f.Show();
            F<TextBox>(f, "bestBeforeTextBox").Text = "";
            Call(f, "okButton_Click", null, EventArgs.Empty);
        }
        Assert.Equal(0, LabelForm.BestBefore);
    }

    [Fact]
    public void Label_RendersForEuAndUsAndPrintsToAFile()
    {
        var r = Mix();
        // The barcode and QR code are given so that they are drawn too.
        r.Barcode = "5701234567899";
        r.QR = "https://icecream.example/vanilla";
        // The three paths share one Guid and differ only in the part that replaces "-eu-".
        string eu = Path.Combine(Path.GetTempPath(), "label-eu-" + Guid.NewGuid().ToString("N") + ".png"), us = eu.Replace("-eu-", "-us-"),
            other = eu.Replace("-eu-", "-fat-");
        using (var f = new LabelForm(r))
        {
            var country = F<ComboBox>(f, "countryComboBox");
            country.SelectedItem = NutrientLabelCountry.EU;
            f.SaveImage(eu);
            country.SelectedItem = NutrientLabelCountry.US;
            f.SaveImage(us);
        }
        // Cream goes from 250 g to 400 g, and a new form is opened on the changed recipe.
        r.Ingredients[1].Weight = 400;
        using (var f = new LabelForm(r))
        {
            F<ComboBox>(f, "countryComboBox").SelectedItem = NutrientLabelCountry.EU;
            f.SaveImage(other);
        }
        using (Bitmap a = new Bitmap(eu), b = new Bitmap(us), c = new Bitmap(other))
        {
            Assert.Equal(new Size(400, 600), a.Size);
            // At least 2000 pixels must be dark, so the label is not blank.
            Assert.True(Dark(a) > 2000);
            Assert.True(Differ(a, b) > 500);   // another table
            Assert.True(Differ(a, c) > 20);    // other values
        }
        foreach (var p in new[] { eu, us, other }) File.Delete(p);
    }

    /// <summary>
    /// Walks every pixel by one index: x = k % width and y = k / width, so with width 400, k = 401
    /// is (1, 1).
    /// </summary>
    static int Dark(Bitmap b) => Enumerable.Range(0, b.Width * b.Height).Count(k => b.GetPixel(k % b.Width, k / b.Width).GetBrightness() < 0.5f);
    /// <summary>
    /// Uses a's width and height for both bitmaps, so b must be at least as large.
    /// </summary>
    static int Differ(Bitmap a, Bitmap b) => Enumerable.Range(0, a.Width * a.Height).Count(k => a.GetPixel(k % a.Width, k / a.Width) != b.GetPixel(k % a.Width, k / a.Width));
}
