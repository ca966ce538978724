/*
 * View contract holding one ManufacturerPropertyDefinition, with toggles for the edit button, grid
 * editing and save buttons, plus Close and InvokeContextualItemChangedEvent.
 */
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    public interface IManufacturerPropertyDefinitionDetailView : IView
    {
        ManufacturerPropertyDefinition ManufacturerPropertyDefinition { get; set; }

        void CheckEditModeButton(bool check);

        void Close();

        void EnableGridEditMode(bool enable);

        void EnableEditModeButton(bool enable);

        void EnableSaveButtons(bool enable);

        void InvokeContextualItemChangedEvent();
    }
}
