using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;

namespace Lanvolia.WcfClient.Common.Entities.Responses
{
    ///<summary>
    /// All required information for opening the 'ComposedDeviceDialog'.
    ///</summary>
    public class EditComposedDeviceInformationResponse
    {
        ///<summary>
        /// ComposedDevice to edit.
        ///</summary>
        public ComposedDevice ComposedDevice { get; set; }

        ///<summary>
        /// List of available DeviceClasses in the database.
        ///</summary>
        public IList<DeviceClass> DeviceClasses { get; set; }

        ///<summary>
        /// List of available DeviceTypes in the database.
        ///</summary>
        public IList<DeviceType> DeviceTypes { get; set; }

        ///<summary>
        /// List of available manufacturers.
        ///</summary>
        public IList<Manufacturer> Manufacturers { get; set; }

        ///<summary>
        /// Determines if ComposedDevice is not found in database.
        ///</summary>
        public bool IsDeleted { get; set; }
    }
}
