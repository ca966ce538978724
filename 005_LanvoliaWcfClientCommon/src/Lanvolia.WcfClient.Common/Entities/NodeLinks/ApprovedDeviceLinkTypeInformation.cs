using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.NodeLinks
{
    ///<summary>
    /// Holds information for an associated NodeDeviceLinkType
    /// for a respective device
    ///</summary>
    public class ApprovedDeviceLinkTypeInformation
    {
        ///<summary>
        /// Describes the NodeDeviceLinkType the information is related to
        ///</summary>
        public NodeDeviceLinkType NodeDeviceLinkType { get; set; }

        ///<summary>
        /// Describes the number of approved NodeDeviceLinks belonging to the respective type
        ///</summary>
        public int NumberOfApprovedNodeDeviceLinks { get; set; }
    }
}
