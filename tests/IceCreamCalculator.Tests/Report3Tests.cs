/*
 * Drives the Report3 Word report end to end. MakeTemplate writes a .docx with merge fields and a
 * script stored as a custom document property, and TwoRecipes builds the DataSet to merge. Run
 * calls RunReport3.Apply, then pumps Windows messages until the report window closes. The result
 * file is reopened with the Open XML SDK to check merged text, number formatting and the table
 * format chosen through TableFormatForm. Other tests cover a script that quits, a template that
 * does not exist, and a TableFormat round trip through Save and Load.
 */
using System.Data;
using System.Diagnostics;
using DALVEREX.DORROTRA.Report3;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.VariantTypes;
using DocumentFormat.OpenXml.Wordprocessing;
using Xunit;
using Color = System.Drawing.Color;
using Table = DocumentFormat.OpenXml.Wordprocessing.Table;
using Control = System.Windows.Forms.Control;

public class Report3Tests
{
    /// <summary>
    /// A new GUID per call keeps files from different calls apart; the name argument supplies the
    /// suffix and extension.
    /// </summary>
    static string Temp(string name) => Path.Combine(Path.GetTempPath(), "r3_" + Guid.NewGuid().ToString("N") + name);

    // a template: Report.Name in a paragraph; a table whose second row holds Recipes.Name (simple field) and Recipes.Sugar (complex field)
    static string MakeTemplate(string script, string tableFormat)
    {
        string path = Temp(".docx");
        // Each cell gets one paragraph, since a Word table cell must hold at least one block
        // element.
        TableCell Cell(params OpenXmlElement[] e) => new TableCell(new Paragraph(e));
        using (var doc = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
        {
            // Report.Name and Recipes.Name use the simple field form. Recipes.Sugar uses the
            // Begin/Separate/End FieldChar sequence with a MERGEFORMAT switch, so both field
            // encodings get merged.
            doc.AddMainDocumentPart().Document = new Document(new Body(
                new Paragraph(new SimpleField(new Run(new Text("«Report.Name»"))) { Instruction = " MERGEFIELD Report.Name " }),
                new Table(new TableProperties(new TableDescription { Val = tableFormat }),
                    new TableRow(Cell(new Run(new Text("Recipe"))), Cell(new Run(new Text("Sugar")))),
                    new TableRow(Cell(new SimpleField(new Run(new Text("«Recipes.Name»"))) { Instruction = " MERGEFIELD Recipes.Name " }),
                        Cell(new Run(new FieldChar { FieldCharType = FieldCharValues.Begin }), new Run(new FieldCode(" MERGEFIELD \"Recipes.Sugar\" \\* MERGEFORMAT ")),
                            new Run(new FieldChar { FieldCharType = FieldCharValues.Separate }), new Run(new Text("«Recipes.Sugar»")),
                            new Run(new FieldChar { FieldCharType = FieldCharValues.End }))))));
            // The script is stored as a custom property named "script" under the standard
            // custom-properties FormatId. Property IDs for custom properties start at 2.
            doc.AddCustomFilePropertiesPart().Properties = new Properties(new CustomDocumentProperty(new VTLPWSTR(script))
            { FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}", PropertyId = 2, Name = "script" });
        }
        return path;
    }

    static DataSet TwoRecipes()
    {
        var t = new DataTable("Recipes");
        var f = new Dictionary<string, MergeFieldFormat>();
        RunReport3.AddCol(t, f, "Name", typeof(string), "Recipe");
        RunReport3.AddCol(t, f, "Sugar", typeof(double), "Sugar", 2, "%");
        // Values follow the column order added above: Name, then Sugar.
        t.Rows.Add("Vanilla", 16.5);
        t.Rows.Add("Chocolate", 18.25);
        var ds = new DataSet();
        ds.Tables.Add(t);
        return ds;
    }

    // runs the report silently (a result file given) and waits for its window to close
    static void Run(string template, string result, DataSet ds)
    {
        RunReport3.Apply("Recipe list", template, result, ds);
        var sw = Stopwatch.StartNew();
        // DoEvents lets the report window run its queued work. The 10-second limit keeps a window
        // that never closes from hanging the test.
        while (Application.OpenForms.OfType<Report3Form>().Any() && sw.ElapsedMilliseconds < 10000)
            Application.DoEvents();
    }

    [Fact]
    public void Report_FillsFields_FormatsTable_AppliesScript()
    {
        string format;
        // The form edits a copy of a Table1 format. CBType index 1 switches the edited part from
        // the whole table to the header before the second colour and thickness are set. Save then
        // gives the text written into the template.
        using (var frm = new TableFormatForm(TableFormat.Table1("Test", Color.Black, 1f)))
        {
            frm.Show();
            Control Find(string n) => frm.Controls.Find(n, true)[0];
            Find("BBack").BackColor = Color.Yellow;
            ((NumericUpDown)Find("NumThickness")).Value = 2;   // whole table: yellow, borders 2 pt
            ((ComboBox)Find("CBType")).SelectedIndex = 1;
            Find("BBack").BackColor = Color.Navy;
            ((NumericUpDown)Find("NumThickness")).Value = 3;   // header: navy
            format = frm.Current.Save();
        }
        // The script changes the first data row through icc.Table before the merge, so Vanilla
        // comes out as "Vanilla (checked)".
        string template = MakeTemplate("t = icc.Table('Recipes')\nt.Rows[0]['Name'] = 'Vanilla (checked)'\n", format), result = Temp(".docx");

        Run(template, result, TwoRecipes());

        using (var doc = WordprocessingDocument.Open(result, false))
        {
            var body = doc.MainDocumentPart.Document.Body;
            Assert.Equal("Recipe list", body.Elements<Paragraph>().First().InnerText);
            var rows = body.Descendants<TableRow>().Select(r => r.Elements<TableCell>().Select(c => c.InnerText).ToArray()).ToList();
            Assert.Equal(new[] { "Recipe", "Sugar" }, rows[0]);
            // Sugar is shown with two decimals in the current culture, so 16.5 becomes 16.50.
            Assert.Equal(new[] { "Vanilla (checked)", 16.5.ToString("F2") }, rows[1]);
            Assert.Equal(new[] { "Chocolate", 18.25.ToString("F2") }, rows[2]);
            var cells = body.Descendants<TableCell>().ToList();
            // cells[0] is the header's first cell, navy (000080), and cells[2] is the first data
            // cell, yellow (FFFF00). Word border sizes are in eighths of a point, so the table's 2
            // pt border is 16.
            Assert.Equal("000080", cells[0].TableCellProperties.Shading.Fill.Value);
            Assert.Equal("FFFF00", cells[2].TableCellProperties.Shading.Fill.Value);
            Assert.Equal(16u, cells[2].TableCellProperties.TableCellBorders.LeftBorder.Size.Value);
        }
    }

    [Fact]
    public void Script_Quit_EndsReportWithoutResult()
    {
        // An empty table format is enough here, because icc.Quit() ends the run before any file is
        // written.
        string template = MakeTemplate("icc.Quit()", ""), result = Temp(".docx");
        Run(template, result, TwoRecipes());
        Assert.False(File.Exists(result));
    }

    [Fact]
    public void MissingTemplate_IsReportedAndWritesNothing()
    {
        string result = Temp(".docx");
        bool shown = false;
        // A WinForms timer ticks on the UI thread even while the message box's modal loop runs.
        // That lets it find the error box by type name and close it.
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName.Contains("MessageBox"));
            if (box == null) return;
            shown = true;
            box.Close();
        };
        timer.Start();
        Run(Temp("missing.docx"), result, TwoRecipes());
        timer.Stop();
        Assert.False(File.Exists(result));
        Assert.True(shown);   // RunReport3.Apply's message box with the error
        // No report window may be left open after the error.
        Assert.Empty(Application.OpenForms.OfType<Report3Form>());
    }

    [Fact]
    public void TableFormat_HeaderOverTable_BandedRows_SurviveSaveLoad()
    {
        var f = TableFormat.Load(TableFormat.Table11("x", Color.Navy, Color.Gray, Color.Yellow).Save());
        var w = new float[4];
        var b = new Color[4];
        // Resolve is asked about rows 0, 1 and 2 at the same position, filling the colours and the
        // four-entry border arrays w and b. Row 0 takes the header colours, row 1 the yellow band,
        // and row 2 has a transparent back (alpha 0). The fourth border colour stays gray after
        // the Save/Load round trip.
        f.Resolve(0, 1, 3, 2, out Color back, out Color text, w, b);
        Assert.Equal(Color.Navy.ToArgb(), back.ToArgb());
        Assert.Equal(Color.White.ToArgb(), text.ToArgb());
        f.Resolve(1, 1, 3, 2, out back, out _, w, b);
        Assert.Equal(Color.Yellow.ToArgb(), back.ToArgb());
        f.Resolve(2, 1, 3, 2, out back, out _, w, b);
        Assert.Equal(0, back.A);
        Assert.Equal(Color.Gray.ToArgb(), b[3].ToArgb());
    }
}
