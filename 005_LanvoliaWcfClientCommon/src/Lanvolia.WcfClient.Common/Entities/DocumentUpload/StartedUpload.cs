using System;

namespace Lanvolia.WcfClient.Common.Entities.DocumentUpload
{
    /// <summary>
    /// File Upload: Receive from Service: The chunked size of the file.
    /// </summary>
    public class StartedUpload
    {
        /// <summary>
        /// File Upload: Receive from Service: The chunked size of the file.
        /// </summary>
        /// <param name="uploadIdentifier"></param>
        /// <param name="desiredChunkSizeInBytes"></param>
        public StartedUpload(Guid uploadIdentifier, int desiredChunkSizeInBytes)
        {
            // The chunk size is an int, so one chunk cannot exceed int.MaxValue bytes, the most a
            // single byte array can hold.
            DesiredChunkSizeInBytes = desiredChunkSizeInBytes;
            UploadIdentifier = uploadIdentifier;
        }

        public Guid UploadIdentifier { get; }
        public int DesiredChunkSizeInBytes { get; }
    }
}
