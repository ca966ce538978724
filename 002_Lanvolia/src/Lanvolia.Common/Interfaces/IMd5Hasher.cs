using System.IO;

namespace Lanvolia.Common.Interfaces
{
    /// <summary>
    /// Declares MD5 hashing, returned as a string, for a file path, a byte array or a stream.
    /// </summary>
    public interface IMd5Hasher
    {
        string CalculateMd5HashForFile(string fileName);

        string CalculateMd5HashForFileData(byte[] fileData);

        string CalculateMd5HashForStream(Stream stream);
    }
}
