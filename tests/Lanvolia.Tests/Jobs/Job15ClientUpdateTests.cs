/*
 * Integration test of the client update presenter, with the program folder moved to a fresh
 * temporary folder. InFolder redirects the path builder and the application lifetime context into
 * that folder and runs InvokeThreadSafe actions inline while marking the thread as the view
 * thread. OffViewThread records view calls made from other threads outside such actions. Run loads
 * the presenter and polls the recording view until work ends or the view closes. Three runs in one
 * scope check a real update, a run with nothing to update, and a run without write permission.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Autofac;
using Castle.DynamicProxy;
using Lanvolia.Common.Helper;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Common.Entities.FileInformations;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Xunit;

namespace Lanvolia.Tests.Jobs
{
    [Collection("Signed in")]
    public class Job15ClientUpdateTests
    {
        private readonly SignedInClient _client;

        public Job15ClientUpdateTests(SignedInClient client)
        {
            _client = client;
        }

        /// <summary>The program's folder is a temporary one, and its views' thread is the caller's.</summary>
        private class InFolder : IInterceptor
        {
            [ThreadStatic]
            public static bool OnViewThread;

            private readonly string _folder;

            public InFolder(string folder)
            {
                _folder = folder;
            }

            public void Intercept(IInvocation invocation)
            {
                switch (invocation.Method.Name)
                {
                    case "GetApplicationDirectory":
                        invocation.ReturnValue = _folder;
                        break;
                    case "GetBackupDirectory":
                        // The backup folder is the real PathBuilder's base backup name placed
                        // inside the temporary folder.
                        invocation.ReturnValue = Path.Combine(_folder, new PathBuilder().GetBaseBackupDirectoryName());
                        break;
                    case "InvokeThreadSafe":
                        // The outer value is restored in finally, so nested or failing actions
                        // leave the flag as it was.
                        var outer = OnViewThread;
                        OnViewThread = true;
                        try
                        {
                            ((Action)invocation.Arguments[0])();
                        }
                        finally
                        {
                            OnViewThread = outer;
                        }

                        break;
                    default:
                        // Passes on to the real PathBuilder for the path builder proxy, or to the
                        // next interceptor, the lifetime recording view, for the proxy without
                        // target.
                        invocation.Proceed();
                        break;
                }
            }
        }

        /// <summary>Records the view's calls made on another thread than the caller's, outside InvokeThreadSafe.</summary>
        private class OffViewThread : IInterceptor
        {
            /// <summary>
            /// Captured when the instance is created, that is on the test's thread.
            /// </summary>
            private readonly int _viewThread = Thread.CurrentThread.ManagedThreadId;

            public List<string> Calls { get; } = new List<string>();

            public void Intercept(IInvocation invocation)
            {
                // A call counts only when it comes from another thread and outside
                // InvokeThreadSafe; it is passed on either way.
                if (Thread.CurrentThread.ManagedThreadId != _viewThread && !InFolder.OnViewThread)
                {
                    Calls.Add(invocation.Method.Name);
                }

                invocation.Proceed();
            }
        }

        private static RecordingView<IUpdateProcessView> Run(ILifetimeScope scope, OffViewThread offViewThread = null)
        {
            var view = new RecordingView<IUpdateProcessView> { ["CurrentSessionId"] = scope.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession().SessionId };
            var presenter = scope.Resolve<IUpdateProcessPresenter>();
            // Interceptors run in order: OffViewThread checks the thread first, then the recording
            // view records the call.
            presenter.View = offViewThread == null ? view.View : new ProxyGenerator().CreateInterfaceProxyWithoutTarget<IUpdateProcessView>(offViewThread, view);
            presenter.OnViewLoaded();
            // Up to 300 polls of 100 ms (about 30 seconds), ending early once
            // SetIsWorkingState(false) or Close is recorded; a timeout raises no error, and the
            // caller's assertions fail instead.
            for (var i = 0; i < 300 && !view.CallsOf("SetIsWorkingState").Any(c => !(bool)c[0]) && !view.CallsOf("Close").Any(); i++)
            {
                Thread.Sleep(100);
            }

            return view;
        }

        [Fact]
        public void ChangedAndMissingFilesAreDownloadedIntoTheProgramsFolderAndTheProgramRestarts()
        {
            // A new Guid makes the folder unique for each run.
            var folder = Path.Combine(Path.GetTempPath(), "Job15-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            // The old release notes differ from the server's copy, so this file counts as changed;
            // the config file is missing and counts as missing.
            File.WriteAllText(Path.Combine(folder, "ReleaseNotes.txt"), "Lanvolia client 5.7.1");
            var generator = new ProxyGenerator();
            var lifetime = new RecordingView<IApplicationLifetimeContext>();
            using (var scope = _client.Container.BeginLifetimeScope(b =>
            {
                // These registrations replace the container's ones only inside this scope.
                b.RegisterInstance(generator.CreateInterfaceProxyWithTarget<IPathBuilder>(new PathBuilder(), new InFolder(folder)));
                b.RegisterInstance(generator.CreateInterfaceProxyWithoutTarget<IApplicationLifetimeContext>(new InFolder(folder), lifetime));
            }))
            {
                var view = Run(scope);
                Assert.Empty(view.CallsOf("UpdateCanceledWithError"));
                Assert.True((bool)view.CallsOf("SetIsNewVersionAvailable").Single()[0]);
                var results = ((IEnumerable<FileUpdateResult>)view.CallsOf("DisplayFileUpdateResults").Single()[0]).ToList();
                Assert.Equal(new[] { "Lanvolia.WcfClient.exe.config", "ReleaseNotes.txt" }, results.Select(r => r.ServerFileInformation.FileName).OrderBy(n => n));
                Assert.All(results, r => Assert.Null(r.Exception));
                // Read as UTF-8, so the downloaded text is compared with its exact characters.
                Assert.Equal("Lanvolia client 5.7.2: fixes for the device cart.", File.ReadAllText(Path.Combine(folder, "ReleaseNotes.txt"), Encoding.UTF8));
                Assert.Equal("<configuration />", File.ReadAllText(Path.Combine(folder, "Lanvolia.WcfClient.exe.config")));
                Assert.Single(lifetime.CallsOf("RestartApplicationWithAutologin"));

                // once up to date, there is nothing to update: the view just closes
                view = Run(scope);
                Assert.False((bool)view.CallsOf("SetIsNewVersionAvailable").Single()[0]);
                Assert.Single(view.CallsOf("Close"));
                Assert.Empty(view.CallsOf("DisplayFileUpdateResults"));

                // without write permissions in the program's folder, the user is told so on the views' thread and nothing is replaced
                File.WriteAllText(Path.Combine(folder, "ReleaseNotes.txt"), "Lanvolia client 5.7.1");
                var offViewThread = new OffViewThread();
                // In this nested scope every IFileHandler call goes to a recording view instead of
                // a real file handler.
                using (var refused = scope.BeginLifetimeScope(b => b.RegisterInstance(generator.CreateInterfaceProxyWithoutTarget<IFileHandler>(new RecordingView<IFileHandler>()))))
                {
                    view = Run(refused, offViewThread);
                }

                Assert.Single(view.CallsOf("ShowNoWritePermissionsMessage"));
                Assert.Single(view.CallsOf("Close"));
                // Every view call from a worker thread went through InvokeThreadSafe.
                Assert.Empty(offViewThread.Calls);
                Assert.Equal("Lanvolia client 5.7.1", File.ReadAllText(Path.Combine(folder, "ReleaseNotes.txt")));
            }

            // Reached only when every assertion passes.
            Directory.Delete(folder, true);
        }
    }
}
