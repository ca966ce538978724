/*
 * Declares the localize presenter. It exposes read-only CurrentDataLanguage and IsDataChanged next
 * to methods that save, mark data as changed and switch edit mode.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface ILocalizePresenter : IPresenter<ILocalizeView>
    {
        #region Properties

        string CurrentDataLanguage { get; }

        bool IsDataChanged { get; }

        #endregion

        #region Methods

        void SaveChanges();

        void ChangeEditMode(bool isChecked);

        void MarkDataAsChanged();

        #endregion
    }
}
