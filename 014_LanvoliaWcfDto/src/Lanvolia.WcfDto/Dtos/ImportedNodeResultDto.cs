/*
 * Result of a node import: the imported node, plus the Mfl ids listed as unknown.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class ImportedNodeResultDto
    {
        [DataMember(Order = 1)]
        public NodeDto Node { get; set; }

        [DataMember(Order = 2)]
        public IList<int> UnknownMflIds { get; set; }
    }
}
