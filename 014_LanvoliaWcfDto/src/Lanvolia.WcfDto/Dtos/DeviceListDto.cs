using System;
using System.Runtime.Serialization;

using Lanvolia.WcfDto.Enums;


namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// This class is a data transfer object for class Lanvolia.BusinessLayer.Interfaces.BoundaryConditions.IDeviceList.
    /// It inherits from class BaseItemDto and adds some more attributes.
    /// </summary>
    /// <remarks>
    /// Do not change this class.
    /// Any kind of changes may cause data loss in existing databases.
    /// This class maps the entity DeviceList.
    /// Attribute UserIdCreated refers to the superior User.Id attribute. Link shall be created.
    /// Attribute UserIdUpdated refers to the superior User.Id attribute. Link shall be created.
    /// </remarks>
    [DataContract]
    public class DeviceListDto : BaseItemDto
    {
        /// <summary>
        /// The date when the device list entity was created.
        /// </summary>
        [DataMember(Order = 10)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// The date when the device list entity was last updated.
        /// </summary>
        [DataMember(Order = 11)]
        public DateTime DateUpdated { get; set; }

        /// <summary>
        /// The name of the device list entity.
        /// </summary>
        [DataMember(Order = 2)]
        public string DeviceListName { get; set; }

        /// <summary>
        /// The type of the device list entity.
        /// </summary>
        [DataMember(Order = 1)]
        public DeviceListTypeEnum DeviceListType { get; set; }

        /// <summary>
        /// The id of the node entity relation.
        /// </summary>
        [DataMember(Order=3)]
        public int NodeId { get; set; }

        /// <summary>
        /// The name of the node entity relation.
        /// </summary>
        [DataMember(Order=4)]
        public string NodeName { get; set; }

        /// <summary>
        /// The number of devices.
        /// </summary>
        [DataMember(Order=5)]
        public int NumberOfItems { get; set; }

        /// <summary>
        /// The id of the user who created the device list entity.
        /// </summary>
        [DataMember(Order=6)]
        public int UserIdCreated { get; set; }

        /// <summary>
        /// The id of the user who last updated the device list entity.
        /// </summary>
        [DataMember(Order=7)]
        public int UserIdUpdated { get; set; }

        /// <summary>
        /// The user name with which the user has logged on who created the device list entity.
        /// </summary>
        [DataMember(Order=8)]
        public string UserNameCreated { get; set; }

        /// <summary>
        /// The user name with which the user has logged on who created the device list entity.
        /// </summary>
        [DataMember(Order=9)]
        public string UserNameUpdated { get; set; }

    }

}
