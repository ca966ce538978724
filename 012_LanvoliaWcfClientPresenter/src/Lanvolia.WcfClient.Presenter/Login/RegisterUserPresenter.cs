/*
 * Shows a registration form and submits it. On load it gives the view a fresh ContactData and an
 * empty manufacturer list, but only when a RegisterUserParameter was passed. RegisterNewUser sends
 * the view's contact data to the login service; on success it publishes UserRegisteredEvent with
 * that data and returns true to the caller.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Events.Users;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Users;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;


namespace Lanvolia.WcfClient.Presenter.Login
{
    public class RegisterUserPresenter : SessionPresenter<IRegisterUserView>, IRegisterUserPresenter
    {
        private readonly ILoginService _loginService;
        private readonly IEventAggregator _eventAggregator;

        public RegisterUserPresenter(IApplicationContextProvider applicationContextProvider, IEventAggregator eventAggregator, ILoginService loginService, IShowMessage showMessage) : base(applicationContextProvider, showMessage)
        {
            _loginService = loginService;
            _eventAggregator = eventAggregator;
        }

        public override void OnViewLoaded()
        {

            // With a missing or different parameter type the view is left unset, yet
            // base.OnViewLoaded still runs.
            var parameter = Parameter as RegisterUserParameter;
            if (parameter != null)
            {
                var registerUserParameter = parameter;

                View.ContactData = new ContactData();

                View.IsReadOnly = registerUserParameter.IsReadOnly;

                // An empty list means the view starts with no manufacturers to choose from.
                View.SetManufacturers(new List<Manufacturer>());
            }

            base.OnViewLoaded();
        }

        /// <summary>
        /// Returns false only for a duplicate user name; any other exception from the service
        /// reaches the caller.
        /// </summary>
        public bool RegisterNewUser()
        {

            try
            {
                _loginService.RegisterNewUser(View.ContactData);
            }
            catch (UserNameIsNotUniqueException)
            {
                View.ShowUserNameIsNotUniqueError();
                return false;
            }
            // Reached only after the service call returns, and publishes the ContactData object
            // read from the view at this point.
            _eventAggregator.GetEvent<UserRegisteredEvent>().Publish(View.ContactData);

            return true;

        }

    }
}
