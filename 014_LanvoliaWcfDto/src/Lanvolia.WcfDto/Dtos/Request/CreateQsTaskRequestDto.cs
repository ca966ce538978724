using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
    /// <summary>
    /// The data transfer object to request the task creation.
    /// </summary>
    [DataContract]
    public class CreateQsTaskRequestDto : CreateTaskRequestDto
    {
        /// <summary>
        /// Gets or sets the device ids.
        /// </summary>
        /// <value>The device ids.</value>
        [DataMember(Order = 1)]
        public List<int> DeviceIds { get; set; }
    }
}
