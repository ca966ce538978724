/*
 * Reads subkey names and typed values under HKEY_LOCAL_MACHINE, returning an empty array or null
 * instead of throwing when a key is missing, a value has the wrong kind, or one of the caught
 * registry exceptions occurs. Each public method opens its key through OpenLocalMachineKey, which
 * disposes the key once the callback returns. The reads themselves run inside
 * IgnoreRegistryBasedExceptions, which turns the listed exceptions into a default result.
 */
namespace Lanvolia.WcfClient.Common.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Microsoft.Win32;

    using Lanvolia.WcfClient.Common.Interfaces;

    public class LocalMachineRegistryReader : ILocalMachineRegistryReader
    {
        public IEnumerable<string> GetSubKeysOf(string key)
        {
            // OpenSubKey gives null for a missing key, so the null-conditional returns an empty
            // array rather than a null sequence.
            return OpenLocalMachineKey(key, registryKey => IgnoreRegistryBasedExceptions(() => registryKey?.GetSubKeyNames() ?? new string[0], new string[0]));
        }

        public string TryGetStringValue(string key, string name)
        {
            return OpenLocalMachineKey(key, registryKey =>
            {
                if (registryKey == null)
                {
                    return null;
                }

                return IgnoreRegistryBasedExceptions(() =>
                {
                    // GetValueKind throws IOException when the name does not exist. That exception
                    // is caught below and becomes null, so a missing value and a non-string value
                    // give the same result.
                    if (registryKey.GetValueKind(name) != RegistryValueKind.String)
                    {
                        return null;
                    }

                    return registryKey.GetValue(name).ToString();
                }, null);
            });
        }

        public int? TryGetDWordValue(string key, string name)
        {
            return OpenLocalMachineKey(key, registryKey =>
            {
                if (registryKey == null)
                {
                    return (int?)null;
                }

                return IgnoreRegistryBasedExceptions(() =>
                {
                    if (registryKey.GetValueKind(name) != RegistryValueKind.DWord)
                    {
                        return (int?)null;
                    }

                    // The kind check above ensures the boxed value is an int, so this unboxing
                    // cast succeeds.
                    return (int)registryKey.GetValue(name);
                }, (int?)null);
            });
        }

        /// <summary>
        /// Only the four exception types below are swallowed. Any other exception, such as a
        /// NullReferenceException, still reaches the caller.
        /// </summary>
        private static T IgnoreRegistryBasedExceptions<T>(Func<T> action, T defaultValueIfExceptionOccured = default(T))
        {
            try
            {
                return action();
            }
            catch (System.Security.SecurityException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }

            return defaultValueIfExceptionOccured;
        }

        private static T OpenLocalMachineKey<T>(string key, Func<RegistryKey, T> action)
        {
            // The callback runs while the key is open, and the key is disposed right after the
            // callback returns. All reads must therefore finish inside the callback. A null key
            // from a missing path is passed to the callback unchanged.
            using (var registryKeyLocalMachine = Registry.LocalMachine.OpenSubKey(key))
            {
                return action(registryKeyLocalMachine);
            }
        }
    }
}
