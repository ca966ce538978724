using System.Collections.Generic;

namespace Lanvolia.Common.Interfaces
{
    /// <summary>
    /// Declares listing files under a path while skipping named directories, and listing folders
    /// under a path.
    /// </summary>
    public interface IFileScanner
    {
        IEnumerable<string> ScanFilesInDirectory(string path, params string[] directoriesToIgnore);
        IEnumerable<string> ScanFoldersInDirectory(string path);
    }
}
