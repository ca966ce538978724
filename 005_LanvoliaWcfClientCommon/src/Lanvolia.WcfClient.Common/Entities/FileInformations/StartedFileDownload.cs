/*
 * Download start data: a Token and the total file size in bytes.
 */
using System;

namespace Lanvolia.WcfClient.Common.Entities.FileInformations
{
    public class StartedFileDownload
    {
        public Guid Token { get; set; }
        public long TotalFileSizeInBytes { get; set; }
    }
}
