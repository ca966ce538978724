/*
 * Declares Download, taking a Guid, a target path and an IProgress<double>.
 */
using System;

namespace Lanvolia.WcfClient.Business.Documents
{
    public interface IDownloadChunkedDocument
    {
        void Download(Guid documentDataId, string path, IProgress<double> progress);
    }
}
