using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// The Order values fix the serialized element sequence, so service and client must use the
    /// same numbers for these two members.
    /// </summary>
    [DataContract]
    public class ApprovedDeviceLinkTypeInformationDto
    {
        /// <summary>
        /// the <see cref="NodeDeviceLinkTypeEnum"/> of the according node device link 
        /// </summary>
        [DataMember(Order=1)]
        public NodeDeviceLinkTypeEnum NodeDeviceLinkType { get; set; }

        /// <summary>
        /// the number of approved node device links with the type <see cref="NodeDeviceLinkType"/> for the device
        /// </summary>
        [DataMember(Order=2)]
        public int NumberOfApprovedNodeDeviceLinks { get; set; }
    }
}
