/*
 * Pairs a reference universal approval id with an approved-in node id.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class CreateTargetUniversalApprovalDto
    {
        [DataMember(Order = 1)] public int ReferenceUniversalApprovalId { get; set; }

        [DataMember(Order = 2)] public int ApprovedInNodeId { get; set; }
    }
}
