/*
 * Lets the user view or edit a company's data in a detail form and hands the outcome back to
 * whoever opened it. OnViewLoaded copies the settings from the CompanyDetailParameter into fields,
 * then gives the view a clone of the passed CompanyData, so edits stay apart from the caller's
 * object until they are saved. SaveAndCloseButtonClicked copies the clone back into that same
 * object, raises change events for existing companies and marks the shared ResultParameter Ok,
 * while CloseButtonClicked marks it Cancel. UpdateViewFromModel keeps the save button, the ribbon
 * toggle and the grid in step with the edit mode.
 */
using Lanvolia.WcfClient.Common.Entities.Companies;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Events.Companies;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Interfaces.Company;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public class CompanyDetailPresenter : SessionPresenter<ICompanyDetailView>, ICompanyDetailPresenter
    {
        private bool _editMode;
        private bool _allowSwitchEditMode;
        /// <summary>
        /// Owned by the opener, which reads Value after the form closes to tell Ok from Cancel.
        /// </summary>
        private ResultParameter _result;
        /// <summary>
        /// The caller's own instance: SaveAndCloseButtonClicked writes the edited values into it,
        /// so the caller sees them without reloading.
        /// </summary>
        private CompanyData _originalgridCompanyData;
        private bool _isNewCompany;

        public CompanyDetailPresenter(IShowMessage showMessage, IApplicationContextProvider applicationContextProvider) : base(applicationContextProvider, showMessage)
        {

        }

        public override void OnViewLoaded()
        {
            if (Parameter is CompanyDetailParameter)
            {
                _originalgridCompanyData = ((CompanyDetailParameter)Parameter).CompanyData;
                _editMode = ((CompanyDetailParameter)Parameter).EditMode;
                _allowSwitchEditMode = ((CompanyDetailParameter)Parameter).AllowSwitchEditMode;
                _result = ((CompanyDetailParameter)Parameter).Result;
                _isNewCompany = ((CompanyDetailParameter)Parameter).IsNewCompany;
            }
            base.OnViewLoaded();
            // A clone, so Cancel discards the edits; the original is only changed on save.
            View.CompanyData = _originalgridCompanyData.GetClone();
            
            UpdateViewFromModel();
        }

        public void SaveAndCloseButtonClicked()
        {
            View.CompanyData.CloneTo(_originalgridCompanyData);
            View.InvokeContextualItemChangedEvent();

            // New companies get no edited or updated events here; the opener reads the Ok result
            // and publishes the addition itself.
            if (!_isNewCompany)
            {
                SessionEventAggregator.GetEvent<CompanyEditedEvent>().Publish(new CompanyWithCompanyData { CompanyData = _originalgridCompanyData });

                SessionEventAggregator
                    .GetEvent<CompanyDataUpdatedEvent>()
                    .Publish(_originalgridCompanyData);
            }

            _result.Value = ResultParameter.ResultEnum.Ok;
            View.Close();
        }

        public void CloseButtonClicked()
        {
            _result.Value = ResultParameter.ResultEnum.Cancel;
            View.Close();
        }

        public void ChangeEditMode(bool b)
        {
            _editMode = b;
            UpdateViewFromModel();
        }

        private void UpdateViewFromModel()
        {
            View.SaveAndCloseButtonEnable(_editMode);
            View.CheckRibbonButtonEditMode(_editMode);
            // The toggle's enabled state follows AllowSwitchEditMode, not the current mode; a new
            // company is opened with it false, so that form stays in edit mode.
            View.EnableRibbonButtonEditMode(_allowSwitchEditMode);
            View.EditGridEnable(_editMode);
        }
    }
}
