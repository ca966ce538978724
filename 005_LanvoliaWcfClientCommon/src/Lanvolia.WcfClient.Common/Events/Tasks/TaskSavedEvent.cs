/*
 * Prism aggregator event whose payload is the saved Task entity, not System.Threading.Tasks.Task.
 */
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Tasks;

namespace Lanvolia.WcfClient.Common.Events.Tasks
{
    public class TaskSavedEvent : CompositePresentationEvent<Task>
    {
    }
}
