// Second string table: LabelSettingsForm control names and the MySQL connection of a/B.cs (from the settings, this machine by default).
namespace IceCreamCalculator
{
  public static class sbk
  {
    public static string fjB()
    {
      using (IniFile ini = new IniFile(ICEAPI.SettingsFileName()))
        return ini.ReadString("MySQL", "ConnectionString", "Server=127.0.0.1;Port=3306;Database=icecreamcalculator;User ID=icecream;Password=;");
    }
    public static string fgT() => "highlightUppercaseCheckBox";
    public static string fgU() => "okButton";
    public static string fgV() => "cancelButton";
    public static string fgW() => "firstUppercaseCheckBox";
    public static string fgX() => "bestBeforeLabel";
    public static string fgY() => "bestBeforeTextBox";
    public static string fgZ() => "bestBeforeUnitLabel";
    public static string fha() => "weight1TextBox";
    public static string fhb() => "weight1Label";
    public static string fhc() => "weight1UnitLabel";
    public static string fhd() => "weight2TextBox";
    public static string fhe() => "weight2Label";
    public static string fhf() => "weight2UnitLabel";
    public static string fhg() => "weight3TextBox";
    public static string fhh() => "weight3Label";
    public static string fhi() => "weight3UnitLabel";
    public static string fhj() => "LabelSettingsForm";
  }
}
