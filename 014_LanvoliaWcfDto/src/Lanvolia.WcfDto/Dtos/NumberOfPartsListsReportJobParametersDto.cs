/*
 * Parameters for the NumberOfPartsLists report, tag 9 under JobParametersDto. OnlyBeneathNodeId
 * comes first here, followed by nullable From and To bounds that may be left out.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class NumberOfPartsListsReportJobParametersDto
        : JobParametersDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public int OnlyBeneathNodeId { get; set; }

        [DataMember(Order = 2)]
        public DateTime? From { get; set; }

        [DataMember(Order = 3)]
        public DateTime? To { get; set; }

        #endregion
    }
}
