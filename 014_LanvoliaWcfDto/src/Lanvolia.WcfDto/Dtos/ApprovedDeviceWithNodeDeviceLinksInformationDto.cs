using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// Storage class for information about freigegerätetyp counter groups for a device in nodes and the number of the according freigegeräten
    /// </summary>
    [DataContract]
    public class ApprovedDeviceWithNodeDeviceLinksInformationDto
    {
        /// <summary>
        /// Gibt die positiven Informationen zu den freigegerätetypen für das Gerät an.
        /// </summary>
        [DataMember(Order=1)]
        public IList<ApprovedDeviceLinkTypeInformationDto> ApprovedNodeDeviceLinkInformationEntries { get; set; }
        /// <summary>
        /// Gibt das Gerät als ComposedDeviceDto an.
        /// </summary>
        [DataMember(Order=2)]
        public ComposedDeviceDto ComposedDevice { get; set; }
    }
}
