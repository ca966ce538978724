/*
 * Edits the logged-in user's settings on a working copy. When the view loads, the user's custom
 * settings are cloned into _copyOfConfigData and shown. OK writes the copy back, then overwrites
 * the fields edited in the view. It also updates the newsletter subscription and its
 * AllowNewsletter attribute, persists the GUI language and, with the ReadContactPersons
 * permission, saves contact data. It then tells the session that all config data changed.
 */
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.Users;
using System;
using System.Linq;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public class ConfigDataPresenter : SessionPresenter<IConfigDataView>, IConfigDataPresenter
    {
        #region Fields

        private readonly IContactDataService _contactDataService;

        private readonly IApplicationContextProvider _applicationContextProvider;

        private readonly IUserSettings _userSettings;

        private readonly IUserService _userService;

        private readonly IManufacturerService _manufacturerService;

        /// <summary>
        /// Clone of the user's custom settings; the view edits are applied only to the real
        /// settings in OkButtonClicked, so cancelling leaves the user's settings untouched.
        /// </summary>
        private CustomUserSettings _copyOfConfigData;

        #endregion Fields

        public ConfigDataPresenter(
            IContactDataService contactDataService,
            IShowMessage showMessage,
            IApplicationContextProvider applicationContextProvider,
            IUserSettings userSettings,
            IUserService userService,
            IManufacturerService manufacturerService)
            : base(applicationContextProvider, showMessage)
        {
            _contactDataService = contactDataService;
            _applicationContextProvider = applicationContextProvider;
            _userSettings = userSettings;
            _userService = userService;
            _manufacturerService = manufacturerService;
        }

        #region Methods

        #region Controller methods

        public void OkButtonClicked()
        {
            // The service call follows the checkbox, whatever the stored AllowNewsletter attribute
            // says.
            if (View.ValueReceiveNewsletter)
            {
                _userService.SubscribeToNewsletterForLoggedOnUser();
            }
            else
            {
                _userService.UnsubscribeFromNewsletterForLoggedOnUser();
            }

            // Updates the attribute if present, otherwise adds it; Single assumes at most one
            // attribute with this key. The value is bool.ToString(), so "True" or "False".
            if (_applicationContextProvider.User.UserAttributes.Any(ua => ua.Key == "AllowNewsletter"))
            {
                _applicationContextProvider.User.UserAttributes.Single(ua => ua.Key == "AllowNewsletter").Value =
                    View.ValueReceiveNewsletter.ToString();
            }
            else
            {
                _applicationContextProvider.User.UserAttributes.Add(new Lanvolia.WcfClient.Common.Entities.UserAttribute
                {
                    Key = "AllowNewsletter",
                    Value = View.ValueReceiveNewsletter.ToString()
                });
            }

            // The clone is copied back first, so the six assignments below take precedence over
            // it.
            _copyOfConfigData.CloneTo(_applicationContextProvider.User.ConfigData.Custom);
            _applicationContextProvider.User.ConfigData.Custom.ShowDebugIds = View.ValueShowIdsAtClientGui;
            _applicationContextProvider.User.ConfigData.Custom.CheckOpenTasks = View.ValueCheckOpenTasks;
            _applicationContextProvider.User.ConfigData.Custom.ColorStyle = View.ValueColorStyle;
            _applicationContextProvider.User.ConfigData.Custom.DataLanguage = View.ValueDataLanguage;
            _applicationContextProvider.User.ConfigData.Custom.GuiLanguage = View.ValueGuiLanguage;
            _applicationContextProvider.User.ConfigData.Custom.HideNodesTooltip = View.ValueHideTooltip;

            // The GUI language is also stored in the local user settings and saved right away.
            _userSettings.Language = View.ValueGuiLanguage;
            _userSettings.Save();

            // Contact data is saved only with ReadContactPersons, the same permission that decides
            // whether it was loaded and editable.
            if (_applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ReadContactPersons))
            {
                _contactDataService.SaveContactData(View.ContactData, _applicationContextProvider.User);
            }
            // ConfigDataKeys.All tells listeners that every setting may have changed, not a single
            // key.
            SessionEventAggregator.GetEvent<ConfigDataChangedEvent>().Publish(ConfigDataKeys.All);
        }

        public void InitVisualStyleManagerWithCurrentData()
        {
            // A temporary settings object carries only the color style currently chosen in the
            // view.
            var custom = new CustomUserSettings
            {
                ColorStyle = View.ValueColorStyle
            };
            View.SetupVisualStyle(custom.ColorStyle);
        }

        public void SetToDefaultConfigData()
        {
            // Re-clones from the user's stored custom settings, not from DefaultConfigData, so
            // unsaved edits in the view are discarded.
            _copyOfConfigData = _applicationContextProvider.User.ConfigData.Custom.GetClone();
            UpdateViewFromModel();
        }

        #endregion Controller methods

        #region View events

        public override void OnViewLoaded()
        {
            _copyOfConfigData = _applicationContextProvider.User.ConfigData.Custom.GetClone();
            UpdateViewFromModel();
            base.OnViewLoaded();
        }

        #endregion View events

        #region private helper methods

        private void UpdateViewFromModel()
        {
            // Receiving the newsletter defaults to true when no AllowNewsletter attribute exists.
            // Otherwise the value is compared case-insensitively with "true", so "True" and "TRUE"
            // both count.
            var isAllowedToReceiveNewsletter = (_applicationContextProvider.User.UserAttributes.SingleOrDefault(ua => ua.Key == "AllowNewsletter") == null ||
                                                _applicationContextProvider.User.UserAttributes.Single(ua => ua.Key == "AllowNewsletter").Value.ToLower() == true.ToString().ToLower());

            View.AvailableDataLanguages = _applicationContextProvider.Languages.ToList();
            View.ValueShowIdsAtClientGui = _copyOfConfigData.ShowDebugIds;
            View.ValueCheckOpenTasks = _copyOfConfigData.CheckOpenTasks;
            View.ValueColorStyle = _copyOfConfigData.ColorStyle;
            View.ValueDataLanguage = _copyOfConfigData.DataLanguage;
            View.ValueReceiveNewsletter = isAllowedToReceiveNewsletter;
            View.ValueHideTooltip = _copyOfConfigData.HideNodesTooltip;
            bool allowedToViewContactData = _applicationContextProvider.User.HasPermission(GlobalPermissionFunction.ReadContactPersons);
            View.EnableEditContactData(allowedToViewContactData);
            // Without ReadContactPersons the view gets an empty ContactData and an empty
            // manufacturer list instead of data from the services.
            View.ContactData = allowedToViewContactData ? _contactDataService.GetUserContactDataById(_applicationContextProvider.User.Id) : new Lanvolia.WcfClient.Common.Entities.Users.ContactData();
            View.SetManufacturers(allowedToViewContactData ? _manufacturerService.GetAllManufacturersFromCache() : new System.Collections.Generic.List<Lanvolia.WcfClient.Common.Entities.Manufacturers.Manufacturer>());
        }

        #endregion private helper methods

        #endregion Methods
    }
}
