/*
 * Prism aggregator event whose payload is an IList of DeviceDocument, so several selected
 * documents travel together.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Documents;

namespace Lanvolia.WcfClient.Common.Events
{
    public class DocumentSelectedEvent : CompositePresentationEvent<IList<DeviceDocument>>
    {
    }
}
