/*
 * Prism aggregator event whose payload is only the JobType, not a job instance.
 */
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Events.Jobs
{
    public class JobCreatedEvent : CompositePresentationEvent<JobType>
    {
    }
}
