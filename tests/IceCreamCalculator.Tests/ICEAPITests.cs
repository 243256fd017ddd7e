/*
 * Tests the shared helpers in ICEAPI, IniFile and Translator, away from the user's real settings.
 * The constructor points XDG_CONFIG_HOME at a new temp folder and resets DataFolder and the static
 * Celsius and DataSameAsExe flags. Dispose restores the variable, the language and the defaults,
 * then deletes the folder. xUnit builds a new instance for each test, so every test gets its own
 * folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using IceCreamCalculator;
using Xunit;

// the common helpers: settings file, units, formulas, data folder, translation
public class ICEAPITests : IDisposable
{
    /// <summary>
    /// A unique temp folder for each test instance, deleted recursively in Dispose.
    /// </summary>
    readonly string home = Path.Combine(Path.GetTempPath(), "icc-test-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Kept so Dispose can restore it. If it was unset, restoring null removes the variable again.
    /// </summary>
    readonly string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

    public ICEAPITests()
    {
        Directory.CreateDirectory(home);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home); // the user's app-data folder under Mono
        // Null makes the next read of DataFolder work the folder out afresh, as the data folder
        // test relies on.
        ICEAPI.DataFolder = null;
        ICCForm.Celsius = true; // the defaults, whatever an earlier test chose
        ICCForm.DataSameAsExe = false;
    }

    public void Dispose()
    {
        Translator.InitLanguage("");
        ICCForm.Celsius = true;
        ICEAPI.DataFolder = null;
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
        Directory.Delete(home, true);
    }

    [Fact]
    public void SettingWrittenToIniFileIsReadBack()
    {
        string file = Path.Combine(home, "Settings.ini");
        // Values are written through one IniFile and read back through a second one on the same
        // path.
        using (var ini = new IniFile(file))
        {
            ini.Write("Settings", "GlobalOverrun", 32.5);
            ini.Write("Settings", "Celsius", false);
            ini.Write("Info", "Description", "two\nlines");
        }
        using (var ini = new IniFile(file))
        {
            Assert.Equal(32.5, ini.ReadFloat("Settings", "GlobalOverrun", 25));
            Assert.False(ini.ReadBool("Settings", "Celsius", true));
            // A newline inside a value must come back intact.
            Assert.Equal("two\nlines", ini.ReadString("Info", "Description", ""));
            // A missing key returns the given default, here 7.
            Assert.Equal(7, ini.ReadInt("Settings", "Missing", 7));
            // Sections are listed in the order they were written.
            Assert.Equal(new[] { "Settings", "Info" }, ini.Sections);
        }
    }

    [Fact]
    public void TemperatureFollowsTheCelsiusSettingAndTypedWeightIsParsed()
    {
        // −13 °C is −13 × 9/5 + 32 = 8.6 °F, formatted to one decimal with the unit the Celsius
        // flag selects.
        Assert.Equal("-13.0 °C", ICEAPI.CtoFstr(-13));
        ICCForm.Celsius = false;
        Assert.Equal("8.6 °F", ICEAPI.CtoFstr(-13));
        Assert.Equal(-13, ICEAPI.FtoC(ICEAPI.CtoF(-13)), 6);
        // GetWeight skips the space separator and reads the comma as the decimal point, so "1
        // 234,5" gives 1234.5. Formula text is not accepted as a weight.
        Assert.Equal(1234.5, ICEAPI.GetWeight("1 234,5"));
        Assert.False(ICEAPI.GetWeight("Whole milk*0.1", out _));
    }

    [Fact]
    public void FormulaWeightFollowsTheIngredientItNames()
    {
        var r = new Recipe();
        var milk = new Ingredient { Name = "Whole milk", Weight = 1000 };
        // A Calc formula starts with "=" and names other ingredients: 1000 × 0.1 + 5 = 105.
        var sugar = new Ingredient { Name = "Sugar", Calc = "=Whole milk*0.1+5" };
        r.Ingredients.Add(milk);
        r.Ingredients.Add(sugar);
        ICEAPI.UpdateFormulas(r);
        Assert.Equal(105, sugar.Weight, 6);

        sugar.Calc = "=Whole milk + eggs";
        // An unknown name fails: w stays at the current 105, and error holds the unknown token,
        // "eggs".
        Assert.False(ICEAPI.EvaluateFormula(sugar, r, out double w, out string error));
        Assert.Equal(105, w, 6);
        Assert.Equal("eggs", error);
    }

    [Fact]
    public void DataFolderIsTheSettingOrTheDefaultOrTheExeFolderWhenMarked()
    {
        string exe = AppDomain.CurrentDomain.BaseDirectory;
        File.Delete(Path.Combine(exe, "DataFolderIsExeFolder.txt")); // shipped beside the program, not beside the tests (their build leaves it out)
        ICEAPI.DataFolder = null;
        // With no setting, the data folder lies under the temp XDG_CONFIG_HOME and already exists
        // once it is read.
        string data = ICEAPI.DataFolder;
        Assert.StartsWith(home, data);
        Assert.True(Directory.Exists(data));

        string mine = Path.Combine(home, "mine");
        // The "database localization folder" setting overrides the default, and that folder is
        // created as well.
        using (var ini = new IniFile(ICEAPI.SettingsFileName()))
            ini.Write("Settings", "database localization folder", mine);
        ICEAPI.DataFolder = null;
        Assert.Equal(mine, ICEAPI.DataFolder);
        Assert.True(Directory.Exists(mine));

        // The marker file beside the exe takes priority over the setting, and the folder is
        // returned without a trailing separator.
        File.WriteAllText(Path.Combine(exe, "DataFolderIsExeFolder.txt"), "");
        try
        {
            ICEAPI.DataFolder = null;
            Assert.Equal(exe.TrimEnd(Path.DirectorySeparatorChar), ICEAPI.DataFolder);
        }
        finally
        {
            File.Delete(Path.Combine(exe, "DataFolderIsExeFolder.txt"));
        }
    }

    [Fact]
    public void TranslationFileReplacesTheTextsItHolds()
    {
        var button = new Button { Text = "Save" };
        var form = new Form { Text = "Recipe" };
        form.Controls.Add(button);
        ICEAPI.DataFolder = home; // the file is written there, not beside the tests
        // With no translation file, texts stay as they are. A [Deutsch] section of tab-separated
        // pairs turns "Save" into "Speichern" and leaves the unlisted "Recipe" alone.
        Translator.InitLanguage("Deutsch");
        Translator.TranslateControl(form);
        Assert.Equal("Save", button.Text);

        File.WriteAllText(ICEAPI.TranslationFileName(), "[Deutsch]\nSave\tSpeichern\n");
        Translator.InitLanguage("Deutsch");
        Translator.TranslateControl(form);
        Assert.Equal("Speichern", button.Text);
        Assert.Equal("Recipe", form.Text);
    }
}
