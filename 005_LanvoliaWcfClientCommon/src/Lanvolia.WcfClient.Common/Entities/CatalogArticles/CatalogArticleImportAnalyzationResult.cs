/*
 * Outcome of analysing a catalog article import: a success flag plus unknown device class names
 * and columns.
 */
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.CatalogArticles
{
    public class CatalogArticleImportAnalyzationResult
    {
        public bool Successful { get; set; }
        public IList<string> UnknownDeviceClasses { get; set; }
        public IList<string> UnknownColumns { get; set; }
    }
}
