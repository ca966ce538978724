/*
 * Declares the presenter for Oem specific fields, with edit mode, adding and deleting a
 * DevicePropertyDefinition, selection changes and opening its detail view.
 */
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeOemSpecificFieldsPresenter : IPresenter<INodeOemSpecificFieldsView>
    {
        void ChangeEditMode(bool enabled);
        void AddDevicePropertyDefinition();
        void DeleteDevicePropertyDefinition();
        void SelectedDevicePropertyDefinitionChanged();
        void ShowDevicePropertyDefinitionDetailView();
    }
}
