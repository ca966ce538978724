/*
 * Registers the business layer's components with an Autofac container: Load calls seven helpers,
 * and each maps concrete types to the interfaces that consumers resolve. Services, documents,
 * reports and the export helper get a new instance per resolve. The XML creator, the caches, their
 * updaters and the two timers are single instances that every consumer shares for the container's
 * lifetime. Entity-type formatters are not listed by hand but found by scanning this module's
 * assembly. Nothing is built here; the helpers only record registrations, so their call order
 * matters only if one interface is registered twice, where the later registration becomes the
 * default.
 */
using System.Reflection;

using Autofac;

using Lanvolia.WcfClient.Business.Caching;
using Lanvolia.WcfClient.Business.Devices.DeviceCart;
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Business.Reports;
using Lanvolia.WcfClient.Business.Services;
using Lanvolia.WcfClient.Business.Update;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;

namespace Lanvolia.WcfClient.Business
{
    /// <summary>
    /// Autofac module: passing it to a ContainerBuilder through RegisterModule makes Autofac call
    /// Load once with that builder.
    /// </summary>
    public class BusinessModule : Autofac.Module
    {
        /// <summary>
        /// Override to add registrations to the container.
        /// </summary>
        /// <param name="builder">The builder through which components can be
        /// registered.</param>
        protected override void Load(ContainerBuilder builder)
        {
            RegisterServices(builder);
            RegisterCaching(builder);
            RegisterDevices(builder);
            RegisterHelper(builder);
            RegisterEntityTypeFormatters(builder);
            RegisterDocuments(builder);
            RegisterReports(builder);
        }

        private void RegisterReports(ContainerBuilder builder)
        {
            // With no lifetime call, Autofac uses instance-per-dependency, so each consumer gets
            // its own PollForReport; the same default applies to every registration below that
            // lacks SingleInstance.
            builder.RegisterType<PollForReport>().As<IPollForReport>();
        }

        private void RegisterEntityTypeFormatters(ContainerBuilder builder)
        {
            // Scans every concrete type in the assembly holding this module for ones assignable to
            // ISpecificEntityTypeFormatter and exposes each under all interfaces it implements. A
            // consumer taking IEnumerable<ISpecificEntityTypeFormatter> therefore receives one of
            // each, and a new formatter class in this assembly is picked up without editing this
            // method.
            builder
                .RegisterAssemblyTypes(ThisAssembly)
                .AssignableTo<ISpecificEntityTypeFormatter>()
                .AsImplementedInterfaces();
        }

        private void RegisterHelper(ContainerBuilder builder)
        {
            // A new instance per resolve matters here because the helper keeps the current
            // worksheet and row in fields during a run; one shared instance used by two exports at
            // once would mix their positions.
            builder.RegisterType<EplanDocumentExportHelper>().As<IEplanDocumentExportHelper>();
        }

        private void RegisterDevices(ContainerBuilder builder)
        {
            // SingleInstance: the container builds CreateXml once and hands the same object to
            // every consumer, so any state it holds is shared.
            builder.RegisterType<CreateXml>().As<ICreateXml>().SingleInstance();
        }

        private void RegisterCaching(ContainerBuilder builder)
        {
            // The caching types are all singletons, so the lazy loaders, the caches, the updaters
            // that refresh them and the timers work on one shared set of objects; making any of
            // them per-dependency would give consumers separate copies.
            builder.RegisterType<CacheAndLazyLoadDevices>().As<ICacheAndLazyLoadDevices>().SingleInstance();
            builder.RegisterType<CacheAndLazyLoadManufacturers>().As<ICacheAndLazyLoadManufacturers>().SingleInstance();
            builder.RegisterType<DeviceCache>().As<IDeviceCache>().SingleInstance();
            builder.RegisterType<ManufacturerCache>().As<IManufacturerCache>().SingleInstance();
            builder.RegisterType<DeviceCacheUpdater>().As<IDeviceCacheUpdater>().SingleInstance();
            builder.RegisterType<ManufacturerCacheUpdater>().As<IManufacturerCacheUpdater>().SingleInstance();
            builder.RegisterType<HeartBeatTimer>().As<IHeartBeatTimer>().SingleInstance();
            builder.RegisterType<JobTimer>().As<IJobTimer>().SingleInstance();
        }

