/*
 * Reports whether the injected reader finds any installed .NET Framework version at or above
 * 4.5.2. An empty list from the reader gives false.
 */
using System.Linq;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Helpers
{
    public class CheckIfFullNetFrameworkIs : ICheckIfFullNetFrameworkIs
    {
        private readonly INetFrameworkVersionsReader _netFrameworkVersionsReader;

        public CheckIfFullNetFrameworkIs(INetFrameworkVersionsReader netFrameworkVersionsReader)
        {
            _netFrameworkVersionsReader = netFrameworkVersionsReader;
        }

        public bool Installed()
        {
            // Versions compare component by component, so 4.6 and 4.7.2 pass and 4.5.1 fails.
            return _netFrameworkVersionsReader.ReadInstalled().Any(x => x >= new System.Version(4, 5, 2));
        }
    }
}
