/*
 * Keeps client-wide state in settable properties and reaches per-session objects through the
 * session manager passed in at construction. Languages starts as an empty list, while User and
 * ConnectedToServer stay null until set. If the manager returns null for a session id,
 * GetEventAggregatorForSessionId also returns null through the null-conditional operator.
 */
using System;
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.UI;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Services
{
    /// <summary>
    /// What the running client knows of itself: the signed-in user, the server, the languages and the sessions.
    /// </summary>
    public class ApplicationContextProvider : IApplicationContextProvider
    {
        public ApplicationContextProvider(ISessionManager sessionManager)
        {
            SessionManager = sessionManager;
            Languages = new List<Language>();
        }

        public bool AreNewTasksAvailable { get; set; }

        public string ConnectedToServer { get; set; }

        public bool IsCheckingForUpdateAllowed { get; set; }

        public List<Language> Languages { get; set; }

        /// <summary>
        /// Set only by the constructor. Both session lookups go through it.
        /// </summary>
        public ISessionManager SessionManager { get; private set; }

        public CurrentUser User { get; set; }

        public bool ShouldBeStartedMinized { get; set; }

        public IEventAggregator GetEventAggregatorForSessionId(Guid sessionId)
        {
            return GetSessionForSessionId(sessionId)?.EventAggregator;
        }

        public Session GetSessionForSessionId(Guid sessionId)
        {
            return SessionManager.GetSessionBySessionId(sessionId);
        }
    }
}
