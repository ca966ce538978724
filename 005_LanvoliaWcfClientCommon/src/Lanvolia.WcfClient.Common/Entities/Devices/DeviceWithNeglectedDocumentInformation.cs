/*
 * Adds two flags to a composed device, both false until set; construction still needs loaded
 * property definitions.
 */
namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceWithNeglectedDocumentInformation : ComposedDevice
    {
        #region Public Properties

        public bool NoDeviceExists { get; set; }

        public bool ErroneusDocuments { get; set; }

        #endregion Public Properties
    }
}
