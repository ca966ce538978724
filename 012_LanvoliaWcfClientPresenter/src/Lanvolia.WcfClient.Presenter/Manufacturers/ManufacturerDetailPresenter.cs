/*
 * Runs a manufacturer detail dialog that edits copies of a manufacturer and its company data, so
 * the caller's objects change only when the user confirms. On load it reads a
 * ManufacturerDetailParameter. For an existing manufacturer it takes the edit flags from that
 * parameter; for a new one it forces full editing. OK copies the edited clones back into the
 * originals, and both OK and Cancel report the outcome through the caller's ResultParameter.
 * Loading and ChangeEditMode both end in UpdateViewFromModel, which derives the button and section
 * states from the flags.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers;

namespace Lanvolia.WcfClient.Presenter.Manufacturers
{
	public class ManufacturerDetailPresenter : SessionPresenter<IManufacturerDetailView>, IManufacturerDetailPresenter
	{
		private readonly IPermissionService _permissionService;
	    private readonly IApplicationContextProvider _applicationContextProvider;

		/// <summary>
		/// Shared with the caller, which reads Ok or Cancel after the dialog closes; it stays null
		/// when no ManufacturerDetailParameter was passed, which CancelButtonClicked guards
		/// against.
		/// </summary>
		private ResultParameter _result;

		/// <summary>
		/// _editMode is the current state, and each _allowEdit flag gates one section only while
		/// _editMode is true.
		/// </summary>
		private bool _editMode;
		/// <summary>
		/// Decides whether the ribbon edit-mode button can be pressed at all.
		/// </summary>
		private bool _allowSwitchEditMode;
	    private bool _allowEditManufacturerData;
		private bool _allowEditManufacturerRanking;
		private bool _allowEditManufacturerProprietaryData;

		/// <summary>
		/// Kept so OkButtonClicked can write the edits back into the same instances the caller
		/// passed in.
		/// </summary>
		private Manufacturer _originalManufacturer;
        private CompanyData _originalCompanyData;

        public ManufacturerDetailPresenter(IShowMessage showMessage, IPermissionService permissionService, IApplicationContextProvider applicationContextProvider) : base(applicationContextProvider, showMessage)
        {
            _permissionService = permissionService;
            _applicationContextProvider = applicationContextProvider;
        }

		public override void OnViewLoaded()
		{
			var parameter = Parameter as ManufacturerDetailParameter;

			if (parameter != null)
			{
			    _originalManufacturer = parameter.Manufacturer;
			    _originalCompanyData = parameter.CompanyData;

                // An Id means an existing manufacturer, so the caller's flags apply; no Id means a
                // new one.
                if (_originalManufacturer.Id.HasValue) // ändern
			    {
			        _editMode = parameter.EditMode;
			        _allowSwitchEditMode = parameter.AllowSwitchEditMode;
			        _allowEditManufacturerData = parameter.AllowEditManufacturerData;
			        _allowEditManufacturerRanking = parameter.AllowEditManufacturerRanking;
			        _allowEditManufacturerProprietaryData = parameter.AllowEditManufacturerProprietaryData;

			        // Responsible users are fetched only with the ReadContactPersons permission;
			        // otherwise the view gets an empty list rather than nothing.
			        bool withContacts = _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ReadContactPersons);

			        View.ResponsibleUsers = withContacts ? _permissionService.GetResponsibleUserForManufacturer(_originalManufacturer.Id.Value) : new List<User>();
			    }
			    else // anlegen
			    {
			        // A new manufacturer starts in edit mode with switching locked and every
			        // section editable.
			        _editMode = true;
			        _allowSwitchEditMode = false;
			        _allowEditManufacturerData = true;
			        _allowEditManufacturerRanking = true;
			        _allowEditManufacturerProprietaryData = true;

			        _originalManufacturer = parameter.Manufacturer;
			        _originalCompanyData = parameter.CompanyData;
			    }

				_result = parameter.Result;
			}
			
			base.OnViewLoaded();

            // The view edits clones, so Cancel discards changes simply by not copying them back.
            View.Manufacturer = _originalManufacturer.GetClone();
            View.CompanyData = _originalCompanyData.GetClone();
            
	        UpdateViewFromModel();
		}

        public void OkButtonClicked()
        {
            // Writes the edited clones back into the original objects before the result is set and
            // the view closes.
            View.Manufacturer.CloneTo(_originalManufacturer);
            View.CompanyData.CloneTo(_originalCompanyData);

            _result.Value = ResultParameter.ResultEnum.Ok;
            View.Close();
        }

	    public bool AllowToReadContactData()
        {
            return _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ReadContactPersons);
        }

	    public void CancelButtonClicked()
	    {
            if (_result != null)
            {
                _result.Value = ResultParameter.ResultEnum.Cancel;
            }

            View.Close();
        }

		/// <summary>
		/// Only _editMode changes. For example, with b true and _allowEditManufacturerRanking
		/// false, the ranking section stays disabled.
		/// </summary>
		public void ChangeEditMode(bool b)
		{
		    _editMode = b;

		    UpdateViewFromModel();
		}
        
        /// <summary>
        /// Each section is enabled only when both edit mode and its own allow flag are true, while
        /// the edit button's pressed state follows _editMode alone.
        /// </summary>
        private void UpdateViewFromModel()
        {
            View.SaveAndCloseButtonEnable(_editMode);

			View.CheckRibbonButtonEditMode(_editMode);
			View.EnableRibbonButtonEditMode(_allowSwitchEditMode);

			View.EditGridEnable(_editMode && _allowEditManufacturerData);
			View.EditManufacturerCompanyDataEnable(_editMode && _allowEditManufacturerProprietaryData );
			View.EditManufacturerRankingEnable(_editMode && _allowEditManufacturerRanking);
		}
	}
}
