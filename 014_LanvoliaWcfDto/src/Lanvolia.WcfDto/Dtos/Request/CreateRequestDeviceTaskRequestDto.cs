using System.Collections.Generic;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Request
{
    /// <summary>
    /// The Dto, that contains the device and additional properties.
    /// </summary>
    [DataContract]
    public class CreateRequestDeviceTaskRequestDto : CreateTaskRequestDto
    {
        /// <summary>
        /// Gets or sets the node id.
        /// </summary>
        /// <value>The node id.</value>
        [DataMember(Order = 1)]
        public int NodeId { get; set; }

        /// <summary>
        /// Gets or sets the device.
        /// </summary>
        /// <value>The device.</value>
        [DataMember(Order = 2)]
        public DeviceDto Device { get; set; }

        /// <summary>
        /// Gets or sets the device document links.
        /// </summary>
        /// <value>The device document links.</value>
        [DataMember(Order = 3)]
        public List<DeviceDocumentLinkDto> DeviceDocumentLinks { get; set; }
    }
}
