/*
 * Parameters for the LockedDevices report, tag 16 under JobParametersDto: manufacturer ids, a date
 * range and a node id. From and To are non-nullable, so an unset bound is sent as
 * DateTime.MinValue rather than left out.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class LockedDevicesReportJobParametersDto
        : JobParametersDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public IList<int> ManufacturerIds { get; set; }

        [DataMember(Order = 2)]
        public DateTime From { get; set; }

        [DataMember(Order = 3)]
        public DateTime To { get; set; }

        [DataMember(Order = 4)]
        public int OnlyBeneathNodeId { get; set; }

        #endregion
    }
}
