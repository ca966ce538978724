/*
 * Declares Upload of a path with IProgress<double> reporting and an Action<Guid> callback.
 */
using System;

namespace Lanvolia.WcfClient.Business.Documents
{
    public interface IUploadChunkedDocument
    {
        void Upload(string path, IProgress<double> progress, Action<Guid> afterUploadCommitted);
    }
}
