/*
 * Parameters for a catalog article template: Excel version, user interface language and
 * manufacturer id.
 */
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.CatalogArticles
{
    public class CatalogArticleTemplateInformation
    {
        #region Properties

        public ExcelVersion ExcelVersion { get; set; }
        public string GuiLanguage { get; set; }
        public int ManufacturerId { get; set; }
        #endregion
    }
}
