/*
 * Registers with Autofac, under its interface, each presenter class the client resolves, plus the
 * Prism event aggregator and one document download service. Autofac calls Load once when the
 * module is added to a ContainerBuilder. Load only records mappings, and no presenter is built
 * until something is resolved from the finished container. Presenters get Autofac's default
 * per-dependency lifetime, so each resolve creates a fresh instance. The event aggregator is the
 * one shared object that these separate instances have in common.
 */
using Autofac;
using Lanvolia.WcfClient.Business;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Company;
using Lanvolia.WcfClient.Presenter.DeviceClassesAndDeviceTypes;
using Lanvolia.WcfClient.Presenter.Devices;
using Lanvolia.WcfClient.Presenter.Infrastructure;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.Company;
using Lanvolia.WcfClient.Presenter.Interfaces.Devices;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Presenter.Interfaces.Jobs;
using Lanvolia.WcfClient.Presenter.Interfaces.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.Logbook;
using Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers;
using Lanvolia.WcfClient.Presenter.Interfaces.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.Tokens;
using Lanvolia.WcfClient.Presenter.Interfaces.Partslist;
using Lanvolia.WcfClient.Presenter.Interfaces.Reports;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Lanvolia.WcfClient.Presenter.Jobs;
using Lanvolia.WcfClient.Presenter.Login;
using Lanvolia.WcfClient.Presenter.Logbooks;
using Lanvolia.WcfClient.Presenter.Manufacturers;
using Lanvolia.WcfClient.Presenter.MassEdit;
using Lanvolia.WcfClient.Presenter.Nodes;
using Lanvolia.WcfClient.Presenter.PartsLists;
using Lanvolia.WcfClient.Presenter.Reports;
using Lanvolia.WcfClient.Presenter.Tasks;
using Lanvolia.WcfClient.Presenter.Tokens;
using Lanvolia.WcfClient.Presenter.Update;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Presenter.Interfaces.MassEdit;
using Lanvolia.WcfClient.Presenter.UsersAndPermissions;

namespace Lanvolia.WcfClient.Presenter
{
    /// <summary>
    /// Deriving from Autofac's Module lets a host add every mapping below with a single
    /// RegisterModule call. The class holds no state, so registering it into a second builder
    /// repeats every mapping there.
    /// </summary>
    public class PresenterModule : Module
    {
        /// <summary>
        /// The builder passed in is the one the module was registered into. The order of the calls
        /// below does not matter for constructor injection, because dependencies are looked up at
        /// resolve time after Build, so a presenter may depend on an interface registered further
        /// down. Order does matter when the same interface is registered more than once: a plain
        /// resolve uses the registration made last, while resolving an IEnumerable of it yields one
        /// instance per registration.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // As<ILoginPresenter>() replaces the default registration of the class as itself.
            // LoginPresenter can therefore be resolved only through ILoginPresenter, and asking
            // the container for the concrete type fails. The same holds for every registration in
            // this method.
            builder.RegisterType<LoginPresenter>().As<ILoginPresenter>();

            // No lifetime is set here or on any presenter, so Autofac uses
            // instance-per-dependency. Two consumers that each ask for IExtendedFilterPresenter
            // get two separate objects, and state held in one is not visible in the other.
            builder.RegisterType<ExtendedFilterPresenter>().As<IExtendedFilterPresenter>();
            builder.RegisterType<UniversalApprovalMaskingTestPresenter>().As<IUniversalApprovalMaskingTestPresenter>();

            // Autofac builds each presenter through the constructor with the most parameters it
            // can satisfy. If no constructor can be satisfied because a parameter's interface is
            // registered neither here nor in another loaded module, the failure shows up as an
            // exception at resolve time, not at Build.
            builder.RegisterType<CtlNodesPresenter>().As<ICtlNodesPresenter>();
            builder.RegisterType<BaseGridPresenter>().As<IBaseGridPresenter>();

            // Per-dependency instances that implement IDisposable are tracked by the lifetime
            // scope they were resolved from. A disposable presenter resolved from the root
            // container is therefore kept alive until the container itself is disposed. Resolving
            // from a child lifetime scope ties its disposal to that scope instead.
            builder.RegisterType<UserGridPresenter>().As<IUserGridPresenter>();
            builder.RegisterType<OnlineUserGridPresenter>().As<IOnlineUserGridPresenter>();

