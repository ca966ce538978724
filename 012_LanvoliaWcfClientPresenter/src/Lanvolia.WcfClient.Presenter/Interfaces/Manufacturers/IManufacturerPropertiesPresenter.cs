/*
 * Presenter contract with a read-only permission flag, an edit mode switch, a GUI language query
 * and a call that marks a property changed.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    public interface IManufacturerPropertiesPresenter : IPresenter<IManufacturerPropertiesView>
    {
        bool HasUpdateManufacturerPropertiesPermission { get; }

        void ChangeEditMode(bool enable);

        string GetGuiLanguage();

        void MarkManufacturerPropertyAsChanged();
    }
}
