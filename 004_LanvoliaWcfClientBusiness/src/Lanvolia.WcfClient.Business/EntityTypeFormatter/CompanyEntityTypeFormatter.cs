/*
 * Maps a Company entity to a details entry with fixed icon, caption and tooltip keys, the Id as
 * text and the company name.
 */
using Lanvolia.WcfClient.Common.Entities.Companies;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;


namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class CompanyEntityTypeFormatter : SpecificEntityTypeFormatter<Company>
    {
        public CompanyEntityTypeFormatter(IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider)
        {
        }

        public override FormattedEntityDetails GetDetails(Company entity)
        {
            // Label2Text falls back to an empty string when Id is null; labels not named here keep
            // their defaults.
            return new FormattedEntityDetails
            {
                Label1IconKey = "Company",
                Label1Text = "_Company",
                Label2Text = entity.Id == null ? string.Empty : entity.Id.ToString(),
                Label3Text = entity.CompanyName,
                Label3ToolTip = "TooltipText_CompanyName",
            };
        }
    }
}
