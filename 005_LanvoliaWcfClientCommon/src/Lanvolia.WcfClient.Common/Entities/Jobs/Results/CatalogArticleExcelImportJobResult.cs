using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Results
{
    /// <summary>
    /// Used to Transfer data from the Environment.WcfServer to Local.Client to inform
    /// the client about the success/failure of the excel import after the job has completed.
    /// </summary>
    public class CatalogArticleExcelImportJobResult : JobResult
    {
        /// <summary>
        /// Both lists start empty, so a result with nothing unknown has empty lists rather than
        /// null.
        /// </summary>
        public CatalogArticleExcelImportJobResult()
        {
            UnknownColumns = new List<string>();
            UnknownDeviceClasses = new List<string>();
        }
        public List<string> UnknownColumns { get; set; }
        public List<string> UnknownDeviceClasses { get; set; }
    }
}
