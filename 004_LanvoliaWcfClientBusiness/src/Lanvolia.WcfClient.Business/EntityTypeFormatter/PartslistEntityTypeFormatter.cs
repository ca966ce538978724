/*
 * Maps a PartsList to a details entry with an icon key taken from its list type, a fixed caption
 * and tooltip key, the Id as text and the list name.
 */
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;


namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class PartsListEntityTypeFormatter : SpecificEntityTypeFormatter<PartsList>
    {
        public PartsListEntityTypeFormatter(IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider)
        {
        }

        public override FormattedEntityDetails GetDetails(PartsList entity)
        {
            // The icon key is the type value appended to "PartslistType". Label2Text is empty when
            // Id is null.
            return new FormattedEntityDetails
            {
                Label1IconKey = "PartslistType" + entity.PartsListType,
                Label1Text = "LID_Partslist",
                Label2Text = entity.Id == null ? string.Empty : entity.Id.ToString(),
                Label3Text = entity.PartsListName,
                Label3ToolTip = "TooltipText_PartslistName",
            };
        }
    }
}
