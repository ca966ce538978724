/*
 * Fills an Excel workbook with the paths of device documents that it downloads. StartProcessing
 * reads the file, opens it with Syncfusion XlsIO and walks each worksheet that has more than one
 * row and one column. For each data row it reads a device id from the last used column, loads the
 * composed device, downloads its non-URL documents into a folder named after columns 4 and 3, and
 * writes each saved path into column 5 onward. _currentWorkSheet and _currentRow carry the
 * position from the reading loop to WriteFilePathToColumn, so one instance must not run two
 * exports at once.
 */
using System;
using System.IO;

using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Exceptions;

using Syncfusion.XlsIO;

namespace Lanvolia.WcfClient.Business
{
    public class EplanDocumentExportHelper : IEplanDocumentExportHelper
    {
        /// <summary>
        /// Prefix placed before every non-empty relative path written to the sheet; empty values
        /// are written without it.
        /// </summary>
        private const string FilePathPrefix = @"$(EPLAN_DATA)\Dokumente\MB\";

        private readonly IDeviceDocumentService _deviceDocumentService;
        private readonly IComposedDeviceService _composedDeviceService;
        private readonly IDownloadChunkedDocument _downloadChunkedDocument;
        private string _targetDocumentPath;
        private IWorksheet _currentWorkSheet;
        /// <summary>
        /// Row being processed; ReadWorkSheet sets it and WriteFilePathToColumn reads it to know
        /// which row to write.
        /// </summary>
        private int _currentRow;
        private string _originalFileName;
        /// <summary>
        /// Set per worksheet to the count of used columns, so the device id is always read from the
        /// last used column.
        /// </summary>
        private int _deviceIdColumn;

        public EplanDocumentExportHelper(
            IDeviceDocumentService deviceDocumentService,
            IComposedDeviceService composedDeviceService,
            IDownloadChunkedDocument downloadChunkedDocument)
        {
            _deviceDocumentService = deviceDocumentService;
            _composedDeviceService = composedDeviceService;
            _downloadChunkedDocument = downloadChunkedDocument;
        }

        public void StartProcessing(string fileName, string targetDocumentPath)
        {
            _originalFileName = fileName;
            // The file is read fully into memory and parsed from a MemoryStream; results go to a
            // separate _MODIFIED.xlsx file, not back into fileName.
            var bytes = File.ReadAllBytes(fileName);

            // Must be set before parsing because ReadWorkSheet builds folder paths from it. It is
            // joined with no separator, so it needs a trailing backslash for the item folders to
            // nest inside it.
            _targetDocumentPath = targetDocumentPath;

            using (var memoryStream = new MemoryStream(bytes))
            {
                ReadExcelFile(memoryStream);
            }
        }

        private int? ParseDeviceId(IWorksheet worksheet, int row)
        {
            var cellText = ReadCellText(worksheet, row, _deviceIdColumn);
            // Only text that contains '@' and ends with ';' is accepted; anything else, including
            // an empty cell, yields null, and the caller then clears column 5.
            if (string.IsNullOrEmpty(cellText) || !cellText.Contains("@") || !cellText.EndsWith(";"))
            {
                return null;
            }

            // Example: "abc@123;" → trim ';' → "abc@123" → split on '@' → element [1] "123" → 123.
            return int.Parse(ReadCellText(worksheet, row, _deviceIdColumn).TrimEnd(';').Split('@')[1]);
        }

        private static string ReadCellText(IWorksheet worksheet, int row, int col)
        {
            return worksheet.Range[row, col].DisplayText;
        }

        private void ReadExcelFile(Stream stream)
        {
            using (var excelEngine = new ExcelEngine())
            {
                IWorkbook fileData = null;
                try
                {
                    // ExcelOpenType.Automatic lets XlsIO detect the workbook format from the
                    // stream.
                    fileData = excelEngine.Excel.Workbooks.Open(stream, ExcelOpenType.Automatic);
                    ParseWorkbook(fileData);
                }
                finally
                {
                    // Saving in finally keeps the values written before a failure in the
                    // _MODIFIED.xlsx file while the exception still propagates.
                    if (fileData != null)
                    {
                        fileData.SaveAs(_originalFileName + "_MODIFIED.xlsx");
                        fileData.Close();
                    }
                }
            }
        }

        private void ParseWorkbook(IWorkbook workbook)
        {
            // All worksheets, which have content are taken into account.
            foreach (var worksheet in workbook.Worksheets)
            {
                // Worksheets with only one row or one column are skipped, and their cells stay
                // unchanged.
                if (worksheet.Rows.Length > 1 && worksheet.Columns.Length > 1)
                {
                    _currentWorkSheet = worksheet;
                    ReadWorkSheet(worksheet);
                }
            }
        }