            // Each registration exposes its class under exactly one interface. If a class
            // implements further interfaces, it cannot be resolved through them unless another As
            // call names them.
            builder.RegisterType<CatalogArticleGridPresenter>().As<ICatalogArticleGridPresenter>();
            builder.RegisterType<DevicesBaseGridPresenter>().As<IDevicesBaseGridPresenter>();
            builder.RegisterType<EmailAttachmentGridPresenter>().As<IEmailAttachmentGridPresenter>();

            // Like the rest, the shell presenter is created anew on every resolve. Code that needs
            // to reach the same shell instance again has to keep the reference it received rather
            // than resolving the interface a second time.
            builder.RegisterType<MainShellPresenter>().As<IMainShellPresenter>();
            builder.RegisterType<ConfigDataPresenter>().As<IConfigDataPresenter>();
            builder.RegisterType<ErrorMessagePresenter>().As<IErrorMessagePresenter>();
            builder.RegisterType<SelectNodePresenter>().As<ISelectNodePresenter>();
            builder.RegisterType<SelectDevicePresenter>().As<ISelectDevicePresenter>();

            // The node-related presenters are separate registrations. A screen that takes several
            // of them as dependencies therefore receives independent objects, one per parameter,
            // with no instance shared between them.
            builder.RegisterType<NodesPresenter>().As<INodesPresenter>();
            builder.RegisterType<FavoriteNodesPresenter>().As<IFavoriteNodesPresenter>();
            builder.RegisterType<NodeOemSpecificFieldsPresenter>().As<INodeOemSpecificFieldsPresenter>();
            builder.RegisterType<NodeManufacturerSpecificFieldsPresenter>().As<INodeManufacturerSpecificFieldsPresenter>();
            builder.RegisterType<NodeDetailPresenter>().As<INodeDetailPresenter>();
            builder.RegisterType<NodeListPresenter>().As<INodeListPresenter>();
            builder.RegisterType<NodeDataPresenter>().As<INodeDataPresenter>();
            builder.RegisterType<NodeRtfDataPresenter>().As<INodeRtfDataPresenter>();
            builder.RegisterType<NodeUserRightsPresenter>().As<INodeUserRightsPresenter>();
            builder.RegisterType<StructureNodeHistoryPresenter>().As<IStructureNodeHistoryPresenter>();

            // Adding a new presenter for this area needs its own RegisterType line here. Without
            // it, any constructor that asks for the new interface fails with
            // ComponentNotRegisteredException when it is resolved.
            builder.RegisterType<DeviceListPresenter>().As<IDeviceListPresenter>();
            builder.RegisterType<ApprovedDevicesPresenter>().As<IApprovedDevicesPresenter>();
            builder.RegisterType<NodeLinkedMflsPresenter>().As<INodeLinkedMflsPresenter>();
            builder.RegisterType<NodeLinkedMflsDetailPresenter>().As<INodeLinkedMflsDetailPresenter>();

            // The document presenters follow the same per-dependency rule. Opening two document
            // details resolves two IDocumentDetailPresenter instances, each with its own state.
            builder.RegisterType<NodeDocumentsPresenter>().As<INodeDocumentsPresenter>();
            builder.RegisterType<DocumentDetailPresenter>().As<IDocumentDetailPresenter>();

