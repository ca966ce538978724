/*
 * Pairs a device property definition id with its raw imported text; EnsureDynamicProperties
 * creates these with an empty value.
 */
namespace Lanvolia.WcfClient.Common.Entities.Devices.DevicesImport
{
    public class DevicePropertyImportEntry
    {
        #region Public Properties

        public int DevicePropertyDefinitionId { get; set; }

        public string Value { get; set; }

        #endregion
    }
}
