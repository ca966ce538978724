using System;

namespace Lanvolia.WcfClient.Common.Entities.DocumentUpload
{
    /// <summary>
    /// Represents the information the client sends the FileServer to indicate a chunk needs to be prepared for download.
    /// </summary>
    public class DownloadChunkPackage
    {
        /// <summary>
        /// Both values are stored as given with no bounds check, so any offset rule belongs to the
        /// receiver.
        /// </summary>
        public DownloadChunkPackage(Guid documentDataId, long offset)
        {
            DocumentDataId = documentDataId;
            Offset = offset;
        }

        public Guid DocumentDataId { get; }
        public long Offset { get; }

    }
}
