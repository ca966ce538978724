/*
 * Catalog article Excel import input: the file name, the import settings and the file contents as
 * raw bytes.
 */
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;

namespace Lanvolia.WcfClient.Common.Entities.Jobs.Parameters
{
    public class CatalogArticleExcelImportJobParameters : JobParameters
    {
        public string Filename { get; set; }
        public CatalogArticleImportSettings CatalogArticleImportSettings { get; set; }
        public byte[] Data { get; set; }
    }
}
