/*
 * Hands out sessions, each with a fresh Guid and its own Prism EventAggregator, and keeps them in
 * one list. Every access to the list holds a lock on it. Readers get a copied snapshot, so lookups
 * work on a copy and never hold the lock while enumerating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.UI;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Services
{
    /// <summary>
    /// Keeps the client's sessions (one per main shell), each with its own event aggregator.
    /// </summary>
    public class SessionManager : ISessionManager
    {
        private readonly List<Session> _sessions = new List<Session>();

        public IEnumerable<Session> Sessions
        {
            get
            {
                lock (_sessions)
                {
                    // The copy is made inside the lock, so callers can enumerate it while other
                    // threads add or release sessions.
                    return _sessions.ToList();
                }
            }
        }

        public Session CreateNew()
        {
            var session = new Session { SessionId = Guid.NewGuid(), EventAggregator = new EventAggregator() };
            lock (_sessions)
            {
                _sessions.Add(session);
            }

            return session;
        }

        public Session GetSessionBySessionId(Guid sessionId)
        {
            // SingleOrDefault throws if two sessions share an id, and returns null for an unknown
            // id.
            return Sessions.SingleOrDefault(s => s.SessionId == sessionId);
        }

        public Session GetFirstSession()
        {
            return Sessions.FirstOrDefault();
        }

        public void ReleaseSessionById(Guid sessionId)
        {
            lock (_sessions)
            {
                // RemoveAll drops every session with the id; an unknown id changes nothing.
                _sessions.RemoveAll(s => s.SessionId == sessionId);
            }
        }
    }
}
