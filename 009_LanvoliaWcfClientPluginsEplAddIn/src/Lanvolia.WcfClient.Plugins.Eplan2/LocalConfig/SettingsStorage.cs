/*
 * Keeps per-user key/value settings in a JSON file under the local application data folder and
 * exposes one shared instance. GetLocalSettings loads the file on first use under a lock and falls
 * back to an empty store when reading or parsing fails. Save writes the whole list back. Insert,
 * Get, Exists and Remove work on the in-memory list. WindowOpened and WindowClosed use them to
 * restore and record window size and position under keys built from the window's type name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using System.Windows;
using System.Linq;

namespace Lanvolia.WcfClient.Plugins.Eplan2.LocalConfig
{
    public class SettingsStorage : ISettingsStorage
    {
        private const string LocalUserSettingsPath = @"Evlevel\LANVOLIA";
        private const string LocalConfigName = "Lanvolia.WcfClient.Plugins.EplAddIn.2.Local.json";
        
        /// <summary>
        /// Private, so instances come only from GetLocalSettings or from loading.
        /// </summary>
        private SettingsStorage()
        {
            Settings = new List<Setting>();
        }

        public class Setting
        {
            public string Key { get; set; }

            [JsonConverter(typeof(JsonSettingsObjectConverter))]
            public object Value { get; set; }

            public override string ToString()
            {
                return $"{Key} - {Value}";
            }
        }

        /// <summary>
        /// Insert keeps keys unique by removing before adding; Get returns the first match.
        /// </summary>
        public List<Setting> Settings { get; set; }

        #region ISettingsStorage
        /// <summary>
        /// Loads lazily once; the lock stops two threads from loading separate instances.
        /// </summary>
        public static ISettingsStorage GetLocalSettings()
        {
            lock (L1)
            {
                return _instance ?? (_instance = LoadSettings());
            }
        }

        /// <summary>
        /// Creates the folder when it is missing, so callers can write into it directly.
        /// </summary>
        public static string GetLocalSettingsDirectory()
        {
            string directory =
                Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    LocalUserSettingsPath);

            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            return directory;
        }

        public void Save()
        {
            Save(GetLocalSettingsFileName());
        }       

        /// <summary>
        /// Replaces this list with a copy of the other's list, while the Setting objects themselves
        /// are shared. Nothing happens when other is not a SettingsStorage.
        /// </summary>
        public void Assign(ISettingsStorage other)
        {
            var settings = other as SettingsStorage;
            if (settings != null)
            {
                Settings = settings.Settings.ToList();
            }
        }

        public void Insert<T>(string key, T value)
        {
            Remove(key);
            Settings.Add(new Setting { Key = key, Value = value });
        }

        /// <summary>
        /// Returns defaultValue when the key is missing or holds a value not of type T.
        /// </summary>
        public T Get<T>(string key, T defaultValue = default(T))
        {
            T value = defaultValue;
            Get(key, ref value);
            return value;
        }

        public bool Get<T>(string key, out T value, T defaultValue = default(T))
        {
            T temp = default(T);
            if (Get(key, ref temp))
            {
                value = temp;
                return true;
            }

            value = defaultValue;
            return false;
        }

        /// <summary>
        /// Matches by runtime type: a stored int read as double yields false and leaves value
        /// unchanged.
        /// </summary>
        public bool Get<T>(string key, ref T value)
        {
            Setting setting = Settings.FirstOrDefault(x => x.Key == key);
            if (setting == null)
            {
                return false;
            }

            if (setting.Value is T)
            {
                value = (T)setting.Value;
                return true;
            }

            return false;
        }

        public bool Exists(string key)
        {
            return Settings.Any(x => x.Key == key);
        }

        public void Remove(string key)
        {
            Settings.RemoveAll(x => x.Key == key);
        }
        #endregion

        /// <summary>
        /// Applies stored placement only in the Normal state, and size only to resizable windows;
        /// missing keys keep the window's current values. The position is then pulled into the work
        /// area with a 10-unit margin. With a right edge of 1920 and width 800, left 1500 gives
        /// 2300 &gt; 1920, so left becomes 1110. The top and left checks run last, so a window
        /// larger than the work area keeps its top-left corner visible.
        /// </summary>
        public void WindowOpened(Window window)
        {
            if (window.WindowState == WindowState.Normal)
            {
                string typeName = window.GetType().FullName;

                if (window.ResizeMode == ResizeMode.CanResize || window.ResizeMode == ResizeMode.CanResizeWithGrip)
                {
                    window.Width = Get(typeName + "#Width#", window.Width);
                    window.Height = Get(typeName + "#Height#", window.Height);
                }

                Point windowLocation = Get(typeName + "#Location#", new Point(window.Left, window.Top));
                window.Left = windowLocation.X;
                window.Top = windowLocation.Y;
                var workArea = SystemParameters.WorkArea;
                if (window.Left + window.Width > workArea.Right)
                {
                    window.Left = workArea.Right - window.Width - 10;
                }

                if (window.Top + window.Height > workArea.Bottom)
                {
                    window.Top = workArea.Bottom - window.Height - 10;
                }

                if (window.Top < workArea.Top)
                {
                    window.Top = workArea.Top + 10;
                }

                if (window.Left < workArea.Left)
                {
                    window.Left = workArea.Left + 10;
                }
            }

            var windowWithAdditionalSettings = window as IWindowWithSettings;
            if (windowWithAdditionalSettings != null)
            {
                windowWithAdditionalSettings.LoadAdditionalConfigData(this);
            }
        }

        /// <summary>
        /// Records size and position only in the Normal state, so a maximized or minimized window
        /// keeps the last normal values. Size is stored even for non-resizable windows.
        /// </summary>
        public void WindowClosed(Window window)
        {
            if (window.WindowState == WindowState.Normal)
            {
                string typeName = window.GetType().FullName;

                Insert(typeName + "#Width#", window.Width);
                Insert(typeName + "#Height#", window.Height);
                Insert(typeName + "#Location#", new Point(window.Left, window.Top));
            }

            var windowWithAdditionalSettings = window as IWindowWithSettings;
            if (windowWithAdditionalSettings != null)
            {
                windowWithAdditionalSettings.SaveAdditionalConfigData(this);
            }
        }

        private static string GetLocalSettingsFileName()
        {
            return Path.Combine(GetLocalSettingsDirectory(), LocalConfigName);
        }

        /// <summary>
        /// Overwrites the file with the indented JSON of the whole instance.
        /// </summary>
        private void Save(string fileName)
        {
            string value = this.ToJson(Formatting.Indented);
            File.WriteAllText(fileName, value);
        }

        /// <summary>
        /// Any failure, such as a missing file or invalid JSON, yields an empty store instead of an
        /// exception.
        /// </summary>
        private static ISettingsStorage LoadSettings()
        {
            string fileName = GetLocalSettingsFileName();

            try
            {
                string text = File.ReadAllText(fileName);
                return text.FromJson<SettingsStorage>();
            }
            catch
            {
                return new SettingsStorage();
            }
        }

        /// <summary>
        /// Guards the lazy creation of _instance in GetLocalSettings.
        /// </summary>
        private static readonly object L1 = new object();
        private static ISettingsStorage _instance = null;
    }
}
