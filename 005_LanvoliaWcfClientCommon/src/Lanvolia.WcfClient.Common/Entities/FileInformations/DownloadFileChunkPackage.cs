/*
 * Request for one download chunk. The constructor stores the document data id as Token, along with
 * the offset the chunk starts at.
 */
using System;

namespace Lanvolia.WcfClient.Common.Entities.FileInformations
{
    public class DownloadFileChunkPackage
    {
        public Guid Token { get; set; }
        public long Offset { get; set; }

        public DownloadFileChunkPackage(Guid documentDataId, long currentOffset)
        {
            Token = documentDataId;
            Offset = currentOffset;
        }
    }
}
