/*
 * Extends ReportParameter with typed MissingDocumentsReportJobParameters as the report's
 * RequestParameters.
 */
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ReportMissingDocumentsParameter : ReportParameter
    {
        public MissingDocumentsReportJobParameters RequestParameters { get; set; }
    }

}