            // The device presenters are resolved independently of the node presenters above, even
            // where their interfaces live in the same namespace. The grouping here is layout only
            // and has no effect on how Autofac wires them.
            builder.RegisterType<DevicesPresenter>().As<IDevicesPresenter>();
            builder.RegisterType<DeviceGroupItemDetailPresenter>().As<IDeviceGroupItemDetailPresenter>();
            builder.RegisterType<DevicesCartPresenter>().As<IDevicesCartPresenter>();
            builder.RegisterType<DeviceOrUniversalApprovalChangesPresenter>().As<IDeviceOrUniversalApprovalChangesPresenter>();
            builder.RegisterType<DevicePredecessorOrSuccessorPresenter>().As<IDevicePredecessorOrSuccessorPresenter>();
            builder.RegisterType<DeviceComparableGroupDetailPresenter>().As<IDeviceComparableGroupDetailPresenter>();
            builder.RegisterType<DeviceCompareablesPresenter>().As<IDeviceCompareablesPresenter>();
            builder.RegisterType<DeviceDetailPresenter>().As<IDeviceDetailPresenter>();
            builder.RegisterType<DeviceClassDetailPresenter>().As<IDeviceClassDetailPresenter>();
            builder.RegisterType<DeviceTypeDetailPresenter>().As<IDeviceTypeDetailPresenter>();
            builder.RegisterType<DevicePropertyDefinitionDetailPresenter>().As<IDevicePropertyDefinitionDetailPresenter>();
            // These mass-edit registrations keep the usual RegisterType/As form with no extra
            // configuration, so their constructors are satisfied from the same container as every
            // other presenter.
            builder.RegisterType<MassEditComposedDevicesPresenter>().As<IMassEditComposedDevicesPresenter>();
            builder.RegisterType<MassEditCatalogArticlesPresenter>().As<IMassEditCatalogArticlesPresenter>();
            builder.RegisterType<MassEditCatalogArticlesPresenter>().As<IMassEditCatalogArticlesPresenter>();
            builder.RegisterType<MassEditSetValueForValueListsPresenter>().As<IMassEditSetValueForValueListsPresenter>();

            // Both presenters here are plain interface mappings with the default lifetime, and
            // neither depends on where it appears in the list.
            builder.RegisterType<ManufacturerDevicesPresenter>().As<IManufacturerDevicesPresenter>();
            builder.RegisterType<UniversalApprovalDetailPresenter>().As<IUniversalApprovalDetailPresenter>();


            // Each task request presenter has its own interface, so a consumer must name the
            // specific interface it needs. The container offers no shared base interface through
            // which to resolve all of them together.
            builder.RegisterType<TaskPresenter>().As<ITaskPresenter>();
            builder.RegisterType<TaskRequestDeviceTaskPresenter>().As<ITaskRequestDeviceTaskPresenter>();
            builder.RegisterType<TaskRequestTokenTaskPresenter>().As<ITaskRequestTokenTaskPresenter>();
            builder.RegisterType<TaskRequestInquiryTaskPresenter>().As<ITaskRequestInquiryTaskPresenter>();
            builder.RegisterType<TaskRequestPermissionsPresenter>().As<ITaskRequestPermissionsPresenter>();
            // Although this chained call is split over two lines, it is still one registration.
            // The same applies to the other wrapped calls in this method.
            builder.RegisterType<TaskRequestDeviceApprovalForProjectPresenter>()
                .As<ITaskRequestDeviceApprovalForProjectPresenter>();
            builder.RegisterType<TaskRequestDeviceApprovalForMflPresenter>().As<ITaskRequestDeviceApprovalForMflPresenter>();
            builder.RegisterType<TaskRequestNewDevicePresenter>().As<ITaskRequestNewDevicePresenter>(
                );
            builder.RegisterType<TaskRequestNewManufacturerPresenter>().As<ITaskRequestNewManufacturerPresenter>();
            builder.RegisterType<TaskCommonDetailsRibbonPresenter>().As<ITaskCommonDetailsRibbonPresenter>();
            
            
            // Registrations may repeat an interface already mapped above. In that case the later
            // line determines what a single-service resolve returns.
            builder.RegisterType<SelectManufacturerPresenter>().As<ISelectManufacturerPresenter>();
            builder.RegisterType<LocalizePresenter>().As<ILocalizePresenter>();
            builder.RegisterType<TaskCommonDetailsRibbonPresenter>().As<ITaskCommonDetailsRibbonPresenter>();
            builder.RegisterType<TaskBaseCommentPresenter>().As<ITaskBaseCommentPresenter>();
            builder.RegisterType<TaskProtocolPresenter>().As<ITaskProtocolPresenter>();

            builder.RegisterType<ShowAccompanyingInquiryTasksPresenter>().As<IShowAccompanyingInquiryTasksPresenter>();

            // Mapped with the default lifetime, so each request for IAdministrationPresenter
            // creates a new presenter and any state it loads is not carried over.
            builder.RegisterType<AdministrationPresenter>().As<IAdministrationPresenter>();

