// Stand-in of Syncfusion.XlsIO (a paid library, not to be used): the members EplanDocumentExportHelper calls, over ClosedXML.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }

        void SaveAs(string fileName);

        void Close();
    }

    public interface IWorksheets : IEnumerable<IWorksheet>
    {
        int Count { get; }

        IWorksheet this[int index] { get; }
    }

    internal class XlsWorkbook : IWorkbook, IWorksheets
    {
        private XLWorkbook _workbook;

        public XlsWorkbook(XLWorkbook workbook)
        {
            _workbook = workbook;
        }

        public IWorksheets Worksheets
        {
            get { return this; }
        }

        public int Count
        {
            get { return _workbook.Worksheets.Count; }
        }

        /// <summary>The worksheet at the zero-based index.</summary>
        public IWorksheet this[int index]
        {
            get { return new XlsWorksheet(_workbook.Worksheet(index + 1)); }
        }

        public void SaveAs(string fileName)
        {
            _workbook.SaveAs(fileName);
        }

        public void Close()
        {
            if (_workbook != null)
            {
                _workbook.Dispose();
                _workbook = null;
            }
        }

        public IEnumerator<IWorksheet> GetEnumerator()
        {
            return _workbook.Worksheets.Select(w => (IWorksheet)new XlsWorksheet(w)).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
