using System.Runtime.Serialization;



namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// This class gets the information if a device is bound to a node.
    /// </summary>
    [DataContract]
    public class DeviceExistsInNodeInformationDto
    {


        /// <summary>
        /// The id of the device we want to check.
        /// </summary>
        [DataMember(Order = 1)]
        public int DeviceId { get; set; }

        /// <summary>
        /// True if the device exists in the node.
        /// </summary>
        [DataMember(Order = 2)]
        public bool ExistsInNode { get; set; }

        /// <summary>
        /// The id of the node we are in.
        /// </summary>
        [DataMember(Order = 3)]
        public int NodeId { get; set; }

    }

}
