/*
 * Loads the devices reachable through an access token and shows them with the token's name and
 * description. On load it fills the token dropdown from the token service, then queries devices at
 * once if the incoming parameter carries a token value. Otherwise GetDevicesForToken is called
 * later without a value and parses the text the user typed. Known token failures from the query
 * service become view messages, and only a successful query adds the token to the view's list.
 */
using System;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Responses;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Tokens
{
    public class ShowDevicesForTokenPresenter : SessionPresenter<IShowDevicesForTokenView>, IShowDevicesForTokenPresenter
    {
        private readonly IQueryDevicesService _queryDevicesService;
        private readonly ITokenService _tokenService;

        public ShowDevicesForTokenPresenter(IQueryDevicesService queryDevicesService,
            ITokenService tokenService,IShowMessage showMessage, IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider, showMessage)
        {
            _queryDevicesService = queryDevicesService;
            _tokenService = tokenService;
        }

        public override void OnViewLoaded()
        {
            // The dropdown is filled before any query, so it is populated even when the parameter
            // carries no token.
            View.PopulateTokenDropdown(_tokenService.GetAccessedTokenValuesForLoggedOnUser());

            var param = Parameter as ShowDevicesForTokenParameter;
            // A TokenValue of null skips the initial query and leaves the device list for the user
            // to request.
            if (param.TokenValue != null)
            {
                GetDevicesForToken(param.TokenValue);
            }
            
            base.OnViewLoaded();
        }

        /// <summary>
        /// An explicit value takes priority over the view's text; the text is parsed only when
        /// tokenGuid is null. For example, "abc" fails Guid.TryParse, the view shows the
        /// invalid-token error, and the service is never called.
        /// </summary>
        public void GetDevicesForToken(Guid? tokenGuid)
        {
            Guid requestedTokenGuidValue;
            if (tokenGuid.HasValue)
            {
                requestedTokenGuidValue = tokenGuid.Value;
            }
            else
            {
                if (!Guid.TryParse(View.TokenNr, out requestedTokenGuidValue))
                {
                    View.ShowErrorNotAValidToken();
                    return;
                }
            }

            try
            {
                DevicesForTokenResponse result = _queryDevicesService.GetDevicesForTokenValue(requestedTokenGuidValue);
                View.TokenName = result.TokenName;
                // A missing description is replaced by an empty MultilanguageString on the
                // response itself, so the converter always receives an object.
                result.TokenDescription = result.TokenDescription ?? new Lanvolia.Common.MultilanguageString();
                View.TokenDescription = CommonMultilanguageStringConverter.ToString(result.TokenDescription);
                View.DeviceList = result.ComposedDevices;
            }
            catch (TokenDoesNotExistException)
            {
                View.ShowErrorTokenNotExist();
                return;
            }
            catch (TokenIsExpiredOrInactiveException)
            {
                View.ShowTokenIsExpiredOrInactiveMessage();
                return;
            }

            // Reached only after the query succeeded.
            View.AddTokenToList(requestedTokenGuidValue);
        }
    }
}
