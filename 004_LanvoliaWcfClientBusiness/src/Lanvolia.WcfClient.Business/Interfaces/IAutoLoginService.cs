/*
 * Declares a request taking a user name and password that returns a Guid? which may be null.
 */
using System;

namespace Lanvolia.WcfClient.Business.Interfaces
{
    public interface IAutoLoginService
    {
        Guid? RequestAutoLoginToken(string userName, string password);
    }
}
