/*
 * Translates interface texts from English into a chosen language, using a file read into a map
 * from language name to English-to-translation pairs. InitLanguage or detectLanguageAndTranslate
 * must run first; until then, or when no section matches, current is null and every text passes
 * through unchanged. TranslateControl walks a control tree and runs captions, tool strip items and
 * grid headers through GetString. SaveToFile writes the format LoadFromFile reads, escaping tabs,
 * line breaks and backslashes.
 */
using System.Globalization;
using System.Text;

namespace IceCreamCalculator
{
  // English is built in; ICEAPI.TranslationFileName() holds "[Language]" sections of "English<TAB>translation" lines
  public static class Translator
  {
    /// <summary>
    /// Maps section name to entries; case is ignored in section names but not in the English keys.
    /// </summary>
    private static Dictionary<string, Dictionary<string, string>> database;
    /// <summary>
    /// The chosen language's entry map, the same object held in database, so texts that GetString
    /// records also appear in GetFullDatabase.
    /// </summary>
    private static Dictionary<string, string> current;

    public static string NameIsEmpty => GetString("Name is empty");
    public static string Error => GetString("Error");
    public static string NoResultsRetrieved => GetString("No results retrieved");
    public static string AIServiceError => GetString("AI service error");
    public static string AI_URL => "https://icecream.example/software/icecream/ai.html";
    public static string ChartNameColumn => "Recipe";
    public static string ChartBaseColumn => "Base";
    public static string Base => GetString("Base");
    public static string HotkeyScale => "=";

    public static string TotalMix() => GetString("Total mix");
    public static string SfTitle() => GetString("Base mix");
    public static string WeightAndPercent() => GetString("Weight and percent");
    public static string Perc() => "0.0";
    public static string Percent() => "%";
    public static string WeightFormat() => "0.###";
    public static string Empty() => "";

    public static string _(string text) => GetString(text);
    public static string Tr(string text) => GetString(text);

    public static string GetString(string text)
    {
      // Null or empty text comes back as it is.
      if (current == null || string.IsNullOrEmpty(text))
        return text;
      // An empty translation counts as missing, so the English text is shown.
      if (current.TryGetValue(text, out string t) && t != "")
        return t;
      // A text not yet in the map is added with an empty translation, so a saved copy of the
      // database lists it for translating.
      current[text] = "";
      return text;
    }

    public static void InitLanguage(string language)
    {
      database = LoadFromFile(ICEAPI.TranslationFileName());
      // Reset first so that a language missing from the file falls back to English instead of
      // keeping the previous language.
      current = null;
      foreach (var kv in database)
        if (string.Equals(kv.Key, language, StringComparison.OrdinalIgnoreCase))
          current = kv.Value;
    }

    // the language setting, else the system's language when the translation file has it
    public static void detectLanguageAndTranslate()
    {
      string language = ICCForm.Language;
      if (string.IsNullOrEmpty(language))
      {
        var ci = CultureInfo.CurrentUICulture;
        // Matches a section named after the UI culture's two-letter code or its parent culture's
        // English or native name, e.g. "de", "German" or "Deutsch" for de-DE; with no match the
        // language is null and InitLanguage leaves English.
        language = LoadFromFile(ICEAPI.TranslationFileName()).Keys.FirstOrDefault(k =>
          string.Equals(k, ci.TwoLetterISOLanguageName, StringComparison.OrdinalIgnoreCase) ||
          string.Equals(k, ci.Parent.EnglishName, StringComparison.OrdinalIgnoreCase) ||
          string.Equals(k, ci.Parent.NativeName, StringComparison.OrdinalIgnoreCase));
      }
      InitLanguage(language);
    }

    public static void TranslateControl(Control control)
    {
      if (current == null || control == null)
        return;
      // The Text of editable, list, up-down and date controls is their value, so only other
      // controls' captions are translated; empty captions are skipped.
      if (!(control is TextBoxBase || control is ListControl || control is UpDownBase || control is DateTimePicker) && control.Text != "")
        control.Text = GetString(control.Text);
      if (control is ToolStrip strip)
        TranslateItems(strip.Items);
      if (control.ContextMenuStrip != null)
        TranslateItems(control.ContextMenuStrip.Items);
      if (control is DataGridView grid)
        foreach (DataGridViewColumn column in grid.Columns)
          column.HeaderText = GetString(column.HeaderText);
      foreach (Control child in control.Controls)
        TranslateControl(child);
    }

    private static void TranslateItems(ToolStripItemCollection items)
    {
      foreach (ToolStripItem item in items)
      {
        // Controls hosted in a tool strip are skipped.
        if (item is ToolStripControlHost)
          continue;
        item.Text = GetString(item.Text);
        item.ToolTipText = GetString(item.ToolTipText);
        if (item is ToolStripDropDownItem drop)
          TranslateItems(drop.DropDownItems);
      }
    }

    public static Dictionary<string, Dictionary<string, string>> GetFullDatabase() =>
      database ?? new Dictionary<string, Dictionary<string, string>>();

    private static Dictionary<string, Dictionary<string, string>> LoadFromFile(string file)
    {
      var db = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
      if (!File.Exists(file))
        return db;
      Dictionary<string, string> lang = null;
      foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
      {
        // A line counts as a header when it starts with "[" and ends with "]" after trailing
        // spaces; a repeated section name replaces the earlier section.
        if (line.StartsWith("[") && line.TrimEnd().EndsWith("]"))
          db[line.Trim().Trim('[', ']')] = lang = new Dictionary<string, string>();
        else if (lang != null && line.IndexOf('\t') > 0)
          lang[Unescape(line.Substring(0, line.IndexOf('\t')))] = Unescape(line.Substring(line.IndexOf('\t') + 1));
      }
      return db;
    }

    public static void SaveToFile(string file, Dictionary<string, Dictionary<string, string>> db, bool append)
    {
      var sb = new StringBuilder();
      foreach (var lang in db)
      {
        sb.Append('[').Append(lang.Key).AppendLine("]");
        // Keys are sorted ordinally, so the file order does not depend on dictionary order.
        foreach (var kv in lang.Value.OrderBy(k => k.Key, StringComparer.Ordinal))
          sb.Append(Escape(kv.Key)).Append('\t').AppendLine(Escape(kv.Value));
      }
      if (append)
        File.AppendAllText(file, sb.ToString(), Encoding.UTF8);
      else
        File.WriteAllText(file, sb.ToString(), Encoding.UTF8);
    }

    /// <summary>
    /// The backslash is doubled first, so the two characters backslash and t in a key are written
    /// as three characters, and Unescape restores them instead of turning them into a tab.
    /// </summary>
    private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");

    private static string Unescape(string s)
    {
      var sb = new StringBuilder();
      for (int i = 0; i < s.Length; i++)
      {
        if (s[i] == '\\' && i + 1 < s.Length)
        {
          // A backslash consumes the next character: n, r and t become the control characters, a
          // second backslash becomes one backslash, and any other escaped character stands for
          // itself; a backslash at the very end is kept.
          char c = s[++i];
          sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 't' ? '\t' : c);
        }
        else
          sb.Append(s[i]);
      }
      return sb.ToString();
    }
  }
}
