/*
 * Hashes the bytes of abc three ways, from an array, a stream and a temp file, and expects the
 * same lowercase hex digest each time.
 */
using System.IO;
using System.Text;
using Lanvolia.Common.Helper;
using Xunit;

namespace Lanvolia.Tests.Common
{
    public class Md5HasherTests
    {
        [Fact]
        public void HashesFileDataStreamAndFileAlike()
        {
            var hasher = new Md5Hasher();
            var data = Encoding.ASCII.GetBytes("abc");
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, data);

            // The expected value is the MD5 of abc, which fixes the output as 32 lowercase hex
            // digits with no separators.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", hasher.CalculateMd5HashForFileData(data));
            Assert.Equal(hasher.CalculateMd5HashForFileData(data), hasher.CalculateMd5HashForStream(new MemoryStream(data)));
            Assert.Equal(hasher.CalculateMd5HashForFileData(data), hasher.CalculateMd5HashForFile(path));
            File.Delete(path);
        }
    }
}