            // The three token presenters are independent registrations. A detail presenter
            // resolved from one place is not the same instance as one resolved elsewhere.
            builder.RegisterType<TokenManagementPresenter>().As<ITokenManagementPresenter>();
            builder.RegisterType<ShowDevicesForTokenPresenter>().As<IShowDevicesForTokenPresenter>();
            builder.RegisterType<TokenDetailPresenter>().As<ITokenDetailPresenter>();

            // Each report has its own interface and class pair. A new report presenter becomes
            // resolvable only once a matching line is added to this block or elsewhere in Load.
            builder.RegisterType<ReportDuplicateDevicesPresenter>().As<IReportDuplicateDevicesPresenter>();
            builder.RegisterType<ReportLockedDevicesPresenter>().As<IReportLockedDevicesPresenter>();
            builder.RegisterType<ReportNumberOfApprovalsPresenter>().As<IReportNumberOfApprovalsPresenter>();
            builder.RegisterType<ReportMflAndSpecialApprovalsPresenter>().As<IReportMflAndSpecialApprovalsPresenter>();
            builder.RegisterType<ReportDevicesUsedAtPartslistsPresenter>().As<IReportDevicesUsedAtPartslistsPresenter>();
            builder.RegisterType<ReportMflApprovementHistoryPresenter>().As<IReportMflApprovementHistoryPresenter>();
            builder.RegisterType<ReportDevicesWithoutChapterLinkPresenter>().As<IReportDevicesWithoutChapterLinkPresenter>();
            builder.RegisterType<ReportDevicesWithoutProjectOrMflLinkPresenter>().As<IReportDevicesWithoutProjectOrMflLinkPresenter>();
            builder.RegisterType<ReportRejectedDevicesPresenter>().As<IReportRejectedDevicesPresenter>();
            builder.RegisterType<ReportMissingDocumentsPresenter>().As<IReportMissingDocumentsPresenter>();
            builder.RegisterType<ReportNumberOfPartsListsPresenter>().As<IReportNumberOfPartsListsPresenter>();
            builder.RegisterType<ReportExportAllPartsListItemsPresenter>().As<IReportExportAllPartsListItemsPresenter>();

            // Each request for the logbook and logbook entry presenters yields a new instance.
            builder.RegisterType<LogbookPresenter>().As<ILogbookPresenter>();
            builder.RegisterType<LogbookEntryPresenter>().As<ILogbookEntryPresenter>();

            // The parts list presenters are wired like the rest. If one of them takes another as a
            // constructor parameter, Autofac supplies a freshly built instance rather than an
            // existing one.
            builder.RegisterType<PartsListPresenter>().As<IPartsListPresenter>();
            builder.RegisterType<PartsListEditorPresenter>().As<IPartsListEditorPresenter>();
            builder.RegisterType<PartsListDetailPresenter>().As<IPartsListDetailPresenter>();
            builder.RegisterType<ShowItemsForPartsListPresenter>().As<IShowItemsForPartsListPresenter>();

            // For a single-service resolve, the last of any repeated mappings for an interface in
            // this block is the one that counts. Every mapping here points to the same class as
            // its repeat, so the resolved type is the same either way.
            builder.RegisterType<ManufacturersPresenter>().As<IManufacturersPresenter>();
            builder.RegisterType<ManufacturerDocumentsPresenter>().As<IManufacturerDocumentsPresenter>();
            builder.RegisterType<ManufacturerPropertiesPresenter>().As<IManufacturerPropertiesPresenter>();
            builder.RegisterType<ManufacturerCatalogArticlesPresenter>().As<IManufacturerCatalogArticlesPresenter>();
            builder.RegisterType<ManufacturerCatalogArticlesPresenter>().As<IManufacturerCatalogArticlesPresenter>();
            builder.RegisterType<ManufacturerDetailPresenter>().As<IManufacturerDetailPresenter>();
            builder.RegisterType<ManufacturersDetailPresenter>().As<IManufacturersDetailPresenter>();
            builder.RegisterType<CatalogArticleDetailPresenter>().As<ICatalogArticleDetailPresenter>();
            builder.RegisterType<CatalogArticlePropertyDefinitionDetailPresenter>()
                .As<ICatalogArticlePropertyDefinitionDetailPresenter>();
            builder.RegisterType<ManufacturerCatalogArticlePropertyDefinitionsConfigurationPresenter>()
                .As<IManufacturerCatalogArticlePropertyDefinitionsConfigurationPresenter>();
            builder.RegisterType<ManufacturerPropertyDefinitionDetailPresenter>().As<IManufacturerPropertyDefinitionDetailPresenter>();

