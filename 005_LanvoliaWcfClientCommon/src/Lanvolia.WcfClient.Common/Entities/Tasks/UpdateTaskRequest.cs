/*
 * Identifies a task by id and carries one protocol entry to add to it.
 */
namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using Lanvolia.Common;

    public class UpdateTaskRequest
    {
        public string ProtocolEntryToAdd { get; set; }
        public int TaskId { get; set; }
    }
}
