/*
 * Reads local-machine registry keys: subkey names, string values, and DWORD values as nullable
 * ints.
 */
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface ILocalMachineRegistryReader
    {
        IEnumerable<string> GetSubKeysOf(string key);

        string TryGetStringValue(string key, string name);

        int? TryGetDWordValue(string key, string name);
    }
}
