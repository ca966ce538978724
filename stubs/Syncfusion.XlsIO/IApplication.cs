// Stand-in of Syncfusion.XlsIO (a paid library, not to be used): the members EplanDocumentExportHelper calls, over ClosedXML.
using System.Collections.Generic;
using System.IO;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public interface IApplication
    {
        IWorkbooks Workbooks { get; }
    }

    public interface IWorkbooks
    {
        IWorkbook Open(Stream stream, ExcelOpenType openType);
    }

    internal class XlsApplication : IApplication, IWorkbooks
    {
        private readonly List<XlsWorkbook> _openWorkbooks = new List<XlsWorkbook>();

        public IWorkbooks Workbooks
        {
            get { return this; }
        }

        public IWorkbook Open(Stream stream, ExcelOpenType openType)
        {
            // The open type goes unused and ClosedXML always parses the stream, whereas Syncfusion
            // picks its parser by that value, CSV included.
            var workbook = new XlsWorkbook(new XLWorkbook(stream));
            _openWorkbooks.Add(workbook);
            return workbook;
        }

        internal void CloseAll()
        {
            foreach (var workbook in _openWorkbooks)
            {
                workbook.Close();
            }

            _openWorkbooks.Clear();
        }
    }
}
