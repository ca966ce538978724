/*
 * Reads a whole text file into one string with File.ReadAllText.
 */
namespace Lanvolia.Common.Helper
{
    using System.IO;

    public class FileReader : IFileReader
    {
        public string Load(string fileName)
        {
            return File.ReadAllText(fileName);
        }
    }
}
