/*
 * Links a device document to a catalog article by their integer ids; Id is nullable.
 */
namespace Lanvolia.WcfClient.Common.Entities.Documents
{
    public class CatalogArticleDocumentLink
    {
        public int? Id { get; set; }
        public int DeviceDocumentId { get; set; }
        public int CatalogArticleId { get; set; }
    }
}
