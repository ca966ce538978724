/*
 * Pairs a universal approval filter with sample test data, so both can be sent together to check
 * the filter against the sample.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class UniversalApprovalFilterCheckDto
    {
        [DataMember(Order = 1)]
        public UniversalApprovalFilterDto Filter { get; set; }
        [DataMember(Order = 2)]
        public UniversalApprovalTestDataDto TestData { get; set; }
    }
}
