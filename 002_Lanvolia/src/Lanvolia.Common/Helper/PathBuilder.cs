/*
 * Builds file-system paths for the application: it resolves relative paths against a base
 * directory, turns absolute paths back into relative ones, and locates the entry executable, its
 * backup folder, timestamped backup subfolders and a per-user folder under local application data.
 * The class holds no state apart from the backup folder name constant, which GetBackupDirectory
 * and GetUniqueBackupDirectory both use.
 */
using System;
using System.Reflection;

namespace Lanvolia.Common.Helper
{
    using System.IO;

    using Lanvolia.Common.Interfaces;

    public class PathBuilder : IPathBuilder
    {
        private const string BackupDirectory = "Backup";

        public string GetAbsoluteFileNameAndExpandEvironmentVariables(string absoluteBaseDirectory, string filePath)
        {
            return GetAbsoluteFileName(
                Environment.ExpandEnvironmentVariables(absoluteBaseDirectory), 
                Environment.ExpandEnvironmentVariables(filePath));
        }

        public string GetAbsoluteFileName(string absoluteBaseDirectory, string filePath)
        {
            // Rooted paths are returned unchanged and not normalised; relative ones are joined to
            // the base and resolved, so base C:\App with ..\data\x.txt gives C:\data\x.txt.
            if (!Path.IsPathRooted(filePath))
            {
                return Path.GetFullPath(Path.Combine(absoluteBaseDirectory, filePath));
            }

            return filePath;
        }

        public string GetApplicationDirectory()
        {
            return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        }

        public string GetBackupDirectory()
        {
            return Path.Combine(this.GetApplicationDirectory(), this.GetBaseBackupDirectoryName());
        }

        public string GetBaseBackupDirectoryName()
        {
            return BackupDirectory;
        }

        public string GetFileExtension(string fileName)
        {
            // Path.GetExtension yields ".txt" for "a.txt", which is trimmed to "txt"; a name
            // without an extension gives an empty string, and a null name stays null through the
            // ?. operator.
            return Path.GetExtension(fileName)?.Trim('.');
        }

        public string GetFilePathInLanvoliaUserProfilePath(string fileName)
        {
            return Path.Combine(
                GetLanvoliaUserProfilePath(), 
                fileName);
        }

        public string GetLanvoliaUserProfilePath()
        {
            return Path.Combine(
                Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), 
                    "EVLEVEL"), 
                "LANVOLIA");
        }
        
        public string GetRelativeFileName(string baseDirectory, string filePath)
        {
            // The trailing backslash makes Uri treat the base as a directory; without it
            // MakeRelativeUri would resolve against its parent. Both inputs must be absolute, and
            // base C:\A with C:\A\b\c.txt gives b\c.txt.
            baseDirectory = baseDirectory.TrimEnd('\\') + "\\";
            var filepath = new Uri(filePath);
            var baseUri = new Uri(baseDirectory);
            return Uri.UnescapeDataString(baseUri.MakeRelativeUri(filepath).ToString()).Replace('/', '\\');
        }
        
        public string GetUniqueBackupDirectory(string applicationDirectory)
        {
            // The folder name has one-second resolution, so two calls within the same second
            // return the same path.
            return Path.Combine(applicationDirectory, BackupDirectory, CreateUniqueDirectoryNameFromCurrentTime());
        }

        public string GetExecutableFullName()
        {
            return Assembly.GetEntryAssembly().Location;
        }

        private static string CreateUniqueDirectoryNameFromCurrentTime()
        {
            return DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
        }
    }
}
