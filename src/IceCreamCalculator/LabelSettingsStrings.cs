// Second string table: LabelSettingsForm control names and the MySQL connection of a/UpdateCheck.cs (from the settings, this machine by default).
namespace IceCreamCalculator
{
  public static class LabelSettingsStrings
  {
    /// <summary>
    /// Opens the settings file on each call and disposes it before returning; the value comes from
    /// key ConnectionString in section MySQL, with the third argument as ReadString's default.
    /// </summary>
    public static string MySqlConnectionString()
    {
      using (IniFile ini = new IniFile(ICEAPI.SettingsFileName()))
        return ini.ReadString("MySQL", "ConnectionString", "Server=127.0.0.1;Port=3306;Database=icecreamcalculator;User ID=icecream;Password=;");
    }
    /// <summary>
    /// Each method returns a literal control name, so a control renamed on the settings form needs
    /// the matching string changed here.
    /// </summary>
    public static string HighlightUppercaseCheckBoxName() => "highlightUppercaseCheckBox";
    public static string OkButtonName() => "okButton";
    public static string CancelButtonName() => "cancelButton";
    public static string FirstUppercaseCheckBoxName() => "firstUppercaseCheckBox";
    public static string BestBeforeLabelName() => "bestBeforeLabel";
    public static string BestBeforeTextBoxName() => "bestBeforeTextBox";
    public static string BestBeforeUnitLabelName() => "bestBeforeUnitLabel";
    public static string Weight1TextBoxName() => "weight1TextBox";
    public static string Weight1LabelName() => "weight1Label";
    public static string Weight1UnitLabelName() => "weight1UnitLabel";
    public static string Weight2TextBoxName() => "weight2TextBox";
    public static string Weight2LabelName() => "weight2Label";
    public static string Weight2UnitLabelName() => "weight2UnitLabel";
    public static string Weight3TextBoxName() => "weight3TextBox";
    public static string Weight3LabelName() => "weight3Label";
    public static string Weight3UnitLabelName() => "weight3UnitLabel";
    public static string FormName() => "LabelSettingsForm";
  }
}
