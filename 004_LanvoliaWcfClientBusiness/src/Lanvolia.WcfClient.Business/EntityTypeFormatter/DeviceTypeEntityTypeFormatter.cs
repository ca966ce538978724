/*
 * Builds the status-bar details for a device type: a fixed icon and label, the id, and the type
 * name in the current data language.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;

namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class DeviceTypeEntityTypeFormatter : SpecificEntityTypeFormatter<DeviceType>
    {
        public DeviceTypeEntityTypeFormatter(
            IApplicationContextProvider applicationContextProvider
            )
            : base(applicationContextProvider)
        {
        }

        public override FormattedEntityDetails GetDetails(DeviceType entity)
        {
            return new FormattedEntityDetails
            {
                Label1IconKey = "DeviceType",
                Label1Text = "LID_DeviceType",
                Label2Text = entity.Id == null ? string.Empty : entity.Id.ToString(),
                Label3Text = entity.DeviceTypeName == null ? string.Empty : entity.DeviceTypeName[CurrentDataLanguage],
                Label3ToolTip = "TooltipText_DeviceTypeName"
            };
        }
    }
}
