/*
 * Holds application-wide state shared across the client: the connected server name, the signed-in
 * user, the available languages, flags for new tasks, update checks and minimized start, and the
 * session manager. The two lookup methods take a session's Guid and return its Session or the
 * event aggregator handed out for that Guid.
 */
using System;
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Entities.Users;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.UI;

namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IApplicationContextProvider
    {
        bool AreNewTasksAvailable { get; set; }
        string ConnectedToServer { get; set; }
        bool IsCheckingForUpdateAllowed { get; set; }
        List<Language> Languages { get; set; }
        ISessionManager SessionManager { get; }
        CurrentUser User { get; set; }
        bool ShouldBeStartedMinized { get; set; }
        IEventAggregator GetEventAggregatorForSessionId(Guid sessionId);
        Session GetSessionForSessionId(Guid sessionId);
    }
}
