namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.FileInformations;

    /// <summary>
    /// The result type matches the input of IFileUpdater.RunUpdateProcess.
    /// </summary>
    public interface IUpdateService
    {
        /// <summary>
        /// Gets the server file information of all required files.
        /// </summary>
        /// <returns>
        /// A list of ServerFileInformation.
        /// </returns>
        IEnumerable<ServerFileInformation> GetServerFileInformation();
    }
}
