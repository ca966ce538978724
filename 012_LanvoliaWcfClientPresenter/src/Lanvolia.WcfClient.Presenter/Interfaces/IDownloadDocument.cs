using System;
using Lanvolia.WcfClient.Common.Entities.Documents;

namespace Lanvolia.WcfClient.Presenter.Interfaces
{
    public interface IDownloadDocument
    {
        /// <summary>
        /// Failures are reported through showDownloadErrorAction rather than through a return
        /// value.
        /// </summary>
        void GetDataAndShowDocument(Document document, Action showDownloadErrorAction);

        /// <summary>
        /// Downloads the document content.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="showDownloadErrorAction">The show download error action.</param>
        /// <param name="fileName">The file name where the content should be saved. If null or empty string, it depends on the caller how the file name should be set.</param>
        void DownloadFile(Document document, Action showDownloadErrorAction, string fileName);
    }
}
