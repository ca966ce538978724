using System.Collections.Generic;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfDto.Dtos.Request
{
    /// <summary>
    /// The data transfer object to request the task creation.
    /// </summary>
    [DataContract]
    public class CreateDeviceTaskRequestDto : CreateTaskRequestDto
    {
        /// <summary>
        /// Gets or sets the device ids.
        /// </summary>
        /// <value>The device ids.</value>
        [DataMember(Order = 1)]
        public IList<int> DeviceIds { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is one task per user created.
        /// </summary>
        /// <value><c>true</c> if this instance is one task per user created; otherwise, <c>false</c>.</value>
        [DataMember(Order = 2)]
        public bool IsOneTaskPerUserCreated { get; set; }

        /// <summary>
        /// Gets or sets the recipient ids.
        /// </summary>
        /// <value>The recipient ids.</value>
        [DataMember(Order = 3)]
        public IList<int> RecipientIds { get; set; }
    }
}
