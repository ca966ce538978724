/*
 * Declares StartProcessing, taking a file name and a target document path.
 */
namespace Lanvolia.WcfClient.Business
{
    public interface IEplanDocumentExportHelper
    {
        void StartProcessing(string fileName, string targetDocumentPath);
    }
}
