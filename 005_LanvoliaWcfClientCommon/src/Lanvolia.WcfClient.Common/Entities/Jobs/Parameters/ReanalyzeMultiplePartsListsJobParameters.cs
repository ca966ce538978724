/*
 * Lists the parts lists to reanalyze. The constructor starts with an empty list, so items can be
 * added without a null check.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.PartsLists;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Parameters
{
    public class ReanalyzeMultiplePartsListsJobParameters : JobParameters
    {
        public ReanalyzeMultiplePartsListsJobParameters()
        {
            PartsLists = new List<PartsList>();
        }

        public IList<PartsList> PartsLists { get; set; }
    }
}