        private void ReadWorkSheet(IWorksheet worksheet)
        {
            var rowsDim = worksheet.Rows.Length;
            _deviceIdColumn = worksheet.Columns.Length;

            // Row 1 is treated as the header; data rows run from 2 up to the used row count.
            _currentRow = 2;

            while (_currentRow <= rowsDim)
            {
                var itemNumber = ReadCellText(worksheet, _currentRow, 4);

                // A column 4 value of exactly "HER" (ordinal, case-sensitive) only clears column
                // 5, with no lookup or download.
                if (itemNumber.Equals("HER"))
                {
                    WriteFilePathToColumn(string.Empty,5);
                    _currentRow++;
                    continue;
                }

                var orderNumber = ReadCellText(worksheet, _currentRow, 3);
                // Characters that Windows forbids in file names become '_', e.g. "A/B:1" →
                // "A_B_1", so the order number can name a folder.
                var orderNumberReplaced = ReplaceNotAllowedCharactersForFilename(orderNumber);

                if (string.IsNullOrEmpty(orderNumber))
                {
                    WriteFilePathToColumn(string.Empty, 5);
                    _currentRow++;
                    continue;
                }

                var deviceId = ParseDeviceId(worksheet, _currentRow);
                if (!deviceId.HasValue)
                {
                    WriteFilePathToColumn(string.Empty, 5);
                    _currentRow++;
                    continue;
                }

                // Create file path
                var composedDevice = _composedDeviceService.GetComposedDeviceForDetailControl(deviceId.Value);

                // Example: target C:\out\, item 12, order A/B → folder C:\out\12\A_B\.
                var currentTargetDocumentPath = _targetDocumentPath + itemNumber + @"\" + orderNumberReplaced + @"\";
                SaveDeviceDocuments(composedDevice, currentTargetDocumentPath);

                _currentRow++;
            }
        }

        private string ReplaceNotAllowedCharactersForFilename(string orderNumber)
        {
            return orderNumber
                .Replace('\\', '_')
                .Replace('/', '_')
                .Replace(':', '_')
                .Replace('*', '_')
                .Replace('?', '_')
                .Replace('"', '_')
                .Replace('<', '_')
                .Replace('>', '_')
                .Replace('|', '_');
        }

        private void CreateDirectoryIfNotExists(string targetPath)
        {
            if (!Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
            }
        }

        private void SaveDeviceDocuments(ComposedDevice device, string targetPath)
        {
            // Saves the documents to the filesystem. Creates the target directory if necessary.
            var fileColumn = 5;
            // Tracks whether any document got a column; a device with no documents, or only URL
            // documents, still has column 5 cleared.
            var atLeastOneFileSaved = false;
            foreach (var link in device.DocumentLinks)
            {
                var document = _deviceDocumentService.GetDocumentById(link.DeviceDocumentId);
                // Documents that the service does not return, or that are stored as URLs, are not
                // downloaded and take no column.
                if (document == null || document.IsUrl)
                {
                    continue;
                }

                var file = targetPath + document.DocumentName;
                // The folder is created only when a document is about to be saved, so devices
                // without files leave no empty folder.
                CreateDirectoryIfNotExists(targetPath);

                try
                {
                    _downloadChunkedDocument.Download(document.DocumentDataId.Value, file, new Progress<double>(percent => { }));
                }
                catch (InvalidHashOfDownloadedFileException) { }

                // Removing _targetDocumentPath leaves a path relative to the export root, e.g.
                // C:\out\12\A_B\x.pdf → 12\A_B\x.pdf; each further document goes one column to the
                // right.
                WriteFilePathToColumn(file.Replace(this._targetDocumentPath, string.Empty), fileColumn);
                fileColumn++;
                atLeastOneFileSaved = true;
            }

            if (!atLeastOneFileSaved)
            {
                WriteFilePathToColumn(string.Empty, fileColumn);
                return;
            }
        }

        private void WriteFilePathToColumn(string filePath, int columnNumber)
        {
            // An empty path is written as is, without the prefix, which clears the cell.
            if (string.IsNullOrEmpty(filePath))
            {
                this._currentWorkSheet.Range[this._currentRow, columnNumber].Value = filePath;
                return;
            }

            this._currentWorkSheet.Range[this._currentRow, columnNumber].Value = FilePathPrefix + filePath;
        }
    }
}
