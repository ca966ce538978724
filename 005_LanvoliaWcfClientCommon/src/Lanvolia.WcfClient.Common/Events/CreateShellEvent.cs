/*
 * Prism aggregator event whose payload is a CreateShellRequest from the UI namespace.
 */
using Lanvolia.WcfClient.Common.UI;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Events
{
    public class CreateShellEvent : CompositePresentationEvent<CreateShellRequest>
    {
    }
}
