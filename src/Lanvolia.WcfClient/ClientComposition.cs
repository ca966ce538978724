/*
 * Builds the Autofac container for the client and performs its sign-in. Build registers each
 * layer's module plus shared helpers and settings as single instances, so every resolve from one
 * container gets the same object. It also hands the context provider to the multilanguage
 * converter before returning. SignIn must run on that container afterwards. It reuses or creates
 * the first session, sets up the proxy, logs in with the saved user and token, then does the setup
 * a main shell would do. MessageOf unwraps container errors for reporting.
 */
using System;
using System.Globalization;
using System.IO;
using Autofac;
using Autofac.Core;
using Lanvolia.Common.Helper;
using Lanvolia.Common.Interfaces;
using Lanvolia.Common.Json;
using Lanvolia.Common.Validation;
using Lanvolia.WcfClient.Business;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Services;
using Lanvolia.WcfClient.Configuration;
using Lanvolia.WcfClient.Core;
using Lanvolia.WcfClient.DataAccess;
using Lanvolia.WcfClient.Plugins.Service;
using Lanvolia.WcfClient.Presenter;
using Lanvolia.WcfClient.ProxyServer;
using Lanvolia.WcfClient.ProxyServer.Interfaces;

namespace Lanvolia.WcfClient
{
    /// <summary>
    /// The client's composition: the container of every part's module and what those modules need,
    /// and the sign-in the start does with the user's settings.
    /// </summary>
    public static class ClientComposition
    {
        public static string DefaultUserSettingsFile
        {
            // Uses a new PathBuilder rather than the container's one, because Program reads this
            // before any container exists.
            get { return new PathBuilder().GetFilePathInLanvoliaUserProfilePath("UserSettings.xml"); }
        }

        public static IContainer Build(string userSettingsFile)
        {
            var builder = new ContainerBuilder();

            builder.RegisterModule<CoreModule>();
            builder.RegisterModule<DataAccessModule>();
            builder.RegisterModule<BusinessModule>();
            builder.RegisterModule<CommonModule>();
            builder.RegisterModule<ValidationModule>();
            builder.RegisterModule<PresenterModule>();
            builder.RegisterModule<ProxyModule>();
            builder.RegisterModule<ServiceModule>();

            // These come after the modules, so for a service a module also registers, these later
            // registrations win, since Autofac uses the last registration by default.
            builder.RegisterType<PathBuilder>().As<IPathBuilder>().SingleInstance();
            builder.RegisterType<FileScanner>().As<IFileScanner>().SingleInstance();
            builder.RegisterType<FileReader>().As<IFileReader>().SingleInstance();
            builder.RegisterType<FileWriter>().As<IFileWriter>().SingleInstance();
            builder.RegisterType<Md5Hasher>().As<IMd5Hasher>().SingleInstance();
            builder.RegisterType<PermissionResolver>().As<IPermissionResolver>().SingleInstance();
            builder.RegisterType<Serialize>().As<ISerialize>().SingleInstance();
            builder.RegisterType<Deserialize>().As<IDeserialize>().SingleInstance();
            builder.RegisterType<ApplicationConfiguration>().As<IApplicationConfiguration>().SingleInstance();
            // The settings file is read on first resolve, not during Build. A missing file yields
            // default settings. A malformed file throws at that resolve, wrapped by Autofac in a
            // DependencyResolutionException.
            builder.Register(c => UserSettings.Load(userSettingsFile)).As<IUserSettings>().SingleInstance();
            builder.RegisterType<SessionManager>().As<ISessionManager>().SingleInstance();
            builder.RegisterType<ApplicationContextProvider>().As<IApplicationContextProvider>().SingleInstance();
            builder.RegisterType<ApplicationLifetimeContext>().As<IApplicationLifetimeContext>().SingleInstance();

            var container = builder.Build();
            // This resolve creates the single context provider now, so the converter's static
            // reference and every later resolve share one instance.
            CommonMultilanguageStringConverter.SetApplicationContextProvider(container.Resolve<IApplicationContextProvider>());
            return container;
        }

        /// <summary>
        /// Opens the client's session and signs in to the server the settings name, with the saved user and auto-login token.
        /// </summary>
        public static void SignIn(IContainer container)
        {
            var settings = container.Resolve<IUserSettings>();
            var applicationContextProvider = container.Resolve<IApplicationContextProvider>();
            // Reuses an existing first session, so calling SignIn again logs in again without
            // adding a second session.
            var session = applicationContextProvider.SessionManager.GetFirstSession() ?? applicationContextProvider.SessionManager.CreateNew();
            // The proxy configuration is loaded, or a new one created, and applied before Login is
            // called.
            container.Resolve<IProxyServerHelper>().InitializeProxy(container.Resolve<IProxyConfigLoader>().LoadOrCreateNew());

            container.Resolve<ILoginService>().Login(
                settings.Username,
                null,
                settings.AutoLoginTokenValue,
                Environment.UserDomainName + "\\" + Environment.UserName,
                CultureInfo.CurrentUICulture.Name,
                settings.LastServer);

            // Without a shell (as with /hideUI) the signed-in session stands where the main shell would,
            // with the property definitions the main shell loads for the user's OEM.
            DevicePropertyDefinitionSetup.InitDevicePropertyDefinitions(container.Resolve<IDeviceService>().GetDevicePropertyDefinitions(), applicationContextProvider.Languages);
            CatalogArticlePropertyDefinitionSetup.InitCatalogArticlePropertyDefinitions(container.Resolve<IManufacturerCatalogService>().GetAllArticlePropertyDefinitions());
            // OemId becomes null when the user's configuration has no OEM.
            session.OemId = applicationContextProvider.User.ConfigData.Oem?.Id;
            // ApplicationStatus reads this flag to report Running, so it is set last, after the
            // definitions are loaded.
            session.IsMainShellLoaded = true;
        }

        /// <summary>
        /// The message the code gave for a failure, from beneath the container's wrapping.
        /// </summary>
        public static string MessageOf(Exception exception)
        {
            // Peels off DependencyResolutionException layers. It stops at the first other type or
            // at a wrapper with no inner exception. Example: DependencyResolutionException →
            // DependencyResolutionException → IOException yields the IOException's message.
            while (exception is DependencyResolutionException && exception.InnerException != null)
            {
                exception = exception.InnerException;
            }

            return exception.Message;
        }
    }
}
