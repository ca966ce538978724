/*
 * Three task contracts that each name a device by id and also carry a TaskDeviceDto. The request
 * variant adds a target node id and that node's name path.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    using Lanvolia.WcfDto.Enums;

    [DataContract]
    public class DeviceTaskDto : TaskDto
    {
        [DataMember(Order = 1)]
        public int DeviceId { get; set; }

        [DataMember(Order = 2)]
        public TaskDeviceDto TaskDevice { get; set; }
    }
    [DataContract]
    public class QsCheckTaskDto : TaskDto
    {
        [DataMember(Order = 1)]
        public int DeviceId { get; set; }

        [DataMember(Order = 2)]
        public TaskDeviceDto TaskDevice { get; set; }
    }
    [DataContract]
    public class RequestDeviceTaskDto : TaskDto
    {
        [DataMember(Order = 1)]
        public int DeviceId { get; set; }

        /// <summary>
        /// RequestedNodeNamePath is sent next to the id as a separate value, and this contract does
        /// not keep the two in step.
        /// </summary>
        [DataMember(Order = 2)]
        public int RequestedNodeId { get; set; }

        [DataMember(Order = 3)]
        public string RequestedNodeNamePath { get; set; }

        [DataMember(Order = 4)]
        public TaskDeviceDto TaskDevice { get; set; }
    }
}
