/*
 * Import settings, holding only the manufacturer id to import for.
 */
namespace Lanvolia.WcfClient.Common.Entities.Documents
{
    public class DeviceDocumentsImporterSettings
    {
        public int ManufacturerId { get; set; }
    }
}
