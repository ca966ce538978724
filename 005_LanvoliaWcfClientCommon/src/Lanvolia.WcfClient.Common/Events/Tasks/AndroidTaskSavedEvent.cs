/*
 * Prism aggregator event whose payload is a System.Type, letting subscribers match a task view
 * type.
 */
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Events.Tasks
{
    public class RequestReloadTaskViewEvent : CompositePresentationEvent<System.Type>
    {
    }
}
