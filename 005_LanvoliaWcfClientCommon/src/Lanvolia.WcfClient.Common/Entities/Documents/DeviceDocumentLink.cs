/*
 * Ties a device document to a device by id; Id is nullable.
 */
namespace Lanvolia.WcfClient.Common.Entities.Documents
{
    public class DeviceDocumentLink
    {
        public int DeviceDocumentId { get; set; }
        public int DeviceId { get; set; }

        public int? Id { get; set; }
    }
}