            // A single mapping with the default lifetime. Each consumer of IJobViewerPresenter
            // gets its own viewer.
            builder.RegisterType<JobViewerPresenter>().As<IJobViewerPresenter>();

            // The company presenters are registered without a lifetime scope, so a company list
            // and a company detail presenter never share an instance through the container.
            builder.RegisterType<CompaniesPresenter>().As<ICompaniesPresenter>();
            builder.RegisterType<CompanyDetailPresenter>().As<ICompanyDetailPresenter>();
            builder.RegisterType<CompaniesDetailPresenter>().As<ICompaniesDetailPresenter>();
            builder.RegisterType<CompanyEmployeesPresenter>().As<ICompanyEmployeesPresenter>();

            // The rights presenters are resolved per dependency. Separate dialogs for setting
            // rights therefore each get their own presenter.
            builder.RegisterType<UserTreePresenter>().As<IUserTreePresenter>();
            builder.RegisterType<SetRightsForEntryPresenter>().As<ISetRightsForEntryPresenter>();
            builder.RegisterType<SetRightsForEntityPresenter>().As<ISetRightsForEntityPresenter>();
            
            
            // This block mixes presenters from several areas. Position in the list carries no
            // meaning for Autofac, which matches constructor parameters to registrations by
            // interface type alone.
            builder.RegisterType<RegisterUserPresenter>().As<IRegisterUserPresenter>();
            builder.RegisterType<DeviceListDetailPresenter>().As<IDeviceListDetailPresenter>();
            builder.RegisterType<LinkedDataForDevicePresenter>().As<ILinkedDataForDevicePresenter>();
            builder.RegisterType<ManufacturerDeviceClassesPresenter>().As<IManufacturerDeviceClassesPresenter>();
            builder.RegisterType<DeviceTypesPresenter>().As<IDeviceTypesPresenter>();
            builder.RegisterType<ChangePasswordPresenter>().As<IChangePasswordPresenter>();
            builder.RegisterType<InputShellPresenter>().As<IInputShellPresenter>();
            builder.RegisterType<ProxyConfigurationPresenter>().As<IProxyConfigurationPresenter>();
            builder.RegisterType<ProxyCredentialRequestPresenter>().As<IProxyCredentialRequestPresenter>();
            // Each task edit presenter needs the exact interface it is exposed under. The spelling
            // of an interface name here must match the type consumers ask for, or resolving it
            // fails.
            builder.RegisterType<TaskEditRequestNewDevicePresenter>().As<ITaskEditRequestNewDevicePresenter>();
            builder.RegisterType<TaskEditRequestNewManufacturerPresenter>().As<ITaskEditRequestNewManufacturerPresenter>();
            builder.RegisterType<TaskEditRequestPermissionsPresenter>().As<ITaskEditRequestPermissionsPresenter>();
            builder.RegisterType<TaskEditDeviceTaskPresenter>().As<ITaskEditDeviceTaskPresenter>();
            builder.RegisterType<TaskEditInquiryTaskPresenter>().As<ITaskEditInquiryTaskPresenter>();
            builder.RegisterType<TaskEditRequestDeviceAprovalForMflPresenter>().As<ITaskEditRequestDeviceAprovalForMflPresenter>();
            builder.RegisterType<TaskEditRequestDeviceAprovalForProjectPresenter>().As<ITaskEditRequestDeviceAprovalForProjectPresenter>();
            builder.RegisterType<TaskEditQsTaskPresenter>().As<ITaskEditQsTaskPresenter>();
            builder.RegisterType<TaskEditTokenTaskPresenter>().As<ITaskEditTokenTaskPresenter>();
            builder.RegisterType<TaskEditPartsListNotificationTaskPresenter>().As<ITaskEditPartsListNotificationTaskPresenter>();
            // Each remaining mapping in this run is independent. Removing one breaks only
            // consumers that ask for that specific interface.
            builder.RegisterType<OnlineUsersPresenter>().As<IOnlineUsersPresenter>();
            builder.RegisterType<ManufacturerDeviceDocumentsPresenter>().As<IManufacturerDeviceDocumentsPresenter>();
            builder.RegisterType<DeviceDetailControlPresenter>().As<IDeviceDetailControlPresenter>();
            builder.RegisterType<DisplayHtmlPagePresenter>().As<IDisplayHtmlPagePresenter>();
            builder.RegisterType<DeviceNavigationPresenter>().As<IDeviceNavigationPresenter>();
            builder.RegisterType<MflNavigationPresenter>().As<IMflNavigationPresenter>();
            builder.RegisterType<FieldChooserPresenter>().As<IFieldChooserPresenter>();
            builder.RegisterType<SendEmailPresenter>().As<ISendEmailPresenter>();
            builder.RegisterType<GenericProgressPresenter>().As<IGenericProgressPresenter>();
            builder.RegisterType<NewsletterDecisionPresenter>().As<INewsletterDecisionPresenter>();
           
