/*
 * Declares saving either text or a byte array to a named file.
 */
namespace Lanvolia.Common.Helper
{
    public interface IFileWriter
    {
        void SaveTextFile(string fileName, string content);
        void SaveBinaryFile(string fileName, byte[] content);
    }
}
