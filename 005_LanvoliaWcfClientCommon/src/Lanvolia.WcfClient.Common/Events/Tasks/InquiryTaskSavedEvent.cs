/*
 * Prism aggregator event whose payload is a single int for the saved inquiry task.
 */
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Events.Tasks
{
    public class InquiryTaskSavedEvent : CompositePresentationEvent<int>
    {
    }
}
