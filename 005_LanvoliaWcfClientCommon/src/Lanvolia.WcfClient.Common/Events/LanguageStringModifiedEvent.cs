/*
 * Prism aggregator event whose payload is the modified MultilanguageString instance.
 */
using Lanvolia.Common;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Events
{
    public class LanguageStringModifiedEvent : CompositePresentationEvent<MultilanguageString>
    {
    }
}
