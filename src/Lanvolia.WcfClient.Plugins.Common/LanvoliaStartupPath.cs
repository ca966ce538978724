using System;
using System.IO;

namespace Lanvolia.WcfClient.Plugins.Common
{
    /// <summary>
    /// The full name of the client's executable, kept per user so that the plugins can start the client:
    /// the client sets it when it hosts the plugin service, the plugins read it.
    /// Kept in the file StartupPath.txt in the user's LANVOLIA profile folder (local application data\EVLEVEL\LANVOLIA).
    /// </summary>
    public static class LanvoliaStartupPath
    {
        private static string FileName
        {
            get
            {
                return Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EVLEVEL"), "LANVOLIA"), "StartupPath.txt");
            }
        }

        /// <summary>
        /// Returns the client's executable path, or null when no client has set it yet.
        /// </summary>
        public static string Get()
        {
            var fileName = FileName;
            if (!File.Exists(fileName))
            {
                return null;
            }

            var path = File.ReadAllText(fileName).Trim();
            return path.Length == 0 ? null : path;
        }

        public static void Set(string path)
        {
            var fileName = FileName;
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            File.WriteAllText(fileName, path);
        }
    }
}
