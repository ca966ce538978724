/*
 * Contract for exchanging a user name and password for an optional Guid token.
 */
using System;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IAutoLoginServiceAccess : IServiceAccess
    {
        Guid? RequestAutoLoginToken(string userName, string password);
    }
}