            // The mass-edit value presenters have one interface each, so they cannot stand in for
            // one another through the container.
            builder.RegisterType<MassEditSetValueForStringsPresenter>().As<IMassEditSetValueForStringsPresenter>();
            builder.RegisterType<MassEditSetValueForDatesPresenter>().As<IMassEditSetValueForDatesPresenter>();
            builder.RegisterType<MassEditSearchAndReplaceValuePresenter>().As<IMassEditSearchAndReplaceValuePresenter>();
            builder.RegisterType<MassEditAddValuePresenter>().As<IMassEditAddValuePresenter>();
            builder.RegisterType<MassEditCleanupValuePresenter>().As<IMassEditCleanupValuePresenter>();
            builder.RegisterType<MassEditEditSpacingPresenter>().As<IMassEditEditSpacingPresenter>();
            builder.RegisterType<MassEditEditCasePresenter>().As<IMassEditEditCasePresenter>();
            // Per-dependency again: every request for IUserDetailPresenter or
            // IMessageShellPresenter creates a new object.
            builder.RegisterType<UserDetailPresenter>().As<IUserDetailPresenter>();
            builder.RegisterType<MessageShellPresenter>().As<IMessageShellPresenter>();
            builder.RegisterType<SelectCadDevicePresenter>().As<ISelectCadDevicePresenter>();
            builder.RegisterType<SelectCadDevicesPresenter>().As<ISelectCadDevicesPresenter>();
            builder.RegisterType<SelectDeviceListPresenter>().As<ISelectDeviceListPresenter>();
            builder.RegisterType<SelectDocumentPresenter>().As<ISelectDocumentPresenter>();
            builder.RegisterType<SelectDeviceClassesPresenter>().As<ISelectDeviceClassesPresenter>();
            builder.RegisterType<SelectUserPresenter>().As<ISelectUserPresenter>();
            // Each export and import presenter is created per request, so state from one run is
            // not reused by the next.
            builder.RegisterType<ExcelExportPresenter>().As<IExcelExportPresenter>();
            builder.RegisterType<XmlExportPresenter>().As<IXmlExportPresenter>();
            builder.RegisterType<ExcelImportPresenter>().As<IExcelImportPresenter>();
            builder.RegisterType<ReportsPresenter>().As<IReportsPresenter>();
            // The splash screen and update process presenters are also transient. Code that shows
            // them and later talks to them must keep the instance it resolved.
            builder.RegisterType<SplashScreenPresenter>().As<ISplashScreenPresenter>();
            builder.RegisterType<UpdateProcessPresenter>().As<IUpdateProcessPresenter>();

            // SingleInstance makes this the one IEventAggregator in the container, created on
            // first resolve, so every consumer of IEventAggregator receives the same object. An
            // event published through it can therefore reach subscribers held by other presenters.
            // With the default lifetime, each presenter would instead get a private aggregator,
            // and events would stay within the publisher's own instance.
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();

            // This mapping uses the default per-dependency lifetime. Each consumer of
            // IDownloadDocument gets its own DownloadDocument object.
            builder.RegisterType<DownloadDocument>().As<IDownloadDocument>();

        }
    }
}
