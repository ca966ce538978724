// Stand-in of Syncfusion.XlsIO (a paid library, not to be used): the members EplanDocumentExportHelper calls, over ClosedXML.
using System.Linq;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public interface IWorksheet
    {
        string Name { get; }

        /// <summary>The rows of the used range, one range each.</summary>
        IRange[] Rows { get; }

        /// <summary>The columns of the used range, one range each.</summary>
        IRange[] Columns { get; }

        /// <summary>The sheet's cells: <c>Range[row, column]</c> (1-based) or <c>Range["A1"]</c>.</summary>
        IRange Range { get; }
    }

    internal class XlsWorksheet : IWorksheet
    {
        private readonly IXLWorksheet _worksheet;

        public XlsWorksheet(IXLWorksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public string Name
        {
            get { return _worksheet.Name; }
        }

        public IRange[] Rows
        {
            get
            {
                var used = _worksheet.RangeUsed();
                return used == null
                    ? new IRange[0]
                    : used.Rows().Select(r => (IRange)new XlsRange(_worksheet, r.AsRange())).ToArray();
            }
        }

        public IRange[] Columns
        {
            get
            {
                var used = _worksheet.RangeUsed();
                return used == null
                    ? new IRange[0]
                    : used.Columns().Select(c => (IRange)new XlsRange(_worksheet, c.AsRange())).ToArray();
            }
        }

        public IRange Range
        {
            get { return new XlsRange(_worksheet, _worksheet.Range(1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber)); }
        }
    }
}
