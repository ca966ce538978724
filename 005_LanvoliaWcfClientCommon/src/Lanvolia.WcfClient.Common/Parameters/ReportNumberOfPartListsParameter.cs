/*
 * Extends ReportParameter with typed NumberOfPartsListsReportJobParameters as RequestParameters.
 * The class name differs from the file name.
 */
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Jobs.Parameters;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ReportNumberOfPartsListsParameter : ReportParameter
    {
        public NumberOfPartsListsReportJobParameters RequestParameters { get; set; }
    }
}
