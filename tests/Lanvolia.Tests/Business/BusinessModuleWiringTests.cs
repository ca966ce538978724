/*
 * Builds a container from BusinessModule alone to list the service types it registers. It then
 * builds a second container from the core, data-access, common, business, proxy and validation
 * modules, the shared helper types, and faked configuration, settings and user context, and
 * resolves each listed type there. Failures are gathered as "type name: innermost message" lines,
 * so one run reports every broken registration instead of stopping at the first.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Core;
using Lanvolia.Common.Helper;
using Lanvolia.Common.Json;
using Lanvolia.Common.Validation;
using Lanvolia.WcfClient.Business;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Configuration;
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Core;
using Lanvolia.WcfClient.DataAccess;
using Lanvolia.WcfClient.ProxyServer;
using Xunit;

namespace Lanvolia.Tests.Business
{
    public class BusinessModuleWiringTests
    {
        [Fact]
        public void EveryServiceBusinessModuleRegistersResolvesWithTheCoreDataAccessCommonAndProxyModules()
        {
            var businessOnly = new ContainerBuilder();
            businessOnly.RegisterModule<BusinessModule>();
            // Only TypedService entries are kept, so keyed registrations stay out of the list. A
            // registration exposed as several interfaces adds each of them.
            var services = businessOnly.Build().ComponentRegistry.Registrations
                .SelectMany(r => r.Services.OfType<TypedService>())
                .Select(s => s.ServiceType)
                .ToList();

            var builder = new ContainerBuilder();
            builder.RegisterModule<CoreModule>();
            builder.RegisterModule<DataAccessModule>();
            builder.RegisterModule<CommonModule>();
            builder.RegisterModule<BusinessModule>();
            // what the program's start adds: the proxy and validation modules, part 002's helpers, the configuration,
            // the user's settings and the application context of a signed-in user (the entity formatters read its data language)
            builder.RegisterModule<ProxyModule>();
            builder.RegisterModule<ValidationModule>();
            builder.RegisterTypes(typeof(PathBuilder), typeof(FileScanner), typeof(Md5Hasher), typeof(PermissionResolver), typeof(Serialize), typeof(Deserialize))
                .AsImplementedInterfaces();
            // The one configured server is named Test, the same name LastServer returns below, so
            // the configured and last-used server agree.
            builder.RegisterInstance(new Fake<IApplicationConfiguration>().On("get_Servers", a => new[] { new ServerSetting { Name = "Test", Url = "http://127.0.0.1:1/Lanvolia" } }).Object);
            builder.RegisterInstance(new Fake<IUserSettings>().On("get_LastServer", a => "Test").On("get_CustomServers", a => new List<ServerSetting>()).Object);
            builder.RegisterInstance(new Fake<IApplicationContextProvider>()
                .On("get_User", a => new CurrentUser { ConfigData = new UserSetting { Custom = new CustomUserSettings() } }).Object);
            using (var container = builder.Build())
            {
                // Resolve is called once per listed type. A DependencyResolutionException becomes
                // a message line, and any other exception type is not caught and fails the test at
                // once.
                var failures = services
                    .Select(s => { try { container.Resolve(s); return null; } catch (DependencyResolutionException e) { return s.Name + ": " + e.GetBaseException().Message; } })
                    .Where(f => f != null)
                    .ToList();

                // The floor of 60 keeps the failure check from passing on a nearly empty list if
                // the first container registers almost nothing.
                Assert.True(services.Count > 60, "BusinessModule registers " + services.Count + " services");
                Assert.True(failures.Count == 0, string.Join("\n", failures));
            }
        }
    }
}
