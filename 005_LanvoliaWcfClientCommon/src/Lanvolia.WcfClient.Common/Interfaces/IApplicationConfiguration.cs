/*
 * Supplies the server settings the client can choose to connect to.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Configuration;

namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IApplicationConfiguration
    {
        IEnumerable<ServerSetting> Servers { get; }
    }
}
