/*
 * Maps a DeviceList to a details entry with fixed icon, caption and tooltip keys, the Id as text
 * and the list name.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;


namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class DeviceListEntityTypeFormatter : SpecificEntityTypeFormatter<DeviceList>
    {
        public DeviceListEntityTypeFormatter(IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider)
        {
        }

        public override FormattedEntityDetails GetDetails(DeviceList entity)
        {
            // Label2Text falls back to empty when Id is null; labels beyond the third keep their
            // defaults.
            return new FormattedEntityDetails
            {
                Label1IconKey = "DeviceList",
                Label1Text = "LID_ViewCaption_StoredState",
                Label2Text = entity.Id == null ? string.Empty : entity.Id.ToString(),
                Label3Text = entity.DeviceListName,
                Label3ToolTip = "TooltipText_DeviceListName",
            };
        }
    }
}
