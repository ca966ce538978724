/*
 * View contract for one manufacturer's details: it accepts the Manufacturer, holds the name
 * variant and responsible user lists with their selections plus company data, and exposes enable
 * toggles, a duplicate name message and two deletion prompts. The deletion prompts take the
 * display name as a string and return a bool.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    public interface IManufacturerDetailsView : IView
    {
        /// <summary>
        /// Write-only: callers can assign the manufacturer but cannot read it back through this
        /// interface.
        /// </summary>
        Manufacturer Manufacturer { set; }

        IList<ManufacturerNameMapping> ManufacturerVariants { get; set; }

        IList<User> ResponsibleUsers { get; set; }

        User SelectedManufacturerManager { get; }

        ManufacturerNameMapping SelectedManufacturerVariant { get; }

        CompanyData CompanyData { get; set; }

        /// <summary>
        ///     change visibility read contacts
        /// </summary>
        void AllowReadContactPersons(bool value);

        void CheckRibbonButtonEditMode(bool value);

        void EditPropertiesEnable(bool value);

        void EnableManufacturerManagerButtons(bool enable);

        void EnableRibbonButtonEditMode(bool value);

        void EnableVariantsButtons(bool value);

        void ManufacturerRankingEnable(bool value);

        void ShowManufacturerNameOrNameMappingAlreadyExistsMessage(string manufacturerName);

        void EnableManufacturerCompanyData(bool enable);

        bool AskIfManagerShouldReallyBeDeleted(string manager);

        bool AskIfManufacturerVariantShouldReallyBeDeleted(string manufacturerVariant);
    }
}
