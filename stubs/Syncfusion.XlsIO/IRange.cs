// Stand-in of Syncfusion.XlsIO (a paid library, not to be used): the members EplanDocumentExportHelper calls, over ClosedXML.
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public interface IRange
    {
        /// <summary>The cell at the 1-based row and column of the sheet.</summary>
        IRange this[int row, int column] { get; }

        /// <summary>The cells at an address such as "A1" or "A1:C3".</summary>
        IRange this[string address] { get; }

        int Row { get; }

        int Column { get; }

        /// <summary>The text of the first cell as Excel shows it (its number format applied).</summary>
        string DisplayText { get; }

        /// <summary>The value of the first cell as text; setting it sets every cell of the range.</summary>
        string Value { get; set; }
    }

    internal class XlsRange : IRange
    {
        private readonly IXLWorksheet _worksheet;
        private readonly IXLRange _range;

        public XlsRange(IXLWorksheet worksheet, IXLRange range)
        {
            _worksheet = worksheet;
            _range = range;
        }

        public IRange this[int row, int column]
        {
            get { return new XlsRange(_worksheet, _worksheet.Range(row, column, row, column)); }
        }

        public IRange this[string address]
        {
            get { return new XlsRange(_worksheet, _worksheet.Range(address)); }
        }

        public int Row
        {
            get { return _range.RangeAddress.FirstAddress.RowNumber; }
        }

        public int Column
        {
            get { return _range.RangeAddress.FirstAddress.ColumnNumber; }
        }

        public string DisplayText
        {
            get { return _range.FirstCell().GetFormattedString(); }
        }

        public string Value
        {
            get { return _range.FirstCell().GetString(); }
            set { _range.Value = value; }
        }
    }
}
