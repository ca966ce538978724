/*
 * Writes a string or a byte array to a file, creating the file or overwriting what it held.
 */
namespace Lanvolia.Common.Helper
{
    using System.IO;

    public class FileWriter : IFileWriter
    {
        public void SaveTextFile(string fileName, string content)
        {
            File.WriteAllText(fileName, content);
        }

        public void SaveBinaryFile(string fileName, byte[] content)
        {
            File.WriteAllBytes(fileName, content);
        }
    }
}
