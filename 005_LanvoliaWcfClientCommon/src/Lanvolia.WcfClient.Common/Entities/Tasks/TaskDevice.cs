namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using System.ComponentModel;
    using Lanvolia.Common;
    using Lanvolia.WcfClient.Common.Enums;
    using Lanvolia.WcfClient.Common.Entities.Devices;
    using Lanvolia.WcfClient.Common.Helpers;

    /// <summary>
    /// Represents a device in an task 
    /// </summary>        
    public class TaskDevice
    {
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public int Id { get; set; }

        #region DeviceStatus Info

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        public DeviceStatus DeviceStatus { get; set; }

        #endregion

        #region Manufacturer Info

        public string ArticleNumber { get; set; }

        /// <summary>
        /// Gets or sets the device version major.
        /// </summary>
        /// <value>
        /// The device version major.
        /// </value>
        public int DeviceVersionMajor { get; set; }

        /// <summary>
        /// Gets or sets the device version revision.
        /// </summary>
        /// <value>
        /// The device version revision.
        /// </value>
        public int DeviceVersionRevision { get; set; }

        public string ManufacturerName { get; set; }

        #endregion

        #region DeviceSubType Info

        /// <summary>
        /// Gets or sets the name of the article type.
        /// </summary>
        /// <value>
        /// The name of the article type.
        /// </value>
        public string ArticleType { get; set; }

        /// <summary>
        /// Gets or sets the device class.
        /// </summary>
        /// <value>
        /// The device class name.
        /// </value>
        public string DeviceClassName { get; set; }

        /// <summary>
        /// Gets or sets the Name of the device type.
        /// </summary>
        public MultilanguageString DeviceTypeName { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public MultilanguageString Description { get; set; }

        /// <summary>
        /// Gets or sets additional manufacturer information.
        /// </summary>
        /// <value>
        /// The additional manufacturer information.
        /// </value>
        public string AdditionalManufacturerInformation { get; set; }

        #region Lanvolia Information

        /// <summary>
        /// Gets the lanvolia id.
        /// </summary>
        /// <value>
        /// The lanvolia id.
        /// </value>
        public string LanvoliaId
        {
            get
            {
                // Recomputed on every read from Id and the version string, so it follows any
                // change to them. There is no setter.
                return LanvoliaIdHelper.BuildLanvoliaId(Id, this.LanvoliaVersion);
            }
        }

        /// <summary>
        /// Gets the lanvolia version.
        /// </summary>
        /// <value>
        /// The lanvolia version.
        /// </value>
        private string LanvoliaVersion
        {
            // Private; it exists only to feed LanvoliaId and is rebuilt from the major and
            // revision numbers on each read.
            get
            {
                return LanvoliaIdHelper.BuildDeviceVersion(DeviceVersionMajor, DeviceVersionRevision);
            }
        }

        #endregion

    }
}
