/*
 * Export result holding download information, with fixed save defaults for a PDF file: the pdf
 * extension and the filter key DocumentFilter_PdfDocument.
 */
using System.Diagnostics.CodeAnalysis;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Results
{
    public class PartsListStatusReportExportJobResult : JobResult, IHaveDownloadInformation
    {
        [ExcludeFromCodeCoverage]
        public DownloadInformation DownloadInformation { get; set; }

        public string DefaultFileExtension => "pdf";
        public string DefaultFileFilter => "DocumentFilter_PdfDocument";
    }
}
