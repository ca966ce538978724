/*
 * Collects the installed .NET Framework versions from the registry by merging two sources. The
 * first is the Version string of each direct subkey under the NDP setup key. The second is one
 * version for the v4 Full key, taken from its Release DWORD or, failing that, from its Version
 * string. All access goes through the injected reader, so missing keys and unreadable values add
 * no entry instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Helpers
{
    public class NetFrameworkVersionsReader : INetFrameworkVersionsReader
    {
        private const string NetFrameworkSetupRegistry = @"SOFTWARE\Microsoft\NET Framework Setup\NDP";

        private const string NetFrameworkSetupRegistryV4Full = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";

        private readonly ILocalMachineRegistryReader _localMachineRegistryReader;

        public NetFrameworkVersionsReader(ILocalMachineRegistryReader localMachineRegistryReader)
        {
            _localMachineRegistryReader = localMachineRegistryReader;
        }

        public IEnumerable<System.Version> ReadInstalled()
        {
            // NET 4 decides the rules from here
            // https://msdn.microsoft.com/en-us/library/hh925568(v=vs.110).aspx
            return ReadAllVersionsV4AndLowerRecursive().Concat(ReadV4AndHigher()).OrderBy(s => s).ToList();
        }

        public IEnumerable<string> ReadInstalledAsString()
        {
            // Version.ToString keeps only the components that were set, so 4.7 becomes "4.7" and
            // 4.6.0 becomes "4.6.0".
            return ReadInstalled().Select(x => x.ToString());
        }

        private static string BuildFullKeyName(string key, string subKey)
        {
            return $@"{key}\{subKey}";
        }

        /// <summary>
        /// Thresholds are checked from the highest down, so the first match is the largest version
        /// whose minimum the key reaches. For example, Release 394300 misses 394802 but meets
        /// 394254, giving 4.6.1. Any value below 378389 returns null.
        /// </summary>
        private static System.Version GetNetFrameworkVersionByReleaseKey(int releaseKey)
        {
            // More information:
            // https://msdn.microsoft.com/en-us/library/hh925568(v=vs.110).aspx

            if (releaseKey >= 461808) { return new System.Version(4, 7, 2); }

            if (releaseKey >= 461308) { return new System.Version(4, 7, 1); }

            if (releaseKey >= 460798) { return new System.Version(4, 7); }

            if (releaseKey >= 394802) { return new System.Version(4, 6, 2); }

            if (releaseKey >= 394254) { return new System.Version(4, 6, 1); }

            if (releaseKey >= 393295) { return new System.Version(4, 6, 0); }

            if (releaseKey >= 379893) { return new System.Version(4, 5, 2); }

            if (releaseKey >= 378675) { return new System.Version(4, 5, 1); }

            if (releaseKey >= 378389) { return new System.Version(4, 5); }

            return null;
        }

        private static System.Version TryGetVersionByVersionText(string versionText)
        {
            if (versionText == null)
            {
                return null;
            }

            // Text that does not parse, such as "4" with no dot, returns null instead of throwing.
            return System.Version.TryParse(versionText, out var version) ? version : null;
        }

        private IEnumerable<System.Version> ReadAllVersionsV4AndLowerRecursive()
        {
            // A subkey with no parsable string Version value, such as one that holds only nested
            // keys, contributes nothing.
            foreach (var subKey in _localMachineRegistryReader.GetSubKeysOf(NetFrameworkSetupRegistry))
            {
                var subSubKeyName = BuildFullKeyName(NetFrameworkSetupRegistry, subKey);

                var netFrameworkVersionText = _localMachineRegistryReader.TryGetStringValue(subSubKeyName, "Version");
                var netFrameworkVersion = TryGetVersionByVersionText(netFrameworkVersionText);
                if (netFrameworkVersion != null)
                {
                    yield return netFrameworkVersion;
                }
            }
        }

        private IEnumerable<System.Version> ReadV4AndHigher()
        {
            var releaseKey = _localMachineRegistryReader.TryGetDWordValue(NetFrameworkSetupRegistryV4Full, "Release");
            // A Release value below the lowest threshold maps to null. It then falls through to
            // the Version string fallback, just like a missing Release value.
            var v4VersionAtLeast = releaseKey == null ? null : GetNetFrameworkVersionByReleaseKey(releaseKey.Value);
            if (v4VersionAtLeast != null)
            {
                yield return v4VersionAtLeast;

                // Stopping here keeps the same key's Version string from being yielded as a second
                // entry.
                yield break;
            }

            var netFrameworkVersionText = _localMachineRegistryReader.TryGetStringValue(NetFrameworkSetupRegistryV4Full, "Version");
            var netFrameworkVersion = TryGetVersionByVersionText(netFrameworkVersionText);

            if (netFrameworkVersion != null)
            {
                yield return netFrameworkVersion;
            }
        }
    }
}
