/*
 * Holds a successful and a failed result object; nothing here forces exactly one of them to be
 * set.
 */
namespace Lanvolia.WcfClient.Common.Entities.Jobs.Results
{
    public class PartsListExcelImportJobResult : JobResult
    {
        public SuccessfulPartsListImportResult Successful { get; set; }
        public FailedPartsListImportResult Failed { get; set; }
    }
}
