/*
 * Export result holding download information, with fixed save defaults for an Excel file: the xlsx
 * extension and the filter key DocumentFilter_ExcelDocument.
 */
using System.Diagnostics.CodeAnalysis;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Results
{
    public class PartsListItemsPerNodeAnalyzerExportJobResult : JobResult, IHaveDownloadInformation
    {
        [ExcludeFromCodeCoverage]
        public DownloadInformation DownloadInformation { get; set; }

        public string DefaultFileExtension => "xlsx";
        public string DefaultFileFilter => "DocumentFilter_ExcelDocument";
    }
}
