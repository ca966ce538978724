/*
 * Request contract naming a source universal approval by id and the node id it is approved in.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class CopyUniversalApprovalAsReferenceUniversalApprovalDto
    {
        [DataMember(Order = 1)]
        public int SourceUniversalApprovalId { get; set; }
        [DataMember(Order = 2)]
        public int ApprovedInNodeId { get; set; }
    }
}
