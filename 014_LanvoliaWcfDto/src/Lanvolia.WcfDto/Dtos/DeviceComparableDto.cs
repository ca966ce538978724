using System;
using System.Runtime.Serialization;

using Lanvolia.WcfDto.Enums;


namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// This class is a data transfer object for class Lanvolia.BusinessLayer.Interfaces.BoundaryConditions.IDeviceComparable.
    /// It inherits from class BaseItemDto and adds some more attributes.
    /// </summary>
    /// <remarks>
    /// Do not change this class.
    /// Any kind of changes may cause data loss in existing databases.
    /// This class maps the entity DeviceComparable.
    /// Attribute DeviceId refers to the superior DeviceGroup.Id or Device.Id attribute.
    /// Attribute DeviceGroupId refers to the superior DeviceGroup.Id attribute.
    /// </remarks>
    [DataContract]
    public class DeviceComparableDto : BaseItemDto
    {

        /// <summary>
        /// The device comparable group.
        /// </summary>
        [DataMember(Order = 1)]
        public DeviceComparableGroupDto ComparableGroup { get; set; }

        /// <summary>
        /// The device.
        /// </summary>
        [DataMember(Order = 2)]
        public DeviceDto Device { get; set; }
      
    }

}
