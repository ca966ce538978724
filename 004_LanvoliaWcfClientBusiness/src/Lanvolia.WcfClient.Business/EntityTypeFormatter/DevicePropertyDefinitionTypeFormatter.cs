/*
 * Builds the status-bar details for a device property definition: a fixed icon and caption, the
 * id, and the property name in the user's GUI language.
 */
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;

namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class DevicePropertyDefinitionTypeFormatter : SpecificEntityTypeFormatter<DevicePropertyDefinition>
    {
        /// <summary>
        /// Kept so that each GetDetails call can read the current user's GUI language.
        /// </summary>
        private readonly IApplicationContextProvider _applicationContextProvider;

        public DevicePropertyDefinitionTypeFormatter(
            IApplicationContextProvider applicationContextProvider
            )
            : base(applicationContextProvider)
        {
            _applicationContextProvider = applicationContextProvider;
        }

        public override FormattedEntityDetails GetDetails(DevicePropertyDefinition entity)
        {
            return new FormattedEntityDetails
            {
                Label1IconKey = "DeviceList",
                Label1Text = @"ViewCaption_DevicePropertyDefinitionDetailView",
                Label2Text = entity.Id == null ? string.Empty : entity.Id.ToString(),
                Label3Text =
                    entity.PropertyName[_applicationContextProvider.User.ConfigData.Custom.GuiLanguage],
                Label3ToolTip = "TooltipText_Designation"
            };
        }
    }
}
