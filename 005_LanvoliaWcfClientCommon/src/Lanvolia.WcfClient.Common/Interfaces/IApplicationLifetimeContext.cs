/*
 * Controls the application's lifetime. It tracks main sessions as they open and close, quits or
 * restarts the application, and runs actions on the GUI thread through the ISynchronizeInvoke
 * given to SetGuiThreadInvoker.
 */
using System;
using System.ComponentModel;

namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IApplicationLifetimeContext
    {
        int NumberOfOpenedSessions { get; }

        void InvokeThreadSafe(Action action);
        void MainSessionClosed();
        void MainSessionCreated();
        void QuitApplication();
        void QuitApplicationIfNoSessionsAreRunning();
        void RestartApplication();
        void RestartApplicationWithAutologin();
        void SetGuiThreadInvoker(ISynchronizeInvoke invoker);
    }
}
