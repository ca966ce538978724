/*
 * Prism aggregator event whose payload is the PartsList that was saved.
 */
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.PartsLists;

namespace Lanvolia.WcfClient.Common.Events
{
    public class PartsListSavedEvent : CompositePresentationEvent<PartsList>
    {
    }
}
