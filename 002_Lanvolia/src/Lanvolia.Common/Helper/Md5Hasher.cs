/*
 * Computes MD5 digests of a file, an open stream or a byte array and turns the raw digest bytes
 * into lowercase hexadecimal text through one shared formatter.
 */
namespace Lanvolia.Common.Helper
{
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    using Lanvolia.Common.Interfaces;

    public class Md5Hasher : IMd5Hasher
    {
        public string CalculateMd5HashForFile(string fileName)
        {
            // Opens the file read-only behind a 1,200,000-byte buffer; the using block closes it
            // after hashing.
            using (BufferedStream stream = new BufferedStream(File.OpenRead(fileName), 1200000))
            {
                return ConvertRawByteHashToString(MD5.Create().ComputeHash(stream));
            }
        }

        public string CalculateMd5HashForStream(Stream stream)
        {
            return ConvertRawByteHashToString(MD5.Create().ComputeHash(stream));
        }

        public string CalculateMd5HashForFileData(byte[] fileData)
        {
            return ConvertRawByteHashToString(MD5.Create().ComputeHash(fileData));
        }

        private static string ConvertRawByteHashToString(IEnumerable<byte> rawHash)
        {
            StringBuilder stringBuilder = new StringBuilder();

            foreach (var c in rawHash)
            {
                // Each byte becomes two hex digits, so a 16-byte digest gives 32 characters.
                stringBuilder.Append(c.ToString("x2").ToLower());
            }

            return stringBuilder.ToString();
        }
    }
}
