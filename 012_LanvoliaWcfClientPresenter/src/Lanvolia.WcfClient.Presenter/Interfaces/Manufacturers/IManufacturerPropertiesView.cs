/*
 * View contract exchanging a ManufacturerPropertiesViewModel with the presenter through a get and
 * set property, building its grid from ManufacturerPropertyDefinition items, and toggling the edit
 * button and field editing.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Presenter.Manufacturers;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    public interface IManufacturerPropertiesView : IView
    {
        ManufacturerPropertiesViewModel ManufacturerProperties { get; set; }

        void CheckRibbonButtonEditMode(bool value);

        void EnableRibbonButtonEditMode(bool value);

        void EnableManufacturerSpecificFieldsEditing(bool enable);

        void InitializeGrid(List<ManufacturerPropertyDefinition> definitions);

        void RefreshData();
    }
}
