/*
 * One downloaded chunk: its bytes, the offset they start at, and whether more chunks follow for
 * this Token.
 */
using System;

namespace Lanvolia.WcfClient.Common.Entities.FileInformations
{
    public class DownloadedFileChunkPackage
    {
        public Guid Token { get; set; }

        public long Offset { get; set; }

        public byte[] Buffer { get; set; }

        public bool HasMoreChunksToDownload { get; set; }
    }
}
