/*
 * Declares the presenter for a single logbook entry: save, cancel, and an edit-mode switch that
 * takes the new state as a bool.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Logbook
{
    public interface ILogbookEntryPresenter : IPresenter<ILogbookEntryView>
    {
        #region Methods

        void CancelButtonClicked();

        void ChangeEditMode(bool enabled);

        void SaveLogbookEntry();

        #endregion
    }
}
