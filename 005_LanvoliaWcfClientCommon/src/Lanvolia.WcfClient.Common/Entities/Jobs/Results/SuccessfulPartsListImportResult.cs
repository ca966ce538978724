/*
 * Successful import result: the imported parts list, the columns that were missing, and the import
 * summary, so a success can still report missing columns.
 */
using System.Collections.Generic;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.PartsLists;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Results
{
    public class SuccessfulPartsListImportResult
    {
        public PartsList ImportedPartsList { get; set; }

        public IEnumerable<MultilanguageString> MissingColumns { get; set; }

        public PartsListImportSummary Summary { get; set; }
    }
}
