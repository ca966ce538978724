/*
 * Shows or saves a document. URL documents are handed straight to the opener. Stored documents are
 * downloaded in chunks, by their data id, to a file and then opened. When the downloaded file
 * fails its hash check, the caller's error callback runs instead of an exception reaching the
 * caller.
 */
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces;
using System;
using System.IO;

namespace Lanvolia.WcfClient.Presenter.Infrastructure
{
    public class DownloadDocument : IDownloadDocument
    {
        private readonly IDownloadChunkedDocument _downloadChunkedDocument;
        private readonly IOpen _open;

        public DownloadDocument(IDownloadChunkedDocument downloadChunkedDocument, IOpen open)
        {
            _downloadChunkedDocument = downloadChunkedDocument;
            _open = open;
        }

        public void GetDataAndShowDocument(Document document, Action showDownloadErrorAction)
        {
            // A URL document has no stored data to fetch, so its name is passed to the opener as
            // it is.
            if (document.IsUrl)
            {
                _open.File(document.DocumentName);
            }
            else
            {
                // Unique temp name with the document type as its extension: Path.GetTempPath()
                // plus a new GUID plus "." plus "pdf" gives "<temp dir><guid>.pdf", so the opener
                // can choose an application by extension.
                var tempFileName = Path.GetTempPath() + Guid.NewGuid() + "." + document.DocumentType;
                try
                {
                    // A stored document needs DocumentDataId set, or .Value throws before any
                    // download starts. The progress callback ignores every report.
                    _downloadChunkedDocument.Download(document.DocumentDataId.Value, tempFileName, new Progress<double>(percent => { }));
                    _open.File(tempFileName);
                }
                catch (InvalidHashOfDownloadedFileException ex)
                {
                    // Only a failed hash check is turned into the callback, and the file is then
                    // not opened; any other exception still reaches the caller.
                    showDownloadErrorAction();
                }
            }
        }

        /// <summary>
        /// Saves to a path the caller chooses and does not open the file. IsUrl is not checked, so
        /// the document must have a data id.
        /// </summary>
        public void DownloadFile(Document document, Action showDownloadErrorAction, string fileName)
        {
            try
            {
                _downloadChunkedDocument.Download(document.DocumentDataId.Value, fileName, new Progress<double>(percent => { }));                
            }
            catch (InvalidHashOfDownloadedFileException ex)
            {
                showDownloadErrorAction();
            }
        }
    }
}
