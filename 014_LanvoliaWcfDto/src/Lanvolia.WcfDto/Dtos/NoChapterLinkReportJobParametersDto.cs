/*
 * Parameters for the NoChapterLink report, tag 10 under JobParametersDto: manufacturer ids and a
 * non-nullable OnlyBeneathNodeId, which is 0 when not set.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class NoChapterLinkReportJobParametersDto
        : JobParametersDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public IList<int> ManufacturerIds { get; set; }

        [DataMember(Order = 2)]
        public int OnlyBeneathNodeId { get; set; }

        #endregion
    }
}
