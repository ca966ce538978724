/*
 * Declares the presenter for manufacturer specific fields, with edit mode, adding and deleting a
 * ManufacturerPropertyDefinition, selection changes and opening its detail view.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeManufacturerSpecificFieldsPresenter: IPresenter<INodeManufacturerSpecificFieldsView>
    {
        void ChangeEditMode(bool enabled);
        void AddManufacturerPropertyDefinition();
        void DeleteManufacturerPropertyDefinition();
        void SelectedManufacturerPropertyDefinitionChanged();
        void ShowManufacturerPropertyDefinitionDetailView();
    }
}
