/*
 * Parameters for a used-devices report job, extending JobParametersDto: manufacturer ids, an
 * optional date range, a node id and a flag for including children.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class UsedDevicesReportJobParametersDto : JobParametersDto
    {
        [DataMember(Order = 1)]
        public IList<int> ManufacturerIds { get; set; }

        /// <summary>
        /// Both bounds are nullable, so either can be left unset.
        /// </summary>
        [DataMember(Order = 2)]
        public DateTime? From { get; set; }

        [DataMember(Order = 3)]
        public DateTime? To { get; set; }

        /// <summary>
        /// Not nullable, so it is 0 when never set.
        /// </summary>
        [DataMember(Order = 4)]
        public int OnlyBeneathNodeId { get; set; }

        [DataMember(Order = 5)]
        public bool IncludeChilds { get; set; }
    }
}
