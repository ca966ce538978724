/*
 * Why a parts list import failed: the missing columns, the missing mandatory columns (both as
 * multilanguage strings), and whether no parts list parameters were given.
 */
using System.Collections.Generic;
using Lanvolia.Common;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Results
{
    public class FailedPartsListImportResult
    {
        public string PartsListName { get; set; }
        public IEnumerable<MultilanguageString> MissingColumns { get; set; }
        public IEnumerable<MultilanguageString> MissingMandatoryColumns { get; set; }
        public bool NoPartsListParametersGiven { get; set; }
    }
}
