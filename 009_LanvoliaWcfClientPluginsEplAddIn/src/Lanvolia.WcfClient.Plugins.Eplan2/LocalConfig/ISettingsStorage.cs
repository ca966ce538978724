/*
 * A key-value settings store with typed reads in three forms (a returned value, an out value with
 * a bool, and a ref value), plus saving, copying from another store, and window open and close
 * notifications.
 */
using System.Windows;

namespace Lanvolia.WcfClient.Plugins.Eplan2.LocalConfig
{
    public interface ISettingsStorage
    {
        void Save();

        void Assign(ISettingsStorage other);


        void Insert<T>(string key, T value);

        T Get<T>(string key, T defaultValue = default(T));

        bool Get<T>(string key, out T value, T defaultValue = default(T));

        bool Get<T>(string key, ref T value);

        bool Exists(string key);

        void Remove(string key);


        void WindowOpened(Window window);

        void WindowClosed(Window window);
    }
}
