/*
 * Pairs a file name with its raw byte content; nothing here checks or parses the data.
 */
namespace Lanvolia.WcfClient.Common.Entities.PartsLists
{
    public class PartsListExcelTemplate
    {
        public string FileName
        {
            get;
            set;
        }

        public byte[] Data
        {
            get;
            set;
        }
    }
}
