/*
 * Controls a dialog for editing a multilanguage string. On load it takes the edit mode, read-only
 * flag, title and string from the LocalizeParameter, substituting a new string when none is given,
 * and gives the view an edit wrapper built from a clone. Edits mark the data changed, and
 * SaveChanges publishes the edited text on the session event aggregator and clears the flag. Every
 * state change reruns UpdateViewButtons.
 */
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public class LocalizePresenter : SessionPresenter<ILocalizeView>, ILocalizePresenter
    {
        private readonly IApplicationContextProvider _applicationContextProvider;
        private bool _editMode;
        private bool _isReadOnly;

        public LocalizePresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage) : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
        }

        public string CurrentDataLanguage => _applicationContextProvider.User.ConfigData.Custom.DataLanguage;

        public bool IsDataChanged { get; private set; }

        public void SaveChanges()
        {
            // Does nothing when nothing has changed or the dialog is read-only, so no event is
            // published.
            if (!IsDataChanged || _isReadOnly)
                return;
            SessionEventAggregator.GetEvent<LanguageStringModifiedEvent>().Publish(View.EditMultilanguageString.Text);
            IsDataChanged = false;
            UpdateViewButtons();
        }

        public void ChangeEditMode(bool isChecked)
        {
            _editMode = isChecked;
            UpdateViewButtons();
        }

        public void MarkDataAsChanged()
        {
            IsDataChanged = true;
            UpdateViewButtons();
        }

        public override void OnViewLoaded()
        {
            if (Parameter is LocalizeParameter parameter)
            {
                _editMode = parameter.EditMode;
                _isReadOnly = parameter.ReadOnly;
                if (parameter.MultiLanguageString == null)
                    parameter.MultiLanguageString = new Lanvolia.Common.MultilanguageString();

                // The view edits what GetClone returns, not parameter.MultiLanguageString; results
                // leave only through the event in SaveChanges.
                View.EditMultilanguageString = new EditMultilanguageString(parameter.MultiLanguageString.GetClone());
                UpdateViewButtons();
                View.SetTitle(parameter.Title);
            }

            base.OnViewLoaded();
        }

        private void UpdateViewButtons()
        {
            // Read-only overrides everything: with _isReadOnly set, saving, grid editing and the
            // edit-mode toggle are all off, and the toggle shows unchecked whatever _editMode is.
            View.EnableSaveButtons(!_isReadOnly && IsDataChanged);
            View.EnableGridEditMode(_editMode && !_isReadOnly);
            View.EnableEditModeButton(!_isReadOnly);
            View.CheckEditModeButton(_editMode && !_isReadOnly);
        }
    }
}
