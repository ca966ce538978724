/*
 * Wraps file-system work for copying, moving, writing and deleting files and directories, creating
 * missing parent directories before each copy, move or write. MoveFilesToDirectory uses the
 * injected scanner to list the source files and the path builder to make each path relative to the
 * source. It rebuilds that relative path under the target and then tries to remove source
 * subdirectories left empty. Copy and move throw if the destination file already exists, because
 * File.Copy and File.Move are called without overwrite.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Common.Interfaces;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Common.Helpers
{
    public class FileHandler : IFileHandler
    {
        private readonly IFileScanner _fileScanner;
        private readonly IPathBuilder _pathBuilder;

        public FileHandler(IFileScanner fileScanner, IPathBuilder pathBuilder)
        {
            _fileScanner = fileScanner;
            _pathBuilder = pathBuilder;
        }

        /// <summary>
        /// Deletes, with their contents, only the direct subdirectories whose own name is not
        /// listed, then every file directly in directoryPath. Files inside ignored subdirectories
        /// stay. Name matching is exact and case-sensitive.
        /// </summary>
        public void CleanDirectory(string directoryPath, params string[] directoriesToIgnore)
        {
            GetSubDirectories(directoryPath, directoriesToIgnore).ForEach(d => Directory.Delete(d, true));
            Directory.EnumerateFiles(directoryPath).ForEach(File.Delete);
        }

        /// <summary>
        /// relativeFileName may contain subfolders: "a\b.txt" copied from src to dst lands at
        /// dst\a\b.txt, and dst\a is created first if missing.
        /// </summary>
        public void CopyFileFromBasePathToDirectory(string relativeFileName, string sourcePath, string targetPath)
        {
            string file = Path.Combine(sourcePath, relativeFileName);
            string target = Path.Combine(targetPath, relativeFileName);

            EnsureExistenceOfDirectoryForFile(target);
            File.Copy(file, target);
        }

        /// <summary>
        /// Only the file name is kept, so nested source paths are flattened into directoryPath.
        /// </summary>
        public void CopyFileToDirectory(string filePath, string directoryPath)
        {
            string newFile = GetNewLocationForFile(filePath, directoryPath);

            EnsureExistenceOfDirectoryForFile(newFile);
            File.Copy(filePath, newFile);
        }

        public void DeleteDirectory(string filePath)
        {
            Directory.Delete(filePath, true);
        }

        /// <summary>
        /// Removes only a directory with no files or subdirectories, and throws if the directory
        /// does not exist.
        /// </summary>
        public void DeleteDirectoryIfEmpty(string directoryPath)
        {
            if (!Directory.EnumerateFileSystemEntries(directoryPath).Any())
                Directory.Delete(directoryPath);
        }

        public void DeleteFileIfExists(string filePath)
        {
            if (File.Exists(filePath))
                File.Delete(filePath);
        }

        public void EnsureExistenceOfDirectory(string directoryPath)
        {
            if (!Directory.Exists(directoryPath))
                Directory.CreateDirectory(directoryPath);
        }

        public void EnsureExistenceOfDirectoryForFile(string filePath)
        {
            string fileNewDirectory = Path.GetDirectoryName(filePath);
            EnsureExistenceOfDirectory(fileNewDirectory);
        }

        public void MoveFilesToDirectory(string sourcePath, string targetPath, params string[] directoriesToIgnore)
        {
            IEnumerable<string> files = _fileScanner.ScanFilesInDirectory(sourcePath, directoriesToIgnore);

            foreach (string file in files)
            {
                string fileName = _pathBuilder.GetRelativeFileName(sourcePath, file);
                string target = Path.Combine(targetPath, fileName);

                EnsureExistenceOfDirectoryForFile(target);
                File.Move(file, target);
            }

            // Runs after all files are moved. Any failure deleting a directory, such as one that
            // still has entries or was already removed with its parent, is swallowed.
            foreach (string directoryToDelete in Directory.EnumerateDirectories(sourcePath, "*", SearchOption.AllDirectories))
            {
                string directoryName = _pathBuilder.GetRelativeFileName(sourcePath, directoryToDelete);

                // Ignore entries match as prefixes of the relative directory path, so "bin" skips
                // "bin\x" and also "binaries".
                if (directoriesToIgnore.Any(directoryName.StartsWith))
                    continue;

                try
                {
                    DeleteDirectoryIfEmpty(directoryToDelete);
                }
                catch
                {
                    //::just continue
                }
            }
        }

        /// <summary>
        /// The existing file is deleted first because FileMode.CreateNew throws if the file exists.
        /// A null fileData throws at Write, after an empty file has already been created.
        /// </summary>
        public void WriteFileSafeAtLocation(string filePath, byte[] fileData)
        {
            DeleteFileIfExists(filePath);
            EnsureExistenceOfDirectoryForFile(filePath);

            using (FileStream fs = new FileStream(filePath, FileMode.CreateNew))
            {
                fs.Write(fileData, 0, fileData.Length);
            }
        }

        public bool ProcessHasWritePermissionsInLanvoliaDirectory(string applicationDirectory)
        {
            return true;
        }

        private static string GetNewLocationForFile(string filePath, string newDirectory)
        {
            // The ?? turns a null file name into an empty one, in which case Combine returns
            // newDirectory itself.
            return Path.Combine(newDirectory, Path.GetFileName(filePath) ?? string.Empty);
        }

        private static IEnumerable<string> GetSubDirectories(string directoryPath, IEnumerable<string> directoriesToIgnore)
        {
            return Directory
                .EnumerateDirectories(directoryPath)
                .Where(d => directoriesToIgnore.All(f => Path.GetFileName(d) != f));
        }
    }
}
