/*
 * Declares the logbook entry view, which holds one LogbookEntry. Separate switches set the
 * edit-mode button's checked and enabled states, and enable rich text editing and the
 * save-and-close button.
 */
using Lanvolia.WcfClient.Common.Entities.Logbooks;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Logbook
{
    public interface ILogbookEntryView : IView
    {
        #region Properties

        LogbookEntry LogbookEntry { get; set; }

        #endregion

        #region Methods

        void CheckRibbonButtonEditMode(bool enabled);

        void Close();

        void EnableRibbonButtonEditMode(bool value);

        void EnableRtfEdit(bool value);

        void SaveAndCloseButtonEnable(bool b);

        #endregion
    }
}
