/*
 * Declares the logbook presenter. It adds, edits, deletes and shows entries, tracks selection,
 * opens the rights dialogs, and returns a language code.
 */
using Lanvolia.WcfClient.Common.Entities.Logbooks;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Logbook
{
    public interface ILogbookPresenter : IPresenter<ILogbookView>
    {
        #region Methods

        void AddNewLogbookEntry();

        void ChangeEditMode(bool enable);

        void DeleteLogbookEntry(LogbookEntryWithNodeOrDevice entry);

        void EditLogbookEntry(LogbookEntryWithNodeOrDevice entry);

        void SelectionChanged(LogbookEntryWithNodeOrDevice entry);

        void ShowSetRightsForEntityShell();

        /// <summary>
        /// Takes a plain LogbookEntry, unlike the entry methods above, which take
        /// LogbookEntryWithNodeOrDevice.
        /// </summary>
        void ShowSetRightsForEntryShell(LogbookEntry entry);

        void ShowLogbookEntry(LogbookEntryWithNodeOrDevice entry);

        void ShowAllLogbookEntries();

        string GetLanguageCode();

        #endregion
    }
}
