/*
 * Declares a pair of byte-array transforms for compressing and decompressing.
 */
namespace Lanvolia.Common.Interfaces
{
    public interface ICompressor
    {
        byte[] Compress(byte[] buffer);

        byte[] Decompress(byte[] buffer);
    }
}