        private void RegisterServices(ContainerBuilder builder)
        {
            // Plain per-resolve registrations; if a type's constructor needs an interface that the
            // container lacks, it fails when that type is resolved, not here.
            builder.RegisterType<AutoLoginService>().As<IAutoLoginService>();
            builder.RegisterType<CadService>().As<ICadService>();
            builder.RegisterType<ChangePasswordService>().As<IChangePasswordService>();
            builder.RegisterType<ClientService>().As<IClientService>();
            builder.RegisterType<ContactDataService>().As<IContactDataService>();
            builder.RegisterType<CompanyService>().As<ICompanyService>();
            builder.RegisterType<ComposedDeviceInformationService>().As<IComposedDeviceInformationService>();
            builder.RegisterType<ComposedDeviceService>().As<IComposedDeviceService>();
            builder.RegisterType<ReportService>().As<IReportService>();
            builder.RegisterType<DeviceComparableService>().As<IDeviceComparableService>();
            builder.RegisterType<DeviceDocumentService>().As<IDeviceDocumentService>();
            builder.RegisterType<DeviceListService>().As<IDeviceListService>();
            builder.RegisterType<DeviceService>().As<IDeviceService>();
            builder.RegisterType<DeviceTaskService>().As<IDeviceTaskService>();
            builder.RegisterType<DocumentUploader>().As<IDocumentUploader>();
            builder.RegisterType<DocumentUploadService>().As<IDocumentUploadService>();
            builder.RegisterType<EplanDataPortalDocumentService>().As<IEplanDataPortalDocumentService>();
            builder.RegisterType<FileUpdater>().As<IFileUpdater>();
            builder.RegisterType<GroupService>().As<IGroupService>();
            builder.RegisterType<InquiryTaskService>().As<IInquiryTaskService>();
            builder.RegisterType<JobService>().As<IJobService>();
            builder.RegisterType<LogbookService>().As<ILogbookService>();
            builder.RegisterType<LoginService>().As<ILoginService>();
            builder.RegisterType<ManufacturerCatalogService>().As<IManufacturerCatalogService>();
            builder.RegisterType<ManufacturerCompanyDataService>().As<IManufacturerCompanyDataService>();
            builder.RegisterType<ManufacturerDocumentService>().As<IManufacturerDocumentService>();
            builder.RegisterType<ManufacturerGroupService>().As<IManufacturerGroupService>();
            builder.RegisterType<ManufacturerService>().As<IManufacturerService>();
            builder.RegisterType<MflTaskService>().As<IMflTaskService>();
            builder.RegisterType<NodeDocumentService>().As<INodeDocumentService>();
            builder.RegisterType<NodeService>().As<INodeService>();
            builder.RegisterType<PartsListManualDocumentService>().As<IPartsListManualDocumentService>();
            builder.RegisterType<PartsListNotificationTaskService>().As<IPartsListNotificationTaskService>();
            builder.RegisterType<PartsListService>().As<IPartsListService>();
            builder.RegisterType<PermissionService>().As<IPermissionService>();
            builder.RegisterType<ProjectTaskService>().As<IProjectTaskService>();
            builder.RegisterType<QsTaskService>().As<IQsTaskService>();
            builder.RegisterType<QueryDevicesService>().As<IQueryDevicesService>();
            builder.RegisterType<RequestDeviceTaskService>().As<IRequestDeviceTaskService>();
            builder.RegisterType<RequestManufacturerTaskService>().As<IRequestManufacturerTaskService>();
            builder.RegisterType<RequestNodePermissionTaskService>().As<IRequestNodePermissionTaskService>();
            builder.RegisterType<SingleFileUpdateProcess>().As<ISingleFileUpdateProcess>();
            builder.RegisterType<TaskService>().As<ITaskService>();
            builder.RegisterType<TokenService>().As<ITokenService>();
            builder.RegisterType<TokenTaskService>().As<ITokenTaskService>();
            builder.RegisterType<UniversalApprovalDocumentService>().As<IUniversalApprovalDocumentService>();
            builder.RegisterType<UniversalApprovalService>().As<IUniversalApprovalService>();
            builder.RegisterType<UpdateService>().As<IUpdateService>();
            builder.RegisterType<UserAttributeService>().As<IUserAttributeService>();
            builder.RegisterType<UserService>().As<IUserService>();
        }

        private void RegisterDocuments(ContainerBuilder builder)
        {
            // The chunked upload and download types are created per resolve, so
            // EplanDocumentExportHelper, which depends on IDownloadChunkedDocument, receives its
            // own instance.
            builder.RegisterType<UploadChunkedDocument>().As<IUploadChunkedDocument>();
            builder.RegisterType<DownloadChunkedDocument>().As<IDownloadChunkedDocument>();
            builder.RegisterType<DownloadChunkedFile>().As<IDownloadChunkedFile>();
            builder.RegisterType<FileService>().As<IFileService>();
        }
    }
}
