using System;
using Lanvolia.WcfClient.Common.Entities.FileInformations;

namespace Lanvolia.WcfClient.Common.Entities.DocumentUpload
{
    /// <summary>
    /// These classes replace the DTOs that were generated in FileServer.Common.Services.
    /// They map to the <see cref="FileInformation"/>
    /// </summary>
    public abstract class ChunkInfo
    {
        /// <summary>
        /// Protected, so only derived messages such as ChunkPackage and UploadCommit can be created
        /// with an upload identifier.
        /// </summary>
        protected ChunkInfo(Guid uploadIdentifier)
        {
            UploadIdentifier = uploadIdentifier;
        }

        /// <summary>
        /// Get-only, so the identifier is fixed once the message is built.
        /// </summary>
        public Guid UploadIdentifier { get; }
    }
}
