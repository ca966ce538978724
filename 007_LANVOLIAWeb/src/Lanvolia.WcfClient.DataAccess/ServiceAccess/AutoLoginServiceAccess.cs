/*
 * Forwards the auto-login token request, user name and password unchanged, to the auto-login
 * service contract. The nullable Guid the server answers, null included, is returned as it comes.
 */
using System;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class AutoLoginServiceAccess : IAutoLoginServiceAccess
    {
        /// <summary>
        /// WcfOperationProvider's check looks for a field of this contract type, so the channel
        /// must stay a field.
        /// </summary>
        private readonly IWcfAutoLoginService _autoLoginService;

        public AutoLoginServiceAccess(IWcfAutoLoginService autoLoginService)
        {
            _autoLoginService = autoLoginService;
        }

        public Guid? RequestAutoLoginToken(string userName, string password)
        {
            return _autoLoginService.RequestAutoLoginToken(userName, password);
        }
    }
}
