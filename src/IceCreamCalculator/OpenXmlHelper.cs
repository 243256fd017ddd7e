/*
 * Static helpers that create and edit Word .docx files through the Open XML SDK. Most methods open
 * the file at a path, change the main document part and save when the package is disposed, so a
 * caller can run several of them on one file in turn and each sees the result of the last. The
 * core is placeholder replacement: InsertMultipleText and InsertMultipleBoldText walk a
 * paragraph's Text elements and call IsStartOfString to find a match that may span several Text
 * elements. They then rewrite the first matched Text, blank the rest, and add breaks or new runs
 * for extra lines. AddTableRows clones a tagged last row and relabels each clone through
 * InsertMultipleText, while the image methods embed PNG data and build or refill inline drawings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing.Wordprocessing;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Cell = DocumentFormat.OpenXml.Spreadsheet.Cell;
using CellValue = DocumentFormat.OpenXml.Spreadsheet.CellValue;
using ExternalData = DocumentFormat.OpenXml.Drawing.Charts.ExternalData;
using Row = DocumentFormat.OpenXml.Spreadsheet.Row;
using Sheet = DocumentFormat.OpenXml.Spreadsheet.Sheet;
using SheetData = DocumentFormat.OpenXml.Spreadsheet.SheetData;


namespace IceCreamCalculator;

internal class OpenXmlHelper
{
    /// <summary>
    /// Builds a new document whose body holds only an altChunk. The HTML is stored as UTF-8 bytes
    /// in an alternative-format import part, and Word converts it when it opens the file, so no
    /// paragraphs are built from the HTML here.
    /// </summary>
    public static void AddAltChunk(string html, string path)
    {
        using (var document = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
        {
            document.AddMainDocumentPart();
            document.MainDocumentPart.Document = new Document();
            document.MainDocumentPart.Document.Body = new Body();
            var byteArray = Encoding.UTF8.GetBytes(html);
            var stream = new MemoryStream(byteArray);
            var ropen = document.MainDocumentPart.AddAlternativeFormatImportPart(
                AlternativeFormatImportPartType.Html);
            ropen.FeedData(stream);
            var ac = new AltChunk();
            // The altChunk finds its content only through this relationship id; an altChunk
            // without a valid id points at no part.
            ac.Id = document.MainDocumentPart.GetIdOfPart(ropen);
            document.MainDocumentPart.Document.Body.Append(ac);
            document.Save();
        }
    }

    /// <summary>
    /// Appends one paragraph holding a single run with the given text at the end of an existing
    /// document's body. The Dispose call below writes the change back to the file.
    /// </summary>
    public static void Save(string path, string text)
    {
        var docx = WordprocessingDocument.Open(path, true);
        docx.MainDocumentPart.Document.Body
            .AppendChild(new Paragraph())
            .AppendChild(new Run())
            .AppendChild(new Text(text));
        docx.Dispose();
    }

    /// <summary>
    /// Copies in 32768-byte chunks until Read returns 0. Neither stream is repositioned, so the
    /// caller must set the source position and the target receives the bytes at its current
    /// position.
    /// </summary>
    public static void CopyStream(Stream source, Stream target)
    {
        const int bufSize = 0x8000;
        var buf = new byte[bufSize];
        int bytesRead;
        while ((bytesRead = source.Read(buf, 0, bufSize)) > 0)
            target.Write(buf, 0, bytesRead);
    }

    /// <summary>
    /// Writes an empty document with an empty Body. The Body is needed because Save, AddImage and
    /// CreateImage append straight to MainDocumentPart.Document.Body.
    /// </summary>
    public static void Create(string path)
    {
        using (var document = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
        {
            _ = document.AddMainDocumentPart();
            document.MainDocumentPart.Document = new Document(new Body());
        }
    }

    /// <summary>
    /// For each chart that has ExternalData, opens the embedded workbook behind it, finds rows
    /// whose first cell reads "Class" and sets their second cell to "1". It then writes the
    /// workbook back and turns on UpdateFieldsOnOpen in the settings part. First() on the settings
    /// lookup throws if the document has no settings part.
    /// </summary>
    public static void UpdateChartsAndUpdateFieldsOnOpen(string path)
    {
        using (var wordDocument = WordprocessingDocument.Open(path, true))
        {
            foreach (ChartPart part in wordDocument.MainDocumentPart.ChartParts)
            {
                var ed = part.ChartSpace.Elements<ExternalData>().FirstOrDefault();

                if (ed is not null)
                {
                    // ExternalData.Id is the relationship id from the chart part to its embedded
                    // package, and it is matched against the chart part's child relationships.
                    StringValue? id = ed.Id;
                    var embeddedPackagePart = (EmbeddedPackagePart)part.Parts
                        .Where(idPartPair => idPartPair.RelationshipId == id)
                        .FirstOrDefault().OpenXmlPart;

                    // Set the value of the "Class" row in the embedded chart data.
                    using (Stream partStream = embeddedPackagePart.GetStream())
                    {
                        // The embedded package is copied into a MemoryStream so
                        // SpreadsheetDocument can open it for writing and grow it in memory,
                        // without editing the part stream in place.
                        using (MemoryStream ms = new MemoryStream())
                        {
                            CopyStream(partStream, ms);

                            // The spreadsheet must be disposed before the copy back below, because
                            // disposing is what flushes the edited workbook into ms. Reversing the
                            // order would write the unchanged bytes.
                            using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(ms, true))
                            {
                                // Only the first sheet is looked at. Its Id is the relationship id
                                // from the workbook part to the worksheet part.
                                Sheet sheet = (Sheet)spreadsheetDocument.WorkbookPart.Workbook.Sheets.FirstOrDefault();
                                string relationshipId = sheet.Id;

                                WorksheetPart worksheetPart = (WorksheetPart)spreadsheetDocument.WorkbookPart.Parts
                                    .Where(idPartPair => idPartPair.RelationshipId == relationshipId)
                                    .FirstOrDefault().OpenXmlPart;
                                // Only the first SheetData is scanned, and each row is tested by
                                // the literal text of its first cell's value.
                                foreach (Row row in worksheetPart.Worksheet.Elements<SheetData>().FirstOrDefault().Elements<Row>())
                                {
                                    var cells = row.Elements<Cell>();
                                    // ElementAt(1) is the row's second cell element, whatever its
                                    // column letter.
                                    if (cells.FirstOrDefault().Elements<CellValue>().FirstOrDefault().Text == "Class")
                                        cells.ElementAt(1).Elements<CellValue>().FirstOrDefault().Text = "1";
                                }
                            }

                            // Copy back
                            using (Stream stream = embeddedPackagePart.GetStream(FileMode.Create))
                                ms.WriteTo(stream);
                        }
                    }
                }
            }

            // Last, the fields are updated when the doc opens.
            var docSettings = wordDocument.MainDocumentPart.GetPartsOfType<DocumentSettingsPart>().First();
            // Setting this flag makes Word refresh the document's fields the next time the file
            // opens. It is prepended so it becomes the first child of the settings element.
            var ufoo = new UpdateFieldsOnOpen()
            {
                Val = new OnOffValue(true)
            };
            docSettings.Settings.PrependChild(ufoo);
            // The settings part is saved explicitly, in addition to the package save on dispose.
            docSettings.Settings.Save();
        }
    }

    /// <summary>
    /// Checks the whole document's text first and returns early if the placeholder is absent.
    /// Otherwise it rewrites each paragraph whose InnerText contains it, and InnerText joins all
    /// runs, so a placeholder split across runs still counts. subIngredientItems must hold at least
    /// one item, because index 0 and the last index are read unconditionally.
    /// </summary>
    internal static void AddTextWithMultipleBoldFormatting(string docxPath, string textSearch, List<SubIngredientItem> subIngredientItems)
    {
        using (var wordDoc = WordprocessingDocument.Open(docxPath, true))
        {
            var document = wordDoc.MainDocumentPart.Document;

            if (!document.InnerText.Contains(textSearch))
                return; // The text to be replaced is not found

            foreach (var paragraph in document.Descendants<Paragraph>())
            {
                if (paragraph.InnerText.Contains(textSearch))
                    InsertMultipleBoldText(paragraph.Descendants<Text>(), textSearch, subIngredientItems);
            }
        }
    }

    /// <summary>
    /// Replaces each match with the items' names: the first in the matched run, each later one in
    /// its own new run, separated by "\n" Text elements. Each gets a Bold whose value follows its
    /// Highlight. Names are changed only for the duration of one match and are restored at the end.
    /// Example, one item "Milk", Text "ab{X}cd", search "{X}": the Text becomes "abMilkcd". lastLen
    /// is 5, so j goes from 2 to 7 and then to 8, ending the scan of that Text.
    /// </summary>
    static void InsertMultipleBoldText(IEnumerable<Text> texts, string textSearch,
        List<SubIngredientItem> subIngredientItems)
    {
        for (var i = 0; i < texts.Count(); i++)
        {
            Text text = texts.ElementAt(i);
            for (var j = 0; j < text.Text.Length; j++)
            {
                var r = IsStartOfString(texts, i, j, textSearch);
                if (r is not null)
                {
                    OpenXmlElement refNode = text;
                    Run run = (Run)text.Parent;
                    // RunProperties is inserted before the matched Text inside the existing run,
                    // so the bold setting comes before the text it formats.
                    var rprops = run.InsertBefore(new RunProperties(), refNode);
                    var b = new Bold
                    {
                        Val = OnOffValue.FromBoolean(subIngredientItems[0].Highlight),
                    };
                    rprops.AppendChild(b);
                    // The original first and last names are kept so they can be restored below.
                    // Without that, the prefix and suffix added next would stay in the caller's
                    // items and build up over repeated matches.
                    var newStr = subIngredientItems[0].Name;
                    var newStr2 = subIngredientItems[subIngredientItems.Count - 1].Name;
                    if (j > 0)
                    {
                        // Text before the match in the same Text element (j characters) is carried
                        // into the first item's name so it is not lost when the Text is
                        // overwritten.
                        subIngredientItems[0].Name =
                            text.Text.Substring(0, j) + subIngredientItems[0].Name;
                    }
                    // Index2 is the position of the match's last character in Text Index1.
                    // Anything after it is appended to the last item's name so it follows the
                    // inserted content.
                    if (r.Index2 + 1 <
                        texts.ElementAt(r.Index1).Text.Length)
                        subIngredientItems[subIngredientItems.Count - 1].Name += texts.ElementAt(r.Index1).Text.Substring(r.Index2
                            + 1);
                    text.Text = subIngredientItems[0].Name;
                    text.Space = new EnumValue<SpaceProcessingModeValues>(SpaceProcessingModeValues.Preserve);
                    // lastLen is measured after the suffix was appended, so in the single-item
                    // case the scan skips past the suffix as well.
                    var lastLen = subIngredientItems[subIngredientItems.Count - 1].Name.Length - 1;
                    // Text elements that held the rest of a match spanning runs are emptied but
                    // kept. This also keeps the indices of later elements unchanged.
                    for (int k = i + 1; k <= r.Index1; k++)
                    {
                        texts.ElementAt(k).Text = string.Empty;
                    }
                    if (subIngredientItems.Count > 1)
                    {
                        refNode = run.InsertAfter(new Text("\n") { Space = SpaceProcessingModeValues.Preserve }, refNode);
                        // texts is a lazy Descendants query that re-evaluates on every Count and
                        // ElementAt, so inserted Text elements join the sequence. Each i += 1
                        // steps over one inserted element so it is not searched again.
                        i += 1;
                        for (var k = 1; k < subIngredientItems.Count; k++)
                        {
                            // Each further item goes into a new Run placed after the previous one,
                            // because bold is set per run.
                            run = run.InsertAfterSelf(new Run());
                            refNode = run.AppendChild(new Text(subIngredientItems[k].Name));
                            i += 1;
                            var rprops2 = run.InsertBefore(new RunProperties(), refNode);
                            b = new Bold
                            {
                                Val = OnOffValue.FromBoolean(subIngredientItems[k].Highlight),
                            };
                            rprops2.AppendChild(b);
                            if (k < subIngredientItems.Count - 1)
                            {
                                refNode = run.InsertAfter(new Text("\n") { Space = SpaceProcessingModeValues.Preserve }, refNode);
                                i += 1;
                            }
                        }
                        j = lastLen;
                    }
                    else
                    {
                        j += lastLen;
                    }
                    subIngredientItems[0].Name = newStr;
                    subIngredientItems[subIngredientItems.Count - 1].Name = newStr2;
                }

            }
        }
    }

    /// <summary>
    /// Applies each key/value pair in turn to every paragraph whose combined text contains the key.
    /// Pairs run one after another on the same document, so a value that contains a later pair's
    /// key is itself replaced.
    /// </summary>
    public static void AddTextWithMultipleTextFormatting(string docxPath, Dictionary<string, string> replacements)
    {
        using (var wordDoc = WordprocessingDocument.Open(docxPath, true))
        {
            var document = wordDoc.MainDocumentPart.Document;

            foreach (var replacement in replacements)
            {
                if (document.InnerText.Contains(replacement.Key))
                {
                    foreach (var paragraph in document.Descendants<Paragraph>())
                    {
                        if (paragraph.InnerText.Contains(replacement.Key))
                            InsertMultipleText(paragraph, replacement.Key, replacement.Value);
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each table, decides from the last row's cells whether it is a table-1 or table-2
    /// template; table-1 wins when both tags appear. It appends count − 1 clones of that row and
    /// then retags the template row. Example, table1RowsCount 3: clones 1 and 2 receive ID_TAG +
    /// "1" + POSTFIX and ID_TAG + "2" + POSTFIX and are appended after the template, so the table
    /// ends with three such rows. A count of 0 or 1 adds none.
    /// </summary>
    public static void AddTableRows(string path, int table1RowsCount, int table2RowsCount)
    {
        using (var wordDoc = WordprocessingDocument.Open(path, true))
        {
            foreach (var table in wordDoc.MainDocumentPart.Document.MainDocumentPart.Document.Body.Descendants<Table>())
            {

                var row = table.Elements<TableRow>().Last();
                var t1 = false;
                var t2 = false;

                foreach (OpenXmlElement ce in row.ChildElements)
                {
                    if (ce is TableCell)
                    {
                        // Detection upper-cases the cell text, while the replacement below matches
                        // the tag exactly as written.
                        if (ce.InnerText.ToUpperInvariant().Contains(Literals.TABLE1_TAG))
                            t1 = true;
                        if (ce.InnerText.ToUpperInvariant().Contains(Literals.TABLE2_TAG))
                            t2 = true;
                    }
                }

                if (t1)
                {
                    for (var row1 = 1; row1 < table1RowsCount; row1++)
                    {
                        // Clones are taken before the template row is retagged, so each clone
                        // still carries the placeholder tag that InsertMultipleText replaces with
                        // its numbered text. Only the first paragraph of each cell is rewritten.
                        var newRow = (TableRow)row.CloneNode(true);
                        foreach (TableCell cell in newRow.Elements<TableCell>())
                        {
                            InsertMultipleText(
                                cell.Elements<Paragraph>().First(),
                                Literals.TABLE1_TAG,
                                Literals.ID_TAG + row1.ToString() + Literals.POSTFIX);
                        }

                        table.AppendChild(newRow);
                    }
                }
                else if (t2)
                {
                    for (var row2 = 1; row2 < table2RowsCount; row2++)
                    {
                        var newRow = (TableRow)row.CloneNode(true);
                        foreach (TableCell cell in newRow.Elements<TableCell>())
                        {
                            InsertMultipleText(
                                cell.Elements<Paragraph>().First(),
                                Literals.TABLE2_TAG,
                                Literals.EM_TAG + row2.ToString() + Literals.POSTFIX);
                        }

                        table.AppendChild(newRow);
                    }
                }

                // The template row itself is retagged last, with both replacements tried on each
                // cell's first paragraph, so a cell with either tag is covered.
                foreach (TableCell cell in row.Elements<TableCell>())
                {
                    var para = cell.Elements<Paragraph>().First();

                    InsertMultipleText(
                        para,
                        Literals.TABLE1_TAG,
                        Literals.TABLE1_REAL_TAG);

                    InsertMultipleText(
                        para,
                        Literals.TABLE2_TAG,
                        Literals.TABLE2_REAL_TAG);
                }
            }
        }
    }

    public static void InsertMultipleText(Paragraph paragraph, string textSearch, string textReplace)
    {
        // paragraph.Descendants is lazy, so Text elements inserted during the replacement are seen
        // on later passes of the loop.
        InsertMultipleText(paragraph.Descendants<Text>(), textSearch, textReplace);
    }

    // Text replacement function
    public static void InsertMultipleText(IEnumerable<Text> texts, string textSearch, string textReplace)
    {
        // Splits the replacement into lines. The first line, prefixed by text before the match,
        // goes into the matched Text, and matched text in later elements is blanked. The last line
        // takes the text after the match, and each extra line becomes a Break plus a new Text in
        // the same run. Example, Text "Hi {N}!" and replacement "A\nB": the Text becomes "Hi A"
        // and a Break and "B!" follow. i moves to "B!", and the scan resumes after "B", at "!".
        for (var i = 0; i < texts.Count(); i++)
        {
            Text text = texts.ElementAt(i);
            for (var j = 0; j < text.Text.Length; j++)
            {
                var r = IsStartOfString(texts, i, j, textSearch);
                if (r is not null)
                {
                    // Environment.NewLine is turned into "\n" first so that a "\r\n" pair produces
                    // one break instead of an empty line; any lone '\r' or '\n' left still splits.
                    var lines = textReplace.Replace(System.Environment.NewLine, "\n")
                        .Split(new char[] { '\n', '\r' });
                    // lastLen is taken before the suffix is appended, so scanning resumes right
                    // after the inserted text and text after the match is still searched. With
                    // "Bob" for "{N}" in "Hi {N}!", j goes from 3 to 5 and then 6, the "!". An
                    // empty replacement gives −1, which leaves the scan at the match position.
                    var lastLen = lines[lines.Length - 1].Length - 1;
                    if (j > 0)
                    {
                        lines[0] = text.Text.Substring(0, j) + lines[0];
                    }
                    if (r.Index2 + 1 <
                        texts.ElementAt(r.Index1).Text.Length)
                        lines[lines.Length - 1] += texts.ElementAt(r.Index1).Text.Substring(r.Index2 + 1);
                    text.Space = new EnumValue<SpaceProcessingModeValues>(SpaceProcessingModeValues.Preserve);
                    text.Text = lines[0];
                    for (int k = i + 1; k <= r.Index1; k++)
                        texts.ElementAt(k).Text = string.Empty;
                    if (lines.Count() > 1)
                    {
                        OpenXmlElement refNode = text;
                        Run run = (Run)text.Parent;
                        for (var k = 1; k < lines.Count(); k++)
                        {
                            var br = new Break();
                            run.InsertAfter(br, refNode);
                            refNode = br;
                            // text is moved to the newest Text, so the outer j loop goes on over
                            // the last inserted line, where lastLen points.
                            text = new Text(lines[k]);
                            run.InsertAfter(text, refNode);
                            i += 1;
                            refNode = text;
                        }

                        j = lastLen;
                    }
                    else
                    {
                        j += lastLen;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Compares search character by character starting at the given Text and character, then
    /// carries on from the first character of each following Text. It returns the end position of a
    /// full match, or null on the first mismatch or if the texts run out. Example: texts "{Na" and
    /// "me}", search "{Name}" from (0,0), gives Index1 1 and Index2 2. search must not be empty,
    /// since search[0] is read first.
    /// </summary>
    static Hit IsStartOfString(IEnumerable<Text> texts, int startTextIndex, int startCharIndex, string search)
    {
        var currSearch = 0;
        for (var i = startTextIndex; i < texts.Count(); i++)
        {
            for (var j = startCharIndex; j < texts.ElementAt(i).Text.Length; j++)
            {
                if (search[currSearch] != texts.ElementAt(i).Text[j])
                    return null;
                currSearch++;
                if (currSearch == search.Length)
                    return new Hit
                    {
                        Index1 = i,
                        Index2 = j,
                    };
            }

            // Only the starting Text is entered mid-string; later ones are scanned from their
            // first character, and an empty Text is passed over.
            startCharIndex = 0;
        }

        return null;
    }

    /// <summary>
    /// Finds drawings whose DocProperties name equals imageName and writes the PNG bytes of
    /// srcImage into every image part their blips reference. The drawing's extents are left
    /// unchanged.
    /// </summary>
    internal static void UpdateImage(string docxPath, string imageName, System.Drawing.Image srcImage)
    {
        using (WordprocessingDocument wordDoc = WordprocessingDocument.Open(docxPath, true))
        {
            // The drawings are materialised into a list before any part is written.
            var drawings = wordDoc.MainDocumentPart.Document
                .Descendants<Drawing>().ToList(); //  Note wp:inline, wp:anchor elements.

            foreach (Drawing drawing in drawings)
            {
                var docProperties = drawing.Descendants<DocProperties>().FirstOrDefault();
                if (docProperties is not null && docProperties.Name == imageName)
                {
                    var blips = drawing.Descendants<DocumentFormat.OpenXml.Drawing.Blip>().ToList();

                    foreach (DocumentFormat.OpenXml.Drawing.Blip blip in blips)
                    {
                        // blip.Embed is the relationship id from the main part to the image part
                        // holding the picture bytes.
                        using (var binWriter = new BinaryWriter(wordDoc.MainDocumentPart.GetPartById(blip.Embed).GetStream()))
                        {
                            using (MemoryStream memoryStream = new MemoryStream())
                            {
                                srcImage.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                                memoryStream.Position = 0;
                                binWriter.Write(memoryStream.ToArray());
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores srcImage as a new PNG image part and appends an inline drawing of it in a new
    /// paragraph at the end of the body.
    /// </summary>
    internal static void AddImage(string docxPath, System.Drawing.Image srcImage)
    {
        using (WordprocessingDocument wordDoc = WordprocessingDocument.Open(docxPath, true))
        {
            var mainDocumentPart = wordDoc.MainDocumentPart;
            var imagePart = mainDocumentPart.AddImagePart(ImagePartType.Png);

            using (MemoryStream memoryStream = new MemoryStream())
            {
                srcImage.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                memoryStream.Position = 0;
                imagePart.FeedData(memoryStream);
            }

            // Pixel sizes become EMUs at 9525 per pixel, which is 914400 EMU per inch divided by
            // 96 pixels per inch. A 200-pixel width gives 1,905,000.
            int width = (int)Math.Round(((decimal)srcImage.Width) * new decimal(9525));
            int height = (int)Math.Round(((decimal)srcImage.Height) * new decimal(9525));
            CreateImage(
                wordDoc,
                mainDocumentPart.GetIdOfPart(imagePart),
                width, height);
        }
    }

    /// <summary>
    /// Builds an inline Drawing that shows the image part named by relationshipId at the given EMU
    /// size, and appends it in its own paragraph. Every picture added this way is named
    /// Literals.INLINE_IMAGE, so UpdateImage called with that name refills all of them.
    /// </summary>
    static void CreateImage(
        WordprocessingDocument wordprocessingDocument,
        string relationshipId,
        int width,
        int height)
    {
        var element = new Drawing(
            new Inline(
                new Extent() { Cx = width, Cy = height },
                new EffectExtent()
                {
                    LeftEdge = 0L,
                    TopEdge = 0L,
                    RightEdge = 0L,
                    BottomEdge = 0L
                },
                new DocProperties()
                {
                    Id = (UInt32Value)1U,
                    Name = Literals.INLINE_IMAGE
                },
                new NonVisualGraphicFrameDrawingProperties(
                    new DocumentFormat.OpenXml.Drawing.GraphicFrameLocks()
                    {
                        NoChangeAspect = true
                    }),
                new DocumentFormat.OpenXml.Drawing.Graphic(
                    new DocumentFormat.OpenXml.Drawing.GraphicData(
                        new DocumentFormat.OpenXml.Drawing.Pictures.Picture(
                            new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureProperties(
                                new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualDrawingProperties() { Id = (UInt32Value)0U, Name = Literals.INLINE_PICTURE },
                                new DocumentFormat.OpenXml.Drawing.Pictures.NonVisualPictureDrawingProperties()),
                            new DocumentFormat.OpenXml.Drawing.Pictures.BlipFill(
                                new DocumentFormat.OpenXml.Drawing.Blip(
                                    new DocumentFormat.OpenXml.Drawing.BlipExtensionList(
                                        new DocumentFormat.OpenXml.Drawing.BlipExtension() { Uri = Literals.URI })
                                )
                                {
                                    // Embed links the blip to the image part added in AddImage.
                                    // Without it the picture has no source.
                                    Embed = relationshipId,
                                    CompressionState = DocumentFormat.OpenXml.Drawing.BlipCompressionValues.Print
                                },
                                new DocumentFormat.OpenXml.Drawing.Stretch(
                                    new DocumentFormat.OpenXml.Drawing.FillRectangle())),
                            new DocumentFormat.OpenXml.Drawing.Pictures.ShapeProperties(
                                new DocumentFormat.OpenXml.Drawing.Transform2D(
                                    new DocumentFormat.OpenXml.Drawing.Offset() { X = 0L, Y = 0L },
                                    new DocumentFormat.OpenXml.Drawing.Extents() { Cx = width, Cy = height }),
                                new DocumentFormat.OpenXml.Drawing.PresetGeometry(
                                    new DocumentFormat.OpenXml.Drawing.AdjustValueList()
                                )
                                { Preset = DocumentFormat.OpenXml.Drawing.ShapeTypeValues.Rectangle }))
                    )
                { Uri = Literals.GRAPHIC }))
                {
                    // Zero distances leave no extra space between the inline picture and the
                    // surrounding text.
                    DistanceFromTop = (UInt32Value)0U,
                    DistanceFromBottom = (UInt32Value)0U,
                    DistanceFromLeft = (UInt32Value)0U,
                    DistanceFromRight = (UInt32Value)0U,
                    EditId = Literals.EDIT_ID,
                }
            );

        wordprocessingDocument.MainDocumentPart.Document.Body.AppendChild(
            new Paragraph(new Run(element)));
    }
}
