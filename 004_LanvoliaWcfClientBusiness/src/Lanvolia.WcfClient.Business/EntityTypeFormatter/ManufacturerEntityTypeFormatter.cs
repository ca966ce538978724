/*
 * Maps a Manufacturer to a details entry with fixed icon, caption and tooltip keys, the Id as text
 * and the manufacturer name. It also adds a second icon derived from the manufacturer's ranking.
 */
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;


namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class ManufacturerEntityTypeFormatter : SpecificEntityTypeFormatter<Manufacturer>
    {
        public ManufacturerEntityTypeFormatter(IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider)
        {
        }

        public override FormattedEntityDetails GetDetails(Manufacturer entity)
        {
            // The third icon key appends the ranking to its prefix, e.g. ranking 3 gives
            // "ManufacturerRanking3". A null Id gives an empty Label2Text.
            return new FormattedEntityDetails
            {
                Label1IconKey = "Manufacturer",
                Label1Text = "LID_Manufacturer",
                Label2Text = entity.Id == null ? string.Empty : entity.Id.ToString(),
                Label3IconKey = "ManufacturerRanking" + entity.ManufacturerRanking,
                Label3Text = entity.ManufacturerName,
                Label3ToolTip = "TooltipText_ManufacturerName",
            };
        }
    }
}
