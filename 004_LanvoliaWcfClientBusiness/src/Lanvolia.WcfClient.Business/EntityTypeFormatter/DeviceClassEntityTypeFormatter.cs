/*
 * Maps a DeviceClass to a details entry with fixed icon, caption and tooltip keys, the Id as text
 * and the class name.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;


namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class DeviceClassEntityTypeFormatter : SpecificEntityTypeFormatter<DeviceClass>
    {
        public DeviceClassEntityTypeFormatter(IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider)
        {
        }

        public override FormattedEntityDetails GetDetails(DeviceClass entity)
        {
            // A null Id gives an empty Label2Text instead of calling ToString; labels not named
            // here keep their defaults.
            return new FormattedEntityDetails
            {
                Label1IconKey = "DeviceClass",
                Label1Text = "LID_DeviceClass",
                Label2Text = entity.Id == null ? string.Empty : entity.Id.ToString(),
                Label3Text = entity.DeviceClassName,
                Label3ToolTip = "TooltipText_DeviceClassName",
            };
        }
    }
}
