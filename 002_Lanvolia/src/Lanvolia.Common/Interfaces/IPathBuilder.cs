/*
 * Declares path helpers: resolving a file path against a base directory, optionally expanding
 * environment variables, computing relative names, and locating the application, executable, user
 * profile and backup directories.
 */
namespace Lanvolia.Common.Interfaces
{
    public interface IPathBuilder
    {
        string GetAbsoluteFileName(string absoluteBaseDirectory, string filePath);

        string GetAbsoluteFileNameAndExpandEvironmentVariables(string absoluteBaseDirectory, string filePath);

        string GetApplicationDirectory();

        string GetBackupDirectory();

        string GetBaseBackupDirectoryName();

        string GetFileExtension(string fileName);

        string GetFilePathInLanvoliaUserProfilePath(string fileName);
        string GetExecutableFullName();

        string GetLanvoliaUserProfilePath();

        string GetRelativeFileName(string baseDirectory, string filePath);

        string GetUniqueBackupDirectory(string applicationDirectory);
    }
}
