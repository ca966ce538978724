// Stand-in of Syncfusion.XlsIO (a paid library, not to be used): the members EplanDocumentExportHelper calls, over ClosedXML.
using System;

namespace Syncfusion.XlsIO
{
    /// <summary>The entry point: an Excel application whose workbooks are read and written with ClosedXML.</summary>
    public class ExcelEngine : IDisposable
    {
        private readonly XlsApplication _excel = new XlsApplication();

        public IApplication Excel
        {
            get { return _excel; }
        }

        public void Dispose()
        {
            _excel.CloseAll();
        }
    }

    /// <summary>How a workbook is opened; ClosedXML reads .xlsx only, so every value reads it as such.</summary>
    public enum ExcelOpenType
    {
        Automatic,
        CSV,
        SpreadsheetML,
        SpreadsheetML2007,
        SpreadsheetML2010
    }
}
