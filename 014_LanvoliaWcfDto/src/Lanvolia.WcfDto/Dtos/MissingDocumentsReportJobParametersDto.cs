/*
 * Parameters for the MissingDocuments report, tag 14 under JobParametersDto: manufacturer ids, an
 * optional OEM id that may be null, and a flag named for leaving out locked or erroneous devices.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class MissingDocumentsReportJobParametersDto
        : JobParametersDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public IList<int> ManufacturerIds { get; set; }

        [DataMember(Order = 2)]
        public int? OemId { get; set; }

        [DataMember(Order = 3)]
        public bool IgnoreLockedOrErroneousDevices { get; set; }

        #endregion
    }
}
