using System.Globalization;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties
{
    /// <summary>
    ///     This class refers to an custom device property
    /// </summary>
    public class DeviceProperty : IBaseItem
    {
        #region Public Properties

        public int? Id { get; set; }

        public string ImageKey
        {
            get
            {
                return "DeviceProperty";
            }
        }

        /// <summary>
        ///     Id of a device property definition
        /// </summary>
        public int PropertyDefinitionId { get; set; }

        /// <summary>
        ///     Value of the device property
        /// </summary>
        public string PropertyValue { get; set; }

        /// <summary>
        /// The display text is the definition id formatted with the invariant culture, so 42 always
        /// gives "42" whatever the current culture.
        /// </summary>
        public string Text
        {
            get
            {
                return this.PropertyDefinitionId.ToString(CultureInfo.InvariantCulture);
            }
        }

        #endregion
    }
}
