/*
 * A single flag saying whether any device document link uses the document.
 */
namespace Lanvolia.WcfClient.Common.Entities.Documents
{
    public class DeviceDocumentUsage
    {
        public bool UsedInAnyDeviceDocumentLink { get; set; }
    }
}
