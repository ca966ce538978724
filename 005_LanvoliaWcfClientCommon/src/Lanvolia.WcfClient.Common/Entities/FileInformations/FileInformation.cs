/*
 * A file name and its MD5 value, both plain unchecked strings.
 */
namespace Lanvolia.WcfClient.Common.Entities.FileInformations
{
    public class FileInformation
    {
        public string FileName { get; set; }
        public string Md5 { get; set; }
    }
}
