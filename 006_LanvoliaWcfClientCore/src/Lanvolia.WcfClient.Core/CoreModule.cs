/*
 * Registers an Autofac WCF client proxy for each of the 40 service contracts listed in
 * CreateServiceConfigurations. For every contract, Load registers a ChannelFactory<T> as a single
 * instance, which WcfServiceCreator builds lazily on first resolve. It also registers the contract
 * itself, resolved as a fresh channel from that shared factory. Each configuration carries a
 * callback that adds endpoint behaviours to the factory before any channel exists: every contract
 * gets the cookie manager behaviour, and 35 of them also get protobuf-net serialization.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Autofac;
using Autofac.Integration.Wcf;
using Lanvolia.WcfClient.Core.ServiceModel;
using Lanvolia.WcfDto.ServiceContract;
using ProtoBuf.ServiceModel;

namespace Lanvolia.WcfClient.Core
{
    public class CoreModule : Module
    {
        public static void EnsureProjectReference()
        {
        }

        /// <summary>
        /// Register all services to autofac
        /// </summary>
        /// <param name="builder">target builder</param>
        protected override void Load(ContainerBuilder builder)
        {
            // CreateServiceConfigurations is a lazy iterator; enumerating it here yields each
            // BaseConfig in declaration order. If the same contract were listed twice, Autofac's
            // default would make the later registration win.
            foreach (BaseConfig serviceConfiguration in CreateServiceConfigurations())
            {
                // The lambdas below run later, at resolve time, and capture this per-iteration
                // value.
                var localServiceType = serviceConfiguration;
                // For a contract such as IWcfUserService this is ChannelFactory<IWcfUserService>.
                // The same Type is both the key the factory is registered under and the key the
                // channel registration resolves, so the two must stay identical.
                var channalFactoryType = WcfServiceCreator.CreateChannelFactoryType(localServiceType.ServiceType);

                // SingleInstance fixes the factory for the container's lifetime on its first
                // resolve. That includes the server URL and binding read inside
                // CreateChannelFactory, so choosing another server afterwards does not change this
                // contract's endpoint. A missing server surfaces as an exception at that first
                // resolve.
                builder.Register(context => WcfServiceCreator.CreateChannelFactory(localServiceType, context))
                    .As(channalFactoryType)
                    .SingleInstance();

                // With no lifetime stated this is instance per dependency: each resolve of the
                // contract creates a new channel from the shared factory. context.Resolve returns
                // object, which CreateChannel takes as dynamic. UseWcfSafeRelease closes the
                // channel when its lifetime scope is disposed, aborting it instead if it has
                // faulted.
                builder.Register(context => WcfServiceCreator.CreateChannel(context.Resolve(channalFactoryType)))
                    .As(localServiceType.ServiceType)
                    .UseWcfSafeRelease();
            }
        }

        /// <summary>
        /// Lists every contract with its .svc path, which is appended to the selected server's Url
        /// after a slash, so a Url U becomes U/WcfUpdateService.svc. Five contracts (update,
        /// auto-login, parts list manual document, document upload and file) get only the cookie
        /// manager behaviour and keep the serializer WCF would otherwise use. The other 35 also use
        /// protobuf-net.
        /// </summary>
        private static IEnumerable<BaseConfig> CreateServiceConfigurations()
        {
            yield return BaseConfig.BuildFor<IWcfUpdateService>("WcfUpdateService.svc", AddCookieManagerEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfAutoLoginService>("WcfAutoLoginService.svc", AddCookieManagerEndpointBehavior);

            yield return BaseConfig.BuildFor<IWcfClientService>("WcfClientService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfNodeService>("WcfNodeService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfLoginService>("WcfLoginService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfContactDataService>("WcfContactDataService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfDeviceService>("WcfDeviceService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfDeviceDocumentService>("WcfDeviceDocumentService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfNodeDocumentService>("WcfNodeDocumentService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfManufacturerDocumentService>("WcfManufacturerDocumentService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfGroupService>("WcfGroupService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfLanguageService>("WcfLanguageService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfLogbookService>("WcfLogbookService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfManufacturerService>("WcfManufacturerService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfManufacturerGroupService>("WcfManufacturerGroupService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfPartsListService>("WcfPartsListService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfPermissionService>("WcfPermissionService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfTaskService>("WcfTaskService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfUserAttributeService>("WcfUserAttributeService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfTokenService>("WcfTokenService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfUserService>("WcfUserService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfComposedDeviceService>("WcfComposedDeviceService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfRuplanService>("WcfRuplanService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfReportService>("WcfReportService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfEplanService>("WcfEplanService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfDeviceComparableService>("WcfDeviceComparableService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfDeviceListService>("WcfDeviceListService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfComposedDeviceInformationService>("WcfComposedDeviceInformationService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfCompanyDataService>("WcfCompanyDataService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfCompanyService>("WcfCompanyService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfPartsListManualDocumentService>("WcfPartsListManualDocumentService.svc", AddCookieManagerEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfDeviceCoverImageDocumentService>("WcfDeviceCoverImageDocumentService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfEplanDataPortalDocumentService>("WcfEplanDataPortalDocumentService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfUniversalApprovalService>("WcfUniversalApprovalService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfManufacturerCatalogService>("WcfManufacturerCatalogService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfCacheService>("WcfCacheService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfDocumentUploadService>("WcfDocumentUploadService.svc", AddCookieManagerEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfUniversalApprovalDocumentService>("WcfUniversalApprovalDocumentService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfJobService>("WcfJobService.svc", AddCookieManagerAndProtobufEndpointBehavior);
            yield return BaseConfig.BuildFor<IWcfFileService>("WcfFileService.svc", AddCookieManagerEndpointBehavior);

        }

        /// <summary>
        /// The cookie behaviour is added first, then ProtoEndpointBehavior, which makes this
        /// endpoint's operations serialize with protobuf-net. Moving a contract to the other
        /// callback changes what goes on the wire, so the service side has to match.
        /// </summary>
        private static void AddCookieManagerAndProtobufEndpointBehavior(
            IComponentContext componentContext,
            ChannelFactory factory)
        {
            AddCookieManagerEndpointBehavior(componentContext, factory);
            
            factory.Endpoint.Behaviors.Add(new ProtoEndpointBehavior());
        }

        /// <summary>
        /// Runs from CreateChannelFactory before the factory opens; endpoint behaviours added after
        /// the first channel is created would not be applied. A new behaviour object is created for
        /// each factory.
        /// </summary>
        private static void AddCookieManagerEndpointBehavior(
            IComponentContext componentContext,
            ChannelFactory factory)
        {
            factory.Endpoint.Behaviors.Add(new CookieManagerEndpointBehavior());
        }
    }
}
