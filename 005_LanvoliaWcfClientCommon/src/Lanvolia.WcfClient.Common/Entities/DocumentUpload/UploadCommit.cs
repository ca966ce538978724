using Lanvolia.WcfClient.Common.Entities.FileInformations;

using System;

namespace Lanvolia.WcfClient.Common.Entities.DocumentUpload
{
    /// <summary>
    /// Commit a document upload so that the FileServer knows to start transferring the temp file and associated database information to its final location.
    /// Tais DTO replaces <see cref="FileServer.Common.Services.UploadCommit"/> which is one of the DTOs that were generated in FileServer.Common.Services.
    /// </summary>
    public class UploadCommit : ChunkInfo
    {
        /// <summary>
        /// Commits the upload named by the inherited identifier. The hash string is stored
        /// unchecked, in whatever format the sender produced.
        /// </summary>
        public UploadCommit(Guid uploadIdentifier, string md5Hash) : base(uploadIdentifier)
        {
            Md5Hash = md5Hash;
        }

        public string Md5Hash { get; }
    }
}
