/*
 * Per-node parts list statistics: the node and its counts of valid and invalid parts lists, both
 * non-nullable ints that default to 0.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class PartsListStatisticsPerNodeInformationDto
    {
        [DataMember(Order = 1)]
        public NodeDto Node { get; set; }
        [DataMember(Order = 2)]
        public int NumberOfValidPartsLists { get; set; }
        [DataMember(Order = 3)]
        public int NumberOfInvalidPartsLists { get; set; }
    }
}
