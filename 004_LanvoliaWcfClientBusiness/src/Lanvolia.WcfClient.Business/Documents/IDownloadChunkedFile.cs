/*
 * Same Download signature as IDownloadChunkedDocument: a Guid, a path and an IProgress<double>.
 */
using System;

namespace Lanvolia.WcfClient.Business.Documents
{
    public interface IDownloadChunkedFile
    {
        void Download(Guid documentDataId, string path, IProgress<double> progress);
    }
}
