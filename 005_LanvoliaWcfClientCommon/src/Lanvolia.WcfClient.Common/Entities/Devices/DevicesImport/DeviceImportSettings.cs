/*
 * Two language codes for an import, one for date-time values and one for numbers; both start as
 * null.
 */
namespace Lanvolia.WcfClient.Common.Entities.Devices.DevicesImport
{
    public class DeviceImportSettings
    {
        public string DateTimeLanguageCode { get; set; }

        public string NumberLanguageCode { get; set; }

        public DeviceImportSettings()
        {
        }
    }
}
