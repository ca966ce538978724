/*
 * Defines one step that handles a single file, driven by a ProcessFileState.
 */
namespace Lanvolia.WcfClient.Business.Update
{
    public interface ISingleFileUpdateProcess
    {
        void ProcessFile(ProcessFileState processFileState);
    }
}
