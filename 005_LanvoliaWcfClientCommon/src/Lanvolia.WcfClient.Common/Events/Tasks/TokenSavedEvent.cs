/*
 * Prism aggregator event whose payload is the saved Token entity.
 */
using Lanvolia.WcfClient.Common.Entities.Token;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Events.Tasks
{
    public class TokenSavedEvent : CompositePresentationEvent<Token>
    {
    }
}
