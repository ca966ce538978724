using System;
using System.Runtime.Serialization;


namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// This class is a data transfer object for class Lanvolia.BusinessLayer.Interfaces.BoundaryConditions.IManufacturerManager.
    /// It contains only two attributes "Manufacturer" and "User", that serve as data containers.
    /// </summary>
    /// <remarks>
    /// Do not change this class.
    /// Any kind of changes may cause data loss in existing databases.
    /// This class doen't maps any entity.
    /// </remarks>
    [Serializable]
    [DataContract]
    public class ManufacturerManagerDto
    {
        /// <summary>
        /// Manufacturer contains all the data of the manufacturer.
        /// </summary>
        [DataMember(Order=1)]
        public ManufacturerDto Manufacturer { get; set; }

        /// <summary>
        /// User contains all the data of the user.
        /// </summary>
        [DataMember(Order=2)]
        public UserDto User { get; set; }

    }

}
