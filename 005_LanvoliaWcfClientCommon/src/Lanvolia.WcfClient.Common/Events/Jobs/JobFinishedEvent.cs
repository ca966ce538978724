/*
 * Empty EventArgs subclass, so handlers receive no data beyond the event itself.
 */
using System;

namespace Lanvolia.WcfClient.Common.Events.Jobs
{
    public class JobFinishedEventArgs : EventArgs
    {
    }
}
