using Lanvolia.WcfClient.Common.Entities.FileInformations;

using System;
using System.Linq;

namespace Lanvolia.WcfClient.Common.Entities.DocumentUpload
{
    /// <summary>
    /// Similar to <see cref="ChunkPackage"/> It represents a chunk of a file which needs to be downloaded from the FileServer.
    /// Tais DTO replaces <see cref="DownloadFileChunkPackage"/>.
    /// </summary>
    public class DownloadedChunkPackage
    {
        /// <summary>
        /// HasMoreChunksToDownload tells the caller whether to ask for another chunk. All values
        /// are fixed once built, but the buffer is held by reference.
        /// </summary>
        public DownloadedChunkPackage(Guid documentDataId, long offset, byte[] buffer, bool hasMoreChunksToDownload)
        {
            DocumentDataId = documentDataId;
            Offset = offset;
            Buffer = buffer;
            HasMoreChunksToDownload = hasMoreChunksToDownload;
        }

        public Guid DocumentDataId { get; }
        public long Offset { get; }
        public byte[] Buffer { get; }
        public bool HasMoreChunksToDownload { get; }
    }
}
