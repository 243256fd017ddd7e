// Stands in for TX Text Control's Word document handling (commercial, not available): the TextControl keeps the loaded
// .docx in memory through DocumentFormat.OpenXml (custom document properties, tables, save, print) and shows its text.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace TXTextControl
{
    public enum StreamType { MSWord }

    public class LoadSettings
    {
        public IDictionary UserDefinedDocumentProperties { get; internal set; }
    }

    public partial class TextControl
    {
        MemoryStream docStream;
        internal WordprocessingDocument Document;

        internal W.Body Body => Document.MainDocumentPart.Document.Body;

        public void Load(string file, StreamType type, LoadSettings settings)
        {
            Document?.Dispose();
            docStream = new MemoryStream();
            using (var f = File.OpenRead(file))
                f.CopyTo(docStream);
            Document = WordprocessingDocument.Open(docStream, true);
            var props = new Hashtable();
            var custom = Document.CustomFilePropertiesPart?.Properties;
            if (custom != null)
                foreach (var p in custom.Elements<CustomDocumentProperty>())
                    props[p.Name.Value] = p.InnerText;
            settings.UserDefinedDocumentProperties = props;
            // Only plain text reaches the box: ShowDocument keeps the words of paragraphs and
            // table cells and drops their formatting, which TX Text Control would display.
            ShowDocument();
        }

        public void Save(string file, StreamType type)
        {
            if (Document == null)
            {
                docStream = new MemoryStream();
                Document = WordprocessingDocument.Create(docStream, DocumentFormat.OpenXml.WordprocessingDocumentType.Document);
                Document.AddMainDocumentPart().Document = new W.Document(new W.Body());
            }
            // Writes the in-memory document as loaded or as changed through Tables, not what was
            // typed into the box, and ignores the type argument; TX Text Control saves the
            // control's current content.
            using (Document.Clone(file)) { }
        }

        public List<Table> Tables => Document == null ? new List<Table>() : Body.Descendants<W.Table>().Select(t => new Table(t)).ToList();

        // the document as text: paragraphs as lines, table cells separated by tabs
        internal void ShowDocument()
        {
            var lines = new List<string>();
            foreach (var e in Body.ChildElements)
                if (e is W.Table t)
                    lines.AddRange(t.Elements<W.TableRow>().Select(r => string.Join("\t", r.Elements<W.TableCell>().Select(Plain))));
                else if (e is W.Paragraph)
                    lines.Add(Plain(e));
            Text = string.Join("\n", lines);
        }

        static string Plain(DocumentFormat.OpenXml.OpenXmlElement e) => string.Concat(e.Descendants<W.Text>().Select(t => t.Text));

        public void Print(string docName)
        {
            // Prints the box's plain lines in one font with no page layout, unlike TX Text
            // Control, which prints the formatted document.
            string[] lines = Lines;
            int i = 0;
            using (var pd = new PrintDocument { DocumentName = docName })
            {
                pd.PrintPage += (s, e) =>
                {
                    float y = e.MarginBounds.Top;
                    while (i < lines.Length && y + Font.GetHeight(e.Graphics) <= e.MarginBounds.Bottom)
                    {
                        e.Graphics.DrawString(lines[i++], Font, Brushes.Black, e.MarginBounds.Left, y);
                        y += Font.GetHeight(e.Graphics);
                    }
                    e.HasMorePages = i < lines.Length;
                };
                pd.Print();
            }
        }
    }

    // a table of the loaded document; Description is the table's alternative-text description (w:tblDescription)
    public class Table
    {
        readonly W.Table table;

        internal Table(W.Table t) { table = t; }

        List<W.TableRow> RowList => table.Elements<W.TableRow>().ToList();

        public int Rows => RowList.Count;

        public int Columns => RowList.Select(r => r.Elements<W.TableCell>().Count()).DefaultIfEmpty().Max();

        public string Description
        {
            get => table.GetFirstChild<W.TableProperties>()?.TableDescription?.Val?.Value;
            set
            {
                var p = table.GetFirstChild<W.TableProperties>() ?? table.PrependChild(new W.TableProperties());
                p.TableDescription = new W.TableDescription { Val = value };
            }
        }

        public TableCell this[int row, int col] => new TableCell(RowList[row].Elements<W.TableCell>().ElementAt(col));
    }

    public class TableCell
    {
        readonly W.TableCell cell;

        internal TableCell(W.TableCell c) { cell = c; }

        W.TableCellProperties Props => cell.TableCellProperties ?? (cell.TableCellProperties = new W.TableCellProperties());

        static string Hex(Color c) => (c.ToArgb() & 0xFFFFFF).ToString("X6");

        public Color BackColor
        {
            set => Props.Shading = new W.Shading { Val = W.ShadingPatternValues.Clear, Color = "auto", Fill = Hex(value) };
        }

        public Color TextColor
        {
            set
            {
                foreach (var r in cell.Descendants<W.Run>())
                    (r.RunProperties ?? (r.RunProperties = new W.RunProperties())).Color = new W.Color { Val = Hex(value) };
            }
        }

        // side: 0 left, 1 top, 2 right, 3 bottom; width in points
        public void SetBorder(int side, float width, Color color)
        {
            var b = Props.TableCellBorders ?? (Props.TableCellBorders = new W.TableCellBorders());
            uint size = (uint)System.Math.Round(width * 8);
            if (side == 0) b.LeftBorder = new W.LeftBorder { Val = W.BorderValues.Single, Size = size, Color = Hex(color) };
            else if (side == 1) b.TopBorder = new W.TopBorder { Val = W.BorderValues.Single, Size = size, Color = Hex(color) };
            else if (side == 2) b.RightBorder = new W.RightBorder { Val = W.BorderValues.Single, Size = size, Color = Hex(color) };
            else b.BottomBorder = new W.BottomBorder { Val = W.BorderValues.Single, Size = size, Color = Hex(color) };
        }
    }
}
