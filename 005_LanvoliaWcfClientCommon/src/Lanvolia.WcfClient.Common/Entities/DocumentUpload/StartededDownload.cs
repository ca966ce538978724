using Lanvolia.WcfClient.Common.Entities.FileInformations;

using System;

namespace Lanvolia.WcfClient.Common.Entities.DocumentUpload
{
    /// <summary>
    /// Represents the information the client recieves when it first connects to the FileServer.
    /// Tais DTO replaces <see cref="StartedFileDownload"/>. <see cref="FileServer.Common.Services.StartedDownload"/>
    /// </summary>
    public class StartedDownload
    {
        /// <summary>
        /// The total size is a long, so it can describe files larger than any single chunk's byte
        /// array could hold.
        /// </summary>
        public StartedDownload(Guid documentDataId, long totalFileSizeInBytes)
        {
            DocumentDataId = documentDataId;
            TotalFileSizeInBytes = totalFileSizeInBytes;
        }

        public Guid DocumentDataId { get; }
        public long TotalFileSizeInBytes { get; }
    }
}
