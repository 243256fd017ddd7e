/*
 * Holds compile-time string constants: display texts and default values for the label settings
 * dialog, and the SQL, parameter names and column names for a MySQL table icc_files that stores
 * versioned binary data. LabelForm takes W1 to W3 as its initial weights and res_String_970 as
 * their unit. Being const, the values are copied into each using assembly when it is compiled.
 */
namespace IceCreamCalculator;

// Texts of LabelSettingsForm and the MySQL blob table of a/UpdateCheck.cs (upload, download, latest version).
internal static class LabelSettingsTexts
{
    public const string LabelSettingsForm_Text_String = "Label settings";
    public const string LabelSettingsForm_Text = "Highlight uppercase words";
    public const string LabelSettingsForm_FirstUppercase = "First letter uppercase";
    public const string Language = "OK";
    public const string size_btn_cancel = "Cancel";
    public const string Days = "Best before";
    public const string LabelSettingsForm_BestBefore = "0";
    public const string LabelSettingsForm_BestBefore_Label = "days";
    public const string LabelSettingsForm_W_Section = "Weight";
    public const string LabelSettingsForm_W1_Text = "100";
    public const string LabelSettingsForm_W2_Text = "250";
    public const string LabelSettingsForm_W3_Text = "500";
    public const string res_String_970 = "g";
    public const string MainForm_BestBefore = "https://icecream.example/software/icecream/labelsettings.html";
    public const string MainForm_right_palette_verb = "";

    /// <summary>
    /// Each upload is one row with a date, a version number, the LONGBLOB data and its length; id
    /// comes from AUTO_INCREMENT.
    /// </summary>
    public const string CreateFilesTableSql = "CREATE TABLE IF NOT EXISTS icc_files (id INT AUTO_INCREMENT PRIMARY KEY, date DATE, version INT, data LONGBLOB, length INT)";
    public const string InsertFileSql = "INSERT INTO icc_files (date, version, data, length) VALUES (@date, @version, @data, @length)";
    public const string DateParameter = "@date";
    public const string DataParameter = "@data";
    public const string VersionParameter = "@version";
    public const string LengthParameter = "@length";
    /// <summary>
    /// Picks one row: the highest version, and among rows with equal versions the one with the
    /// largest id.
    /// </summary>
    public const string SelectLatestFileSql = "SELECT length, data FROM icc_files ORDER BY version DESC, id DESC LIMIT 1";
    public const string LengthColumn = "length";
    public const string DataColumn = "data";
    /// <summary>
    /// MAX gives NULL when the table has no rows.
    /// </summary>
    public const string SelectMaxVersionSql = "SELECT MAX(version) AS version FROM icc_files";
    public const string VersionColumn = "version";
}
