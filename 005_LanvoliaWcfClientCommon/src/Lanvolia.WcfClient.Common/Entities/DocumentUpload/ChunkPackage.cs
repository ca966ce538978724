using System;
using System.Linq;

namespace Lanvolia.WcfClient.Common.Entities.DocumentUpload
{
    /// <summary>
    /// Represents a chunk or a part of a file which is sent from client to server.
    /// Legacy: Should be ==> UploadInformation with ChunkInfo Properties. <see cref="UploadInformation"/>
    /// </summary>
    public class ChunkPackage : ChunkInfo
    {
        /// <summary>
        /// The buffer array is stored by reference, so changing that array after construction also
        /// changes this package's content.
        /// </summary>
        public ChunkPackage(Guid uploadIdentifier, long offset, byte[] buffer) : base(uploadIdentifier)
        {
            Offset = offset;
            Buffer = buffer;
        }
        public long Offset { get; }
        public byte[] Buffer { get; }
    }
}
