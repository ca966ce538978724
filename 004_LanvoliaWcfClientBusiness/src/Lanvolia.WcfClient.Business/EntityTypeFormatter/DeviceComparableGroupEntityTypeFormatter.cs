/*
 * Maps a DeviceComparableGroup to a details entry with fixed icon, caption and tooltip keys, the
 * Id as text and the group name.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;

namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class DeviceComparableGroupEntityTypeFormatter : SpecificEntityTypeFormatter<DeviceComparableGroup>
    {
        public DeviceComparableGroupEntityTypeFormatter(IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider)
        {
        }

        public override FormattedEntityDetails GetDetails(DeviceComparableGroup entity)
        {
            // Label2Text is empty when Id is null. Only labels 1 to 3 and the third tooltip are
            // set, and the rest keep their defaults.
            return new FormattedEntityDetails
            {
                Label1IconKey = "DeviceComparableGroup",
                Label1Text = "LID_DeviceComparableGroup",
                Label2Text = entity.Id == null ? string.Empty : entity.Id.ToString(),
                Label3Text = entity.ComparableGroupName,
                Label3ToolTip = "TooltipText_ComparableGroupName",
            };
        }
    }
}
