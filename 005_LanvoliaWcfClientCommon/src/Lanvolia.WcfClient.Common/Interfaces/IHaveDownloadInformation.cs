/*
 * An item with download information, plus the default file extension and the file-dialog filter
 * used to save it.
 */
using Lanvolia.WcfClient.Common.Entities.Jobs.Results;

namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IHaveDownloadInformation
    {
        DownloadInformation DownloadInformation { get; set; }

        string DefaultFileExtension { get; }

        string DefaultFileFilter { get; }
    }
}
