/*
 * Eight flags reporting where a device is referenced, from node links and parts lists to documents
 * and CaeRuplan entries. Each is false until set, and the class computes nothing itself.
 */
namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceUsage
    {
        #region Public Properties

        public bool UsedInAnyNodeDeviceLink { get; set; }

        public bool UsedInAnyPartsList { get; set; }

        public bool UsedInAnyDeviceSubstitution { get; set; }

        public bool UsedInAnyDeviceProperty { get; set; }

        public bool UsedInAnyDeviceList { get; set; }

        public bool UsedInAnyDeviceDocument { get; set; }

        public bool UsedInAnyDeviceComparable { get; set; }

        public bool UsedInAnyCaeRuplan { get; set; }
        #endregion Public Properties
    }
}
