/*
 * A download token paired with the name to show for the download.
 */
using System;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Results
{
    public class DownloadInformation
    {
        public Guid DownloadToken { get; set; }
        public string DownloadName { get; set; }
    }
}
