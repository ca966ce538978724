/*
 * Builds the status-bar details for a manufacturer property definition: a fixed caption, the id,
 * and the property name in the user's GUI language. No icon key is set.
 */
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;

namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class ManufacturerPropertyDefinitionTypeFormatter : SpecificEntityTypeFormatter<ManufacturerPropertyDefinition>
    {
        /// <summary>
        /// Kept so that each GetDetails call can read the current user's GUI language.
        /// </summary>
        private readonly IApplicationContextProvider _applicationContextProvider;

        public ManufacturerPropertyDefinitionTypeFormatter(
                IApplicationContextProvider applicationContextProvider
            )
            : base(applicationContextProvider)
        {
            _applicationContextProvider = applicationContextProvider;
        }

        public override FormattedEntityDetails GetDetails(ManufacturerPropertyDefinition entity)
        {
            return new FormattedEntityDetails
            {
                Label1Text = @"ViewCaption_ManufacturerPropertyDefinitionDetailView",
                Label2Text = entity.Id == null ? string.Empty : entity.Id.ToString(),
                Label3Text =
                    entity.PropertyName[
                        _applicationContextProvider.User.ConfigData.Custom.GuiLanguage],
                Label3ToolTip = "TooltipText_Designation"
            };
        }
    }
}
