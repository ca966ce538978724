using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Castle.DynamicProxy;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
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
        private RecordingView<T> Show<T>(IPresenter<T> presenter, object parameter) where T : class, IView
        {
            var view = new RecordingView<T> { ["CurrentSessionId"] = _sessionId, ["Parameter"] = parameter };
            presenter.View = new ProxyGenerator().CreateInterfaceProxyWithoutTarget<T>(new MandatoryFieldsSet(view));
            presenter.OnViewLoaded();
            return view;
        }

        [Fact]
        public void ManufacturersAreListedAndANewOneIsAddedWithCompanyDataAndCatalogueArticlePropertyDefinitions()
        {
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
            createShell.Subscribe(detailShell, ThreadOption.PublisherThread, true, r => r.Parameter is ManufacturerDetailParameter);
            RecordingView<IEditManufacturersView> manufacturersView;
            try
            {
                var manufacturers = _container.Resolve<IManufacturersPresenter>();
                manufacturersView = Show(manufacturers, null);
                Assert.Contains(((IList<Manufacturer>)manufacturersView["Manufacturers"]), m => m.ManufacturerName == "Phoenix Contact");
                manufacturers.AddNewManufacturer("Wago");
                manufacturers.OnViewCleanup();
            }
            finally
            {
                createShell.Unsubscribe(detailShell);
            }

            Assert.Equal("siemens", manufacturersView.CallsOf("ShowManufacturerNameOrNameMappingAlreadyExistsMessage").Single()[0]);
            var wago = ((IList<Manufacturer>)manufacturersView["Manufacturers"]).Single(m => m.ManufacturerName == "Job05 Wago");
            Assert.Same(wago, manufacturersView.CallsOf("MoveToManufacturer").Single()[0]);
            var companyData = _container.Resolve<IManufacturerCompanyDataService>().GetCompanyContactDataForManufacturer(wago.Id.Value);
            Assert.Equal(new[] { "Job05 Wago", "Minden" }, new[] { companyData.CompanyName, companyData.City });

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
            Assert.Equal("Colour COLOUR", _container.Resolve<IManufacturerCatalogService>().GetCatalogArticlePropertyDefinitionsByManufacturerId(wago.Id.Value).Single().PropertyName["en"]);
            var again = define("colour");
            Assert.False((bool)again["Saved"]);
            Assert.Single(again.CallsOf("ShowCatalogArticlePropertyDefinitionKeyNameAlreadyExistsMessage"));
        }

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

                _view.Intercept(invocation);
            }
        }
    }
}
