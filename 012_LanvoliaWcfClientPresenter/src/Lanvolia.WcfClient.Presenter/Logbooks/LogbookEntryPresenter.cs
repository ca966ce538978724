/*
 * Lets the user view or edit one logbook entry in its own shell. OnViewLoaded takes the entry, the
 * edit flags and a shared result object from the parameter, then hands the view a clone.
 * SaveLogbookEntry copies the clone back into the caller's entry and reports Ok.
 * CancelButtonClicked reports Cancel and leaves the caller's entry untouched.
 */
using Lanvolia.WcfClient.Common.Entities.Logbooks;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Logbooks;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Logbook;

namespace Lanvolia.WcfClient.Presenter.Logbooks
{
    public class LogbookEntryPresenter : SessionPresenter<ILogbookEntryView>, ILogbookEntryPresenter
    {
        #region FIELDS

        private bool _allowSwitchEditMode;
        private bool _editMode;
        /// <summary>
        /// Owned by the caller, which reads Value once the shell returns to decide whether to
        /// persist the entry.
        /// </summary>
        private ResultParameter _result;
        private LogbookEntry _originalLogbookEntry;

        #endregion

        #region CONSTRUCTORS

        public LogbookEntryPresenter(
            IShowMessage showMessage,
            IApplicationContextProvider applicationContextProvider
        ) : base(applicationContextProvider, showMessage)
        {
        }

        #endregion

        #region METHODS

        public override void OnViewLoaded()
        {
            if (Parameter is LogbookEntryParameter logbookEntryParameter)
            {
                _originalLogbookEntry = logbookEntryParameter.LogbookEntry;
                _editMode = logbookEntryParameter.EditMode;
                _allowSwitchEditMode = logbookEntryParameter.AllowSwitchEditMode;
                _result = logbookEntryParameter.Result;
            }

            base.OnViewLoaded();

            View.LogbookEntry = _originalLogbookEntry.GetClone();

            UpdateViewFromModel();
        }

        public void SaveLogbookEntry()
        {
            // CloneTo writes into the same instance the caller passed in, so the caller sees the
            // edits without any return value.
            View.LogbookEntry.CloneTo(_originalLogbookEntry);

            _result.Value = ResultParameter.ResultEnum.Ok;

            View.Close();
        }

        public void CancelButtonClicked()
        {
            _result.Value = ResultParameter.ResultEnum.Cancel;

            View.Close();
        }

        public void ChangeEditMode(bool value)
        {
            _editMode = value;
            UpdateViewFromModel();
        }

        private void UpdateViewFromModel()
        {
            View.SaveAndCloseButtonEnable(_editMode);
            View.CheckRibbonButtonEditMode(_editMode);
            // The toggle is governed by AllowSwitchEditMode, not by the current mode. For example,
            // a new entry arrives with EditMode true and AllowSwitchEditMode false, so editing is
            // on but the toggle stays disabled.
            View.EnableRibbonButtonEditMode(_allowSwitchEditMode);
            View.EnableRtfEdit(_editMode);
        }

        #endregion
    }
}
