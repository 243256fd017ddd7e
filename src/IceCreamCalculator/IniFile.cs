/*
 * Reads an INI-style settings file into memory on construction and answers typed reads from it. On
 * Dispose it writes the whole content back if any Write or Clear changed it. Sections keep the
 * order in which they were first met, and section and key names ignore case. Values are escaped on
 * save and unescaped on load, so line breaks and backslashes survive.
 */
using System.Globalization;
using System.Text;

namespace IceCreamCalculator
{
  // [section] / key=value settings file, written back to its file on Dispose when changed
  public class IniFile : IDisposable
  {
    private readonly string file;
    /// <summary>
    /// Section names in first-seen order; Save writes the sections in this order.
    /// </summary>
    private readonly List<string> order = new List<string>();
    private readonly Dictionary<string, Dictionary<string, string>> data = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
    private bool changed;

    public IniFile(string file)
    {
      this.file = file;
      if (!File.Exists(file))
        return;
      Dictionary<string, string> sect = null;
      foreach (string raw in File.ReadAllLines(file))
      {
        string line = raw.Trim();
        // Blank lines and lines starting with ; or # are skipped. Key lines before the first
        // section header, or whose = is missing or at position 0, are ignored.
        if (line.Length == 0 || line[0] == ';' || line[0] == '#')
          continue;
        // A repeated section header reopens the same section, and a repeated key keeps its last
        // value.
        if (line[0] == '[' && line[line.Length - 1] == ']')
          sect = Section(line.Substring(1, line.Length - 2));
        else if (sect != null && line.IndexOf('=') > 0)
          sect[line.Substring(0, line.IndexOf('=')).Trim()] = Unescape(line.Substring(line.IndexOf('=') + 1).Trim());
      }
    }

    /// <summary>
    /// Returns a new list, so callers cannot change the stored order.
    /// </summary>
    public List<string> Sections => new List<string>(order);

    private Dictionary<string, string> Section(string name)
    {
      if (!data.TryGetValue(name, out var sect))
      {
        data[name] = sect = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        order.Add(name);
      }
      return sect;
    }

    public string ReadString(string section, string key, string def) =>
      data.TryGetValue(section, out var sect) && sect.TryGetValue(key, out var v) ? v : def;

    public bool ReadBool(string section, string key, bool def)
    {
      // True or False in any case parse directly. Otherwise a missing key gives def, 1 gives true
      // and any other text gives false.
      string v = ReadString(section, key, null);
      if (bool.TryParse(v, out bool b))
        return b;
      return v == null ? def : v == "1";
    }

    public int ReadInt(string section, string key, int def) =>
      int.TryParse(ReadString(section, key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : def;

    public long ReadLong(string section, string key, long def) =>
      long.TryParse(ReadString(section, key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out long l) ? l : def;

    /// <summary>
    /// A comma is read as a decimal point, so 1,5 gives 1.5; text that still fails to parse gives
    /// def.
    /// </summary>
    public double ReadFloat(string section, string key, double def) =>
      double.TryParse(ReadString(section, key, null)?.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : def;

    public void Write(string section, string key, string value)
    {
      var sect = Section(section);
      value = value ?? "";
      // An unchanged value leaves the changed flag alone, so Dispose writes nothing; null is
      // stored as an empty string.
      if (sect.TryGetValue(key, out var old) && old == value)
        return;
      sect[key] = value;
      changed = true;
    }

    public void Write(string section, string key, bool value) => Write(section, key, value.ToString());
    public void Write(string section, string key, int value) => Write(section, key, value.ToString(CultureInfo.InvariantCulture));
    public void Write(string section, string key, long value) => Write(section, key, value.ToString(CultureInfo.InvariantCulture));
    /// <summary>
    /// Doubles use the round-trip format, so ReadFloat gets back the same value.
    /// </summary>
    public void Write(string section, string key, double value) => Write(section, key, value.ToString("R", CultureInfo.InvariantCulture));

    public void Clear()
    {
      // Clearing an already empty file does not mark it as changed.
      changed |= order.Count > 0;
      order.Clear();
      data.Clear();
    }

    private void Save()
    {
      var sb = new StringBuilder();
      foreach (string name in order)
      {
        sb.Append('[').Append(name).AppendLine("]");
        foreach (var kv in data[name])
          sb.Append(kv.Key).Append('=').AppendLine(Escape(kv.Value));
        sb.AppendLine();
      }
      // The folder is created if it is missing, and the file is overwritten as a whole.
      string dir = Path.GetDirectoryName(Path.GetFullPath(file));
      Directory.CreateDirectory(dir);
      File.WriteAllText(file, sb.ToString());
      changed = false;
    }

    public void Dispose()
    {
      if (changed)
        Save();
    }

    /// <summary>
    /// Backslashes are doubled first, so the backslashes added for line breaks are not doubled
    /// again.
    /// </summary>
    private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");

    private static string Unescape(string s)
    {
      if (s.IndexOf('\\') < 0)
        return s;
      var sb = new StringBuilder();
      for (int i = 0; i < s.Length; i++)
      {
        char c = s[i];
        // Only a backslash followed by another backslash, n or r is decoded; any other backslash,
        // including a trailing one, is kept as it is.
        if (c == '\\' && i + 1 < s.Length && (s[i + 1] == '\\' || s[i + 1] == 'n' || s[i + 1] == 'r'))
        {
          i++;
          c = s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : '\\';
        }
        sb.Append(c);
      }
      return sb.ToString();
    }
  }
}
