/*
 * Builds the status-bar details for a catalog article property definition: a fixed label, the id,
 * and its key name with a tooltip key.
 */
using System.Globalization;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;

namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class CatalogArticlePropertyDefinitionEntityTypeFormatter :
        SpecificEntityTypeFormatter<CatalogArticlePropertyDefinition>
    {
        public CatalogArticlePropertyDefinitionEntityTypeFormatter(IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider)
        {
        }

        public override FormattedEntityDetails GetDetails(CatalogArticlePropertyDefinition entity)
        {
            return new FormattedEntityDetails
            {
                Label1Text = "LID_CatalogArticlePropertyDefinition",
                Label2Text = entity.Id == null ? string.Empty : entity.Id.Value.ToString(CultureInfo.InvariantCulture),
                Label3Text = entity.KeyName ?? string.Empty,
                Label3ToolTip = "TooltipText_KeyName"
            };
        }
    }
}
