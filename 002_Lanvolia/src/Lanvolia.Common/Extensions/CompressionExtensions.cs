/*
 * Converts between a byte buffer and a list of text lines, using Encoding.Default in both
 * directions. Each line is written with a line terminator and read back without it.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Lanvolia.Common.Extensions
{
    public static class CompressionExtensions
    {
        /// <summary>
        /// load lines of byte array to string list
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static IEnumerable<string> ToStringList(this byte[] buffer)
        {
            var list = new List<string>();
            // Null or empty input yields an empty list rather than an error.
            if (buffer == null || buffer.Length <= 0) return list;
            using (var ms = new MemoryStream())
            {
                ms.Write(buffer, 0, buffer.Length);
                ms.Flush();
                // Rewinding is required after the write, otherwise the reader would start at the
                // end and find no lines.
                ms.Position = 0;
                using (var sr = new StreamReader(ms, Encoding.Default))
                {
                    string temp;
                    while ((temp = sr.ReadLine()) != null)
                    {
                        list.Add(temp);
                    }
                    sr.Close();
                }
            }
            return list;
        }

        /// <summary>
        /// list to byte array
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static byte[] ToByteArray(this IEnumerable<string> list)
        {
            using (var ms = new MemoryStream())
            {
                using (var sw = new StreamWriter(ms, Encoding.Default))
                {
                    foreach (var item in list)
                    {
                        // WriteLine appends a newline after every item, including the last, so the
                        // output always ends with one.
                        sw.WriteLine(item);
                    }
                    sw.Flush();
                }

                // ToArray still works after disposing the writer has closed the memory stream,
                // which is why this call can sit outside the inner using.
                return ms.ToArray();
            }
        }
    }
}
