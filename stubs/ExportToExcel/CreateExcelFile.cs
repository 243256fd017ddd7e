// Stands in for the outside ExportToExcel library (CreateExcelFile.CreateExcelDocument): writes the workbook through DocumentFormat.OpenXml.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace ExportToExcel
{
  public static class CreateExcelFile
  {
    // one worksheet per entry (name -> rows of cells); numbers go in as numbers, the rest as text
    public static bool CreateExcelDocument(Dictionary<string, List<List<string>>> sheets, string file)
    {
      using (SpreadsheetDocument doc = SpreadsheetDocument.Create(file, SpreadsheetDocumentType.Workbook))
      {
        WorkbookPart wb = doc.AddWorkbookPart();
        wb.Workbook = new Workbook();
        Sheets list = wb.Workbook.AppendChild(new Sheets());
        uint id = 1;
        foreach (KeyValuePair<string, List<List<string>>> s in sheets)
        {
          SheetData data = new SheetData();
          foreach (List<string> row in s.Value)
            data.AppendChild(new Row(row.Select(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) && !double.IsNaN(d) && !double.IsInfinity(d)
              ? new Cell { DataType = CellValues.Number, CellValue = new CellValue(v) }
              : new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(v ?? "") { Space = SpaceProcessingModeValues.Preserve }) })));
          WorksheetPart ws = wb.AddNewPart<WorksheetPart>();
          ws.Worksheet = new Worksheet(data);
          string name = Regex.Replace(s.Key, @"[\[\]:*?/\\]", "_");
          list.AppendChild(new Sheet { Id = wb.GetIdOfPart(ws), SheetId = id++, Name = name.Length > 31 ? name.Substring(0, 31) : name });
        }
        wb.Workbook.Save();
      }
      // Always true: a failure, such as a file that cannot be created, throws out of the method,
      // unlike the ExportToExcel library, which catches the exception and returns false.
      return true;
    }
  }
}
