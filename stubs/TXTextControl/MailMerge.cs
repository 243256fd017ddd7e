// Stands in for TX Text Control's DocumentServer mail merge (commercial, not available): fills the MERGEFIELD fields of the
// document loaded in a TextControl from a DataSet. A field is named "Table.Column" (or "Column"); a table row whose fields
// name a data table is repeated once for each of its rows.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using TXTextControl.DocumentServer.Fields;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace TXTextControl.DocumentServer
{
    public class MailMerge
    {
        public TextControl TextComponent { get; set; }

        // raised for each field before its value is written: the place to set the field's formats
        public event EventHandler<MergeField> FieldMerging;

        public void Merge(DataSet data)
        {
            var body = TextComponent.Body;
            foreach (var row in body.Descendants<W.TableRow>().ToList())
            {
                string table = Fields(row).Select(f => TableOf(f.Name)).FirstOrDefault(t => t != null && data.Tables.Contains(t));
                if (table == null)
                    continue;
                OpenXmlElement after = row;
                foreach (DataRow r in data.Tables[table].Rows)
                {
                    var copy = (W.TableRow)row.CloneNode(true);
                    after.InsertAfterSelf(copy);
                    after = copy;
                    foreach (var f in Fields(copy))
                        Fill(f, data, r);
                }
                row.Remove();
            }
            foreach (var f in Fields(body))
                Fill(f, data, null);
            TextComponent.ShowDocument();
        }

        static string TableOf(string name) => name.Contains(".") ? name.Substring(0, name.IndexOf('.')) : null;

        void Fill(MergeField f, DataSet data, DataRow row)
        {
            string table = TableOf(f.Name), column = table == null ? f.Name : f.Name.Substring(table.Length + 1);
            if (row == null || !row.Table.Columns.Contains(column) || (table != null && row.Table.TableName != table))
            {
                var t = table != null ? data.Tables[table] : data.Tables.Cast<DataTable>().FirstOrDefault(x => x.Columns.Contains(column));
                row = t != null && t.Columns.Contains(column) && t.Rows.Count > 0 ? t.Rows[0] : null;
            }
            // A field whose column is found in no table keeps its MERGEFIELD code in the document.
            // TX Text Control's MailMerge removes fields it has no data for by default
            // (RemoveEmptyFields).
            if (row == null)
                return;
            FieldMerging?.Invoke(this, f);
            f.Text = f.Format(row[column]);
        }

        static readonly Regex Instr = new Regex(@"^\s*MERGEFIELD\s+(?:""([^""]+)""|(\S+))", RegexOptions.IgnoreCase);

        // the merge fields under root: simple fields (w:fldSimple) and complex fields (w:fldChar begin/separate/end)
        static List<MergeField> Fields(OpenXmlElement root)
        {
            var list = new List<MergeField>();
            foreach (var s in root.Descendants<W.SimpleField>().ToList())
            {
                var m = Instr.Match(s.Instruction?.Value ?? "");
                if (m.Success)
                    list.Add(new MergeField(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value, text =>
                    {
                        var run = new W.Run(new W.Text(text) { Space = SpaceProcessingModeValues.Preserve });
                        var rp = s.Descendants<W.RunProperties>().FirstOrDefault();
                        if (rp != null)
                            run.PrependChild(rp.CloneNode(true));
                        s.InsertBeforeSelf(run);
                        s.Remove();
                    }));
            }
            var runs = root.Descendants<W.Run>().ToList();
            for (int i = 0; i < runs.Count; i++)
            {
                if (runs[i].GetFirstChild<W.FieldChar>()?.FieldCharType?.Value != W.FieldCharValues.Begin)
                    continue;
                int end = i, depth = 0;
                string instr = "";
                for (; end < runs.Count; end++)
                {
                    var fc = runs[end].GetFirstChild<W.FieldChar>()?.FieldCharType?.Value;
                    if (fc == W.FieldCharValues.Begin) depth++;
                    else if (fc == W.FieldCharValues.End && --depth == 0) break;
                    instr += string.Concat(runs[end].Elements<W.FieldCode>().Select(c => c.Text));
                }
                var m = Instr.Match(instr);
                if (m.Success && end < runs.Count)
                {
                    var span = runs.GetRange(i, end - i + 1);
                    list.Add(new MergeField(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value, text =>
                    {
                        var run = new W.Run(new W.Text(text) { Space = SpaceProcessingModeValues.Preserve });
                        var rp = span.Select(r => r.RunProperties).LastOrDefault(p => p != null);
                        if (rp != null)
                            run.PrependChild(rp.CloneNode(true));
                        span[0].InsertBeforeSelf(run);
                        span.ForEach(r => r.Remove());
                    }));
                }
                i = end;
            }
            return list;
        }
    }
}

namespace TXTextControl.DocumentServer.Fields
{
    public enum TextFormatOptions { None, Uppercase, Lowercase, FirstUpperAfterPeriod, FirstUpperAfterWhitespace }

    // a merge field of the document: its name, how its value is formatted, and its text
    public class MergeField : EventArgs
    {
        readonly Action<string> write;

        internal MergeField(string name, Action<string> write)
        {
            Name = name;
            this.write = write;
        }

        public string Name { get; }
        public string NumericFormat { get; set; }
        public string DateTimeFormat { get; set; }
        public TextFormatOptions TextFormat { get; set; }
        public string TextAfter { get; set; }

        public string Text { set => write(value); }

        internal string Format(object v)
        {
            string s;
            if (v == null || v is DBNull || v is System.Drawing.Image)
                s = "";
            else if (NumericFormat != null && (v is double || v is float || v is decimal || v is int || v is long))
                s = ((IFormattable)v).ToString(NumericFormat, null);
            else if (DateTimeFormat != null && (v is DateTime || v is TimeSpan))
                s = ((IFormattable)v).ToString(DateTimeFormat, null);
            else
                s = Case(v.ToString());
            return s + TextAfter;
        }

        string Case(string s)
        {
            TextInfo ti = CultureInfo.CurrentCulture.TextInfo;
            switch (TextFormat)
            {
                case TextFormatOptions.Uppercase: return s.ToUpper();
                case TextFormatOptions.Lowercase: return s.ToLower();
                case TextFormatOptions.FirstUpperAfterWhitespace: return ti.ToTitleCase(s.ToLower());
                case TextFormatOptions.FirstUpperAfterPeriod:
                    var c = s.ToLower().ToCharArray();
                    bool up = true;
                    for (int i = 0; i < c.Length; i++)
                    {
                        if (up && char.IsLetter(c[i])) { c[i] = char.ToUpper(c[i]); up = false; }
                        else if (c[i] == '.') up = true;
                    }
                    return new string(c);
                default: return s;
            }
        }
    }
}
