/*
 * Import outcome: a success flag and the number of device documents imported.
 */
namespace Lanvolia.WcfClient.Common.Entities.Documents
{
    public class DeviceDocumentsImporterResult
    {
        public bool IsSuccessful { get; set; }

        public int NumberOfImportedDeviceDocuments { get; set; }
    }
}
