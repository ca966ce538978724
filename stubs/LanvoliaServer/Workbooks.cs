// Stand-in of the Lanvolia server: the Excel workbooks of its templates, imports and exports, read and written through ClosedXML.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace LanvoliaServer
{
    public static class Workbooks
    {
        /// <summary>A workbook of one sheet: a header row naming the columns, then one row for each item.</summary>
        public static byte[] Write(string sheetName, IList<string> columns, IEnumerable<IList<object>> rows)
        {
            using (var workbook = new XLWorkbook())
            using (var stream = new MemoryStream())
            {
                IXLWorksheet sheet = workbook.AddWorksheet(sheetName);
                int row = 1;
                foreach (IList<object> cells in new[] { columns.Cast<object>().ToList() }.Concat(rows))
                {
                    for (int column = 0; column < cells.Count; column++)
                    {
                        sheet.Cell(row, column + 1).Value = cells[column];
                    }

                    row++;
                }

                workbook.SaveAs(stream);
                return stream.ToArray();
            }
        }

        /// <summary>The rows of the first sheet beneath its header row, each cell by its column's name; empty rows are left out.</summary>
        public static List<Dictionary<string, string>> Read(byte[] data)
        {
            using (var workbook = new XLWorkbook(new MemoryStream(data)))
            {
                IXLWorksheet sheet = workbook.Worksheet(1);
                IXLRangeRow header = sheet.RangeUsed().FirstRow();
                return sheet.RangeUsed().RowsUsed().Skip(1)
                    .Select(r => header.Cells().ToDictionary(c => c.GetString(), c => r.Cell(c.Address.ColumnNumber - header.FirstCell().Address.ColumnNumber + 1).GetString()))
                    .ToList();
            }
        }
    }
}
