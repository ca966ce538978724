/*
 * Prism aggregator event whose payload is a ResultParameter from the Parameters namespace.
 */
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Parameters;

namespace Lanvolia.WcfClient.Common.Events
{
    public class DialogResultEvent : CompositePresentationEvent<ResultParameter>
    {
    }
}
