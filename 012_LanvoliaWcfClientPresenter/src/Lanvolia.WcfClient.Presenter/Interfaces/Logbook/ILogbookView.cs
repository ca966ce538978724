/*
 * Declares the logbook view. It holds a list of LogbookEntryWithNodeOrDevice, a get-only selection
 * and a contextual element. It also switches buttons, moves to or requeries an entry, asks about
 * deletion and refreshes the status bar.
 */
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Logbooks;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Logbook
{
    public interface ILogbookView : IView
    {
        #region Properties

        IList<LogbookEntryWithNodeOrDevice> LogbookEntries { get; set; }

        LogbookEntryWithNodeOrDevice SelectedLogbookEntry { get; }

        /// <summary>
        /// Typed as object, so any value can be stored.
        /// </summary>
        object ContextualElement { get; set; }

        #endregion

        #region Methods

        void CheckRibbonButtonEditMode(bool value);

        void EnableRibbonButtonEditMode(bool value);

        /// <summary>
        /// Takes a plain LogbookEntry, while the list and the selection hold
        /// LogbookEntryWithNodeOrDevice.
        /// </summary>
        void MoveToLogbookEntry(LogbookEntry entry);

        void RequeryThumbnail(LogbookEntry entry);

        void SetAddButton(bool enable);

        void SetDeleteButton(bool enabled);

        void SetRightsForEntityButton(bool enable);

        void SetSetRightsForEntryButton(bool enabled);

        bool AskIfLogbookEntryShouldReallyBeDeleted();

        void EnableShowDetailsButton(bool enable);

        void RefreshStatusBar();

        #endregion
    }
}
