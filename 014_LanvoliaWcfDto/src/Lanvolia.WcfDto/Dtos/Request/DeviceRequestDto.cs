using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Request
{
    /// <summary>
    /// Parameters to get the device with the given Id.
    /// </summary>
    [DataContract]
    public class DeviceRequestDto : RequestDto
    {
        #region Construction and Destruction

        /// <summary>
        /// DataContractSerializer skips this constructor, so a received request keeps whatever
        /// selector was sent.
        /// </summary>
        public DeviceRequestDto()
        {
            // 0x9E = Devices 0x02 | DeviceCaeData 0x04 | DeviceProperties 0x08 | Documents 0x10 |
            // SuccessorsAndCompareable 0x80, leaving out NodeDeviceLinks 0x20 and Nodes 0x40.
            this.AdditionalInformationSelector = AdditionalDeviceInformationSelectorEnum.WithoutNodeAndNodeDeviceLinks;
        }

        #endregion Construction and Destruction

        #region Public Properties
        
        /// <summary>
        /// Gets or sets which information of the device shall be read.
        /// </summary>
        [DataMember(Order = 1)]
        public AdditionalDeviceInformationSelectorEnum AdditionalInformationSelector { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include Successor devices in the result.
        /// </summary>
        [DataMember(Order = 2)]
        public bool IncludeChilds { get; set; }

        /// <summary>
        /// Gets or sets the desired node identifier.
        /// </summary>
        [DataMember(Order = 3)]
        public int NodeId { get; set; }

        #endregion Public Properties
    }
}
