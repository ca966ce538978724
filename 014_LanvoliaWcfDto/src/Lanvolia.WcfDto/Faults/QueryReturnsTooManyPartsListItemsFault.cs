/*
 * Fault detail reporting the maximal number of parts list items a query may return.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Faults
{
    [DataContract]
    public class QueryReturnsTooManyPartsListItemsFault
    {
        [DataMember(Order = 1)]
        public int MaximalAmountOfPartsListItems { get; set; }
    }
}
