/*
 * Holds process-wide lifetime state, registered as a single instance in the container. Its count
 * of open main sessions is changed with Interlocked, so sessions may open and close on different
 * threads. A manual-reset event lets a waiting thread block until quitting is requested. An
 * optional invoker marshals actions onto the GUI thread. Restart starts a new copy of the entry
 * executable with the same arguments and then requests quit, so the old process only ends if
 * something waits on QuitRequested.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient
{
    /// <summary>
    /// The running program's lifetime: its main sessions, the thread its views run on, quitting and restarting.
    /// </summary>
    public class ApplicationLifetimeContext : IApplicationLifetimeContext
    {
        /// <summary>
        /// Manual reset means that once set it stays set, so every current waiter and any later
        /// WaitOne returns at once.
        /// </summary>
        private readonly ManualResetEvent _quitRequested = new ManualResetEvent(false);
        private ISynchronizeInvoke _guiThreadInvoker;
        private int _numberOfOpenedSessions;

        public int NumberOfOpenedSessions
        {
            get { return _numberOfOpenedSessions; }
        }

        public WaitHandle QuitRequested
        {
            get { return _quitRequested; }
        }

        public void InvokeThreadSafe(Action action)
        {
            // With no invoker set, or when already on its thread, the action runs synchronously on
            // the caller's thread.
            if (_guiThreadInvoker != null && _guiThreadInvoker.InvokeRequired)
            {
                _guiThreadInvoker.Invoke(action, new object[0]);
            }
            else
            {
                action();
            }
        }

        public void MainSessionClosed()
        {
            Interlocked.Decrement(ref _numberOfOpenedSessions);
        }

        public void MainSessionCreated()
        {
            Interlocked.Increment(ref _numberOfOpenedSessions);
        }

        public void QuitApplication()
        {
            _quitRequested.Set();
        }

        public void QuitApplicationIfNoSessionsAreRunning()
        {
            // Testing for <= 0 also covers a count driven below zero by an extra close.
            if (NumberOfOpenedSessions <= 0)
            {
                QuitApplication();
            }
        }

        public void RestartApplication()
        {
            Restart();
        }

        /// <summary>
        /// The same as a restart: the start always signs in with the saved auto-login token.
        /// </summary>
        public void RestartApplicationWithAutologin()
        {
            Restart();
        }

        public void SetGuiThreadInvoker(ISynchronizeInvoke invoker)
        {
            _guiThreadInvoker = invoker;
        }

        private void Restart()
        {
            // Skip(1) drops the executable path that GetCommandLineArgs puts first. Example: args
            // [exe, C:\My Settings.xml, /hideUI] become "C:\My Settings.xml" "/hideUI", each
            // wrapped in quotes so a path with spaces stays one argument.
            var arguments = string.Join(" ", Environment.GetCommandLineArgs().Skip(1).Select(a => "\"" + a + "\""));
            Process.Start(Assembly.GetEntryAssembly().Location, arguments);
            QuitApplication();
        }
    }
}
