/*
 * Prism aggregator event with a string payload and a separate UserName property on the event
 * instance.
 */
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Events.Navigation
{
    public class NavigateToUserInAdministrationViewEvent : CompositePresentationEvent<string>
    {
        public string UserName { get; set; }
    }
}
