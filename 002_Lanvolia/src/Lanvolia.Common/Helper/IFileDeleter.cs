/*
 * Declares two ways to delete a file by its path.
 */
namespace Lanvolia.Common.Helper
{
    public interface IFileDeleter
    {
        void DeleteExistingFile(string filePath);
        void TryDeleteFile(string filePath);
    }
}
