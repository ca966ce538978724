/*
 * Excel import input: the file name, a node id and the file contents as raw bytes.
 */
namespace Lanvolia.WcfClient.Common.Entities.Jobs.Parameters
{
    public class PartsListExcelImportJobParameters : JobParameters
    {
        public string Filename { get; set; }
        public int NodeId { get; set; }
        public byte[] Data { get; set; }
    }
}
