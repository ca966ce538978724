namespace Lanvolia.WcfClient.Common.Interfaces
{
    /// <summary>
    /// Interface for file/folder functions
    /// </summary>
    public interface IFileHandler
    {
        ///<summary>
        /// Copies a file to a target directory
        ///</summary>
        void CopyFileFromBasePathToDirectory(string relativeFileName, string sourcePath, string targetPath);

        ///<summary>
        /// Copies a file to a target directory
        ///</summary>
        void CopyFileToDirectory(string filePath, string directoryPath);

        /// <summary>
        /// Cleans the specified directory.
        /// </summary>
        /// <param name="directoryPath">The directory path.</param>
        /// <param name="directoriesToIgnore">The directories to ignore.</param>
        void CleanDirectory(string directoryPath, params string[] directoriesToIgnore);

        /// <summary>
        /// Deletes a directory
        /// </summary>
        void DeleteDirectory(string filePath);

        ///<summary>
        /// Deletes a directory if it is empty
        ///</summary>
        void DeleteDirectoryIfEmpty(string directoryPath);

        /// <summary>
        /// Deletes a file
        /// </summary>
        void DeleteFileIfExists(string filePath);

        /// <summary>
        /// Ensures a directory's existence.
        /// </summary>
        void EnsureExistenceOfDirectory(string directoryPath);

        /// <summary>
        /// Ensures the existence of a file's parent directory.
        /// </summary>
        void EnsureExistenceOfDirectoryForFile(string filePath);

        /// <summary>
        /// Moves files to a target path
        /// </summary>
        void MoveFilesToDirectory(string sourcePath, string targetPath, params string[] directoriesToIgnore);

        /// <summary>
        /// Writes a file. First a .new file is written. Afterwards it is renamed.
        /// If the file already exists it is moved to .old. After that the .new file
        /// is renamed to the original file name. And afterwards the .old file is deleted.
        /// </summary>
        void WriteFileSafeAtLocation(string filePath, byte[] fileData);

        /// <summary>
        /// Prüft, ob der Prozess Schreibrechte auf den Lanvolia-Ordner sowie alle ihre Unterordner hat.
        /// </summary>
        bool ProcessHasWritePermissionsInLanvoliaDirectory(string applicationDirectory);
    }
}
