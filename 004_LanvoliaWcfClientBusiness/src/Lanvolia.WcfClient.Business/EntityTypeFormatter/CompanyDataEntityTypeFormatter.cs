/*
 * Maps a CompanyData entity to the labels of a details entry: fixed key strings for icon, caption
 * and tooltip, the Id as text and the company name.
 */
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;

namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class CompanyDataEntityTypeFormatter : SpecificEntityTypeFormatter<CompanyData>
    {
        public CompanyDataEntityTypeFormatter(IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider)
        {
        }

        public override FormattedEntityDetails GetDetails(CompanyData entity)
        {
            // Label2Text is empty only when Id is null; labels not named here are left unset.
            return new FormattedEntityDetails
            {
                Label1IconKey = "Company",
                Label1Text = "LID_Company",
                Label2Text = entity.Id == null ? string.Empty : entity.Id.ToString(),
                Label3Text = entity.CompanyName,
                Label3ToolTip = "TooltipText_CompanyName",
            };
        }
    }
}
