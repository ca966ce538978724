/*
 * Holds the lowercase PDF file extension text, without a leading dot.
 */
namespace Lanvolia.Common.Constants
{
    public static class FileExtensions
    {
        public const string PDF = "pdf";
    }
}
