/*
 * Sample article values that a UniversalApprovalFilterDto is checked against; here the
 * manufacturer is given by name, while the filter uses an id.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class UniversalApprovalTestDataDto
    {
        [DataMember(Order = 1)]
        public string ManufacturerName { get; set; }
        [DataMember(Order = 2)]
        public string ArticleNumber { get; set; }
        [DataMember(Order = 3)]
        public string ArticleType { get; set; }
        [DataMember(Order = 4)]
        public string Standard { get; set; }
        [DataMember(Order = 5)]
        public string Denomination { get; set; }
    }
}
