/*
 * Catalog article import settings: manufacturer id plus language codes for numbers and dates.
 */
namespace Lanvolia.WcfClient.Common.Entities.CatalogArticles
{
    public class CatalogArticleImportSettings
    {
        public int ManufacturerId { get; set; }
        public string NumberLanguageCode { get; set; }
        public string DateTimeLanguageCode { get; set; }
    }
}
