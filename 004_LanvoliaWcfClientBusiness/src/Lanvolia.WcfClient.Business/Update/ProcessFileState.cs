/*
 * Bundles one server file with the application and backup paths that the single-file update step
 * receives as its only argument.
 */
using Lanvolia.WcfClient.Common.Entities.FileInformations;

namespace Lanvolia.WcfClient.Business.Update
{
    public class ProcessFileState
    {
        public ServerFileInformation ServerFileInformation { get; set; }
        public string UniqueBackupDirectoryPath { get; set; }
        public string ApplicationDirectoryPath { get; set; }
    }
}
