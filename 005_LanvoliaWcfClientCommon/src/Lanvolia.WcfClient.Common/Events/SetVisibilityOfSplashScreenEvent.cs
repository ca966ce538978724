/*
 * Prism aggregator event whose bool payload sets the splash screen's visibility.
 */
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Events
{
    public class SetVisibilityOfSplashScreenEvent : CompositePresentationEvent<bool>
    { }
}
