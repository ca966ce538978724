/*
 * Export input: a node id to report beneath, plus GUI and data language strings.
 */
namespace Lanvolia.WcfClient.Common.Entities.Jobs.Parameters
{
    public class PartsListStatusReportExportJobParameters : JobParameters
    {
        public int BeneathNodeId { get; set; }
        public string GuiLanguage { get; set; }
        public string DataLanguage { get; set; }
    }
}
