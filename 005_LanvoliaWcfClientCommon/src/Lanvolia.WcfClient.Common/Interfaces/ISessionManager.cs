/*
 * Keeps the open sessions: it creates new ones, finds one by Guid or returns the first, and
 * releases one by Guid.
 */
using System;
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.UI;

namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface ISessionManager
    {
        IEnumerable<Session> Sessions { get; }

        Session CreateNew();

        Session GetSessionBySessionId(Guid sessionId);
        Session GetFirstSession();
        void ReleaseSessionById(Guid sessionId);
    }
}
