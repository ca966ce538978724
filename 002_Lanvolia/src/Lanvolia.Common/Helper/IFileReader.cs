/*
 * Declares loading a named file's content as one string.
 */
namespace Lanvolia.Common.Helper
{
    public interface IFileReader
    {
        string Load(string fileName);
    }
}
