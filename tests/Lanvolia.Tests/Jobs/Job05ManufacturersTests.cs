/*
 * Exercises manufacturer administration through its presenters: listing and adding manufacturers
 * with company data, defining catalogue article properties, and importing and exporting catalogue
 * articles. Each presenter gets a Castle DynamicProxy view. Calls on that view go first through
 * any dialog interceptors, then through an interceptor that answers the mandatory-field check with
 * true and hands everything else to a recording view. Create-shell requests for manufacturer
 * details are answered in-process by a handler that plays the detail shell. The import test writes
 * its files to a fresh temporary folder and tags every article it creates with a tick stamp, so it
 * can find them among data left by earlier runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using Castle.DynamicProxy;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers;
using Microsoft.Practices.Prism.Events;
using Xunit;
using Multilang = Lanvolia.Common.MultilanguageString;

namespace Lanvolia.Tests.Jobs
{
    /// <summary>
    /// Runs one after another with the other signed-in classes, which share one client.
    /// </summary>
    [Collection("Signed in")]
    public class Job05ManufacturersTests
    {
        private readonly IContainer _container;
        private readonly Guid _sessionId;

        public Job05ManufacturersTests(SignedInClient client)
        {
            _container = client.Container;
            _sessionId = _container.Resolve<IApplicationContextProvider>().SessionManager.GetFirstSession().SessionId;
        }

        /// <summary>Shows a presenter on a recording view whose filled-in mandatory fields are set, as the WPF view says once they are.</summary>
        private RecordingView<T> Show<T>(IPresenter<T> presenter, object parameter, params IInterceptor[] dialogs) where T : class, IView
        {
            // The recording view is returned so the test can read and set its keys and calls,
            // while the presenter talks only to the proxy.
            var view = new RecordingView<T> { ["CurrentSessionId"] = _sessionId, ["Parameter"] = parameter };
            // Interceptor order matters. The dialog interceptors come first, and
            // MandatoryFieldsSet is last because it forwards to the recording view directly
            // instead of calling Proceed.
            presenter.View = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<T>(dialogs.Concat(new IInterceptor[] { new MandatoryFieldsSet(view) }).ToArray());
            presenter.OnViewLoaded();
            return view;
        }

        [Fact]
        public void ManufacturersAreListedAndANewOneIsAddedWithCompanyDataAndCatalogueArticlePropertyDefinitions()
        {
            // The first name is expected to clash with an existing manufacturer, which makes the
            // presenter request the detail shell a second time. A third request would find the
            // queue empty, and Dequeue would throw.
            var names = new Queue<string>(new[] { "siemens", "Job05 Wago" });
            Action<CreateShellRequest> detailShell = request =>
            {
                var detail = _container.Resolve<IManufacturerDetailPresenter>();
                var detailView = Show(detail, request.Parameter);
                ((Manufacturer)detailView["Manufacturer"]).ManufacturerName = names.Dequeue();
                ((CompanyData)detailView["CompanyData"]).City = "Minden";
                detail.OkButtonClicked();
            };
            var createShell = _container.Resolve<IEventAggregator>().GetEvent<CreateShellEvent>();
            // PublisherThread runs the handler synchronously inside the publishing call, and true
            // keeps the lambda strongly referenced. The filter passes only requests whose
            // parameter is a ManufacturerDetailParameter, so other shells are ignored.
            createShell.Subscribe(detailShell, ThreadOption.PublisherThread, true, r => r.Parameter is ManufacturerDetailParameter);
            RecordingView<IEditManufacturersView> manufacturersView;
            try
            {
                var manufacturers = _container.Resolve<IManufacturersPresenter>();
                manufacturersView = Show(manufacturers, null);
                Assert.Contains(((IList<Manufacturer>)manufacturersView["Manufacturers"]), m => m.ManufacturerName == "Phoenix Contact");
                // The handler overwrites the name the detail starts with, so the manufacturer is
                // saved under a queued name.
                manufacturers.AddNewManufacturer("Wago");
                manufacturers.OnViewCleanup();
            }
            finally
            {
                // Unsubscribing in finally keeps the handler from answering shells in later tests
                // of the shared container, even when an assertion fails.
                createShell.Unsubscribe(detailShell);
            }

            // The existing-name message is raised once, with the rejected first queued name as its
            // first argument.
            Assert.Equal("siemens", manufacturersView.CallsOf("ShowManufacturerNameOrNameMappingAlreadyExistsMessage").Single()[0]);
            var wago = ((IList<Manufacturer>)manufacturersView["Manufacturers"]).Single(m => m.ManufacturerName == "Job05 Wago");
            // MoveToManufacturer must receive the very instance held in Manufacturers, which is
            // why Assert.Same is used rather than equality.
            Assert.Same(wago, manufacturersView.CallsOf("MoveToManufacturer").Single()[0]);
            // wago.Id.Value throws if the saved manufacturer came back without an Id.
            var companyData = _container.Resolve<IManufacturerCompanyDataService>().GetCompanyContactDataForManufacturer(wago.Id.Value);
            // The company data takes the manufacturer's saved name and the city the handler typed.
            Assert.Equal(new[] { "Job05 Wago", "Minden" }, new[] { companyData.CompanyName, companyData.City });

            // Each call builds a string property definition for the new manufacturer, edits and
            // saves it, and stores the result of SaveChanges under the view's Saved key. That way
            // the caller gets the view and the outcome together.
            Func<string, RecordingView<ICatalogArticlePropertyDefinitionDetailView>> define = keyName =>
            {
                var definition = _container.Resolve<ICatalogArticlePropertyDefinitionDetailPresenter>();
                var view = Show(definition, new CatalogArticlePropertyDefinitionDetailParameter
                {
                    CatalogArticlePropertyDefinition = new CatalogArticleStringPropertyDefinition { FormatType = CatalogArticlePropertyDefinitionFormatType.String, ManufacturerId = wago.Id.Value, KeyName = keyName, PropertyName = new Multilang { ["en"] = "Colour " + keyName } },
                    EditMode = true,
                    AllowSwitchEditMode = true
                });
                definition.MarkDataAsChanged();
                view["Saved"] = definition.SaveChanges();
                return view;
            };
            var colour = define("COLOUR");
            Assert.True((bool)colour["Saved"]);
            Assert.NotNull(((CatalogArticlePropertyDefinition)colour["CatalogArticlePropertyDefinition"]).Id);
            // Single also shows that the new manufacturer had no other definitions before this
            // one.
            Assert.Equal("Colour COLOUR", _container.Resolve<IManufacturerCatalogService>().GetCatalogArticlePropertyDefinitionsByManufacturerId(wago.Id.Value).Single().PropertyName["en"]);
            var again = define("colour");
            // This key name differs from the first only in case, and the test expects it to be
            // refused as a duplicate: no save and exactly one existing-key message.
            Assert.False((bool)again["Saved"]);
            Assert.Single(again.CallsOf("ShowCatalogArticlePropertyDefinitionKeyNameAlreadyExistsMessage"));
        }

        [Fact]
        public void CatalogueArticlesAreImportedFromTheirTemplateAndExportedForInDesign()
        {
            // A random folder under the temp path keeps repeated runs from sharing files.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var template = Path.Combine(folder, "catalogue.xlsx");
            // Ticks make the article numbers and the match code unique per run, so filtering with
            // EndsWith(stamp) finds only this run's rows.
            var stamp = DateTime.Now.Ticks.ToString();
            var documents = _container.Resolve<IDeviceDocumentService>();
            // The document's match code equals the one in the first template row, which is how the
            // test expects it to be attached to that article and not to the second.
            documents.AddDocument(new DeviceDocument { ManufacturerId = 20, DocumentName = "https://example.org/J05.pdf", DocumentType = "URL", IsUrl = true, MatchCode = "J05-" + stamp });
            var catalogue = _container.Resolve<IManufacturerCatalogArticlesPresenter>();
            // The file-dialog interceptor answers the export's file-name request with the file
            // indesign.txt in the temp folder.
            Show(catalogue, new ManufacturerDetailParameter { Manufacturer = _container.Resolve<IManufacturerService>().GetManufacturerById(20) }, new Job11DocumentsTests.FileDialog(new Queue<string>(new[] { Path.Combine(folder, "indesign.txt") }), "GetIndesignExportFileName"));
            // Writes the template to disk as an Excel 2007 workbook, and FillTemplate then adds
            // the two rows.
            catalogue.DownloadCatalogArticleExcelTemplate(template, ExcelVersion.Excel2007, false);
            Job11DocumentsTests.FillTemplate(
                template,
                new Dictionary<string, string> { ["ArticleNumber"] = "J05-2-" + stamp, ["DeviceClassName"] = "Contactor", ["Width"] = "45", ["MatchCode"] = "J05-" + stamp },
                new Dictionary<string, string> { ["ArticleNumber"] = "J05-3-" + stamp, ["DeviceClassName"] = "Contactor", ["Width"] = "45" });

            // The import runs as a job, and the history check below expects it to have completed
            // without issue by the time the checks run.
            catalogue.ImportCatalogArticlesFromExcel("catalogue.xlsx", template, "en");
            // Ordering by article number lines up the -2 and -3 rows with the expected arrays.
            var articles = _container.Resolve<IManufacturerCatalogService>().GetCatalogArticlesByDeviceClassIds(new List<int> { 30 }).Where(a => a.ArticleNumber.EndsWith(stamp)).OrderBy(a => a.ArticleNumber).ToList();
            Assert.Equal(new[] { "J05-2-" + stamp, "J05-3-" + stamp }, articles.Select(a => a.ArticleNumber));
            Assert.Equal(new float?[] { 45, 45 }, articles.Select(a => a.Width));
            // The count is 1 for the row with the match code and 0 for the row without one.
            Assert.Equal(new[] { 1, 0 }, articles.Select(a => documents.GetDocumentsForCatalogArticle(a.Id.Value).Count));
            // Single requires exactly one import job of this type in the user's history.
            var job = _container.Resolve<IJobService>().GetJobsHistoryForCurrentUser().Single(j => j.JobType == JobType.CatalogArticleExcelImportVersion1);
            Assert.Equal(new object[] { JobStatus.Completed, false }, new object[] { job.JobStatus, job.CompletedWithIssue });

            catalogue.DoIndesignExport();
            var lines = File.ReadAllLines(Path.Combine(folder, "indesign.txt"));
            // The export is tab-separated, with a header row whose first columns are ArticleNumber
            // and ArticleType.
            Assert.StartsWith("ArticleNumber\tArticleType\t", lines[0]);
            // Only this run's rows are kept, in file order, so the export must list the -2 row
            // before the -3 row.
            Assert.Equal(new[] { "J05-2-" + stamp, "J05-3-" + stamp }, lines.Select(l => l.Split('\t')[0]).Where(n => n.EndsWith(stamp)));
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Answers AreMandatoryFieldsSet with true and passes every other call to the wrapped
        /// recording view.
        /// </summary>
        private sealed class MandatoryFieldsSet : IInterceptor
        {
            private readonly IInterceptor _view;

            public MandatoryFieldsSet(IInterceptor view)
            {
                _view = view;
            }

            public void Intercept(IInvocation invocation)
            {
                if (invocation.Method.Name == "AreMandatoryFieldsSet")
                {
                    invocation.ReturnValue = true;
                    return;
                }

                // Calling the recording view directly rather than Proceed means that no
                // interceptor placed after this one would run.
                _view.Intercept(invocation);
            }
        }
    }
}
