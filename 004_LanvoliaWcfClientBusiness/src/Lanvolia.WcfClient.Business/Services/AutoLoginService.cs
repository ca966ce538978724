/*
 * Asks the data-access layer for an auto-login token for a user name and password, and returns it
 * as a nullable Guid.
 */
using System;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.DataAccess.Interfaces;

namespace Lanvolia.WcfClient.Business.Services
{
    public class AutoLoginService : ServiceBase, IAutoLoginService
    {
        private readonly IAutoLoginServiceAccess _autoLoginServiceAccess;

        public AutoLoginService(IAutoLoginServiceAccess autoLoginServiceAccess)
        {
            _autoLoginServiceAccess = autoLoginServiceAccess;
        }

        public Guid? RequestAutoLoginToken(string userName, string password)
        {
            // The access call runs inside ServiceBase's IgnoreSpecificException with Exception as
            // the exception type, so that helper, not this method, decides how a failure reaches
            // the caller.
            return IgnoreSpecificException<Exception, Guid?>(() => _autoLoginServiceAccess.RequestAutoLoginToken(userName, password));
        }
    }
}
