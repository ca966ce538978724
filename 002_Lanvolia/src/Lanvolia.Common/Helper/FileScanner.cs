/*
 * Lists every file under a directory tree except those inside ignored subdirectories, and lists
 * the direct subfolders of a directory.
 */
namespace Lanvolia.Common.Helper
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Lanvolia.Common.Interfaces;

    public class FileScanner : IFileScanner
    {
        /// <summary>
        /// All files below the path, leaving out the directories (relative to the path) that are to be ignored.
        /// </summary>
        public IEnumerable<string> ScanFilesInDirectory(string path, params string[] directoriesToIgnore)
        {
            // Each ignored name is made absolute against the path and given exactly one trailing
            // separator, so that ignoring "bin" keeps "binaries" in the result.
            var ignored = directoriesToIgnore
                .Select(d => Path.GetFullPath(Path.Combine(path, d)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar)
                .ToList();

            return Directory.GetFiles(path, "*", SearchOption.AllDirectories)
                .Where(f => !ignored.Any(d => Path.GetFullPath(f).StartsWith(d, StringComparison.OrdinalIgnoreCase)))
                .ToList();
        }

        public IEnumerable<string> ScanFoldersInDirectory(string path)
        {
            // A missing directory gives an empty list instead of an exception.
            return Directory.Exists(path) ? Directory.GetDirectories(path) : new string[0];
        }
    }
}
