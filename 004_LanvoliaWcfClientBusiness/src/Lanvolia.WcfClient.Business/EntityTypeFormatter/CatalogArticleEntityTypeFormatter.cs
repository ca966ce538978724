/*
 * Builds the status-bar details for a catalog article: a fixed icon and label, the id,
 * manufacturer-ranking icon and name, article number, type and device class, plus tooltip keys for
 * labels three to six.
 */
using System.Globalization;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;

namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class CatalogArticleEntityTypeFormatter : SpecificEntityTypeFormatter<CatalogArticle>
    {
        public CatalogArticleEntityTypeFormatter(IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider)
        {
        }

        public override FormattedEntityDetails GetDetails(CatalogArticle entity)
        {
            return new FormattedEntityDetails
            {
                Label1IconKey = "CatalogArticle",
                Label1Text = "LID_CatalogArticle",
                Label2Text = entity.Id == null ? string.Empty : entity.Id.Value.ToString(CultureInfo.InvariantCulture),
                Label3IconKey = "ManufacturerRanking" + entity.ManufacturerRanking,
                Label3Text = entity.ManufacturerName,
                Label4Text = entity.ArticleNumber,
                Label5Text = entity.ArticleType,
                Label6Text = entity.DeviceClassName,
                Label3ToolTip = "TooltipText_ManufacturerName",
                Label4ToolTip = "TooltipText_OrderNumber",
                Label5ToolTip = "TooltipText_ArticleType",
                Label6ToolTip = "TooltipText_DeviceClassName"
            };
        }
    }
}
