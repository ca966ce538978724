/*
 * Builds CommonModule together with the event aggregator, path builder, file scanner and
 * serializers it depends on. The tests check that its services resolve, that IShowMessage gets its
 * answer from a subscriber through an event, and that the XML and binary serialization helpers
 * round-trip data and fall back on missing or bad input. Each test builds and disposes its own
 * container.
 */
using System.Collections.Generic;
using System.IO;
using Autofac;
using Lanvolia.Common.Helper;
using Lanvolia.Common.Interfaces;
using Lanvolia.Common.Json;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;
using Lanvolia.WcfClient.Common.UI;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Lanvolia.Tests.Common005
{
    public class CommonModuleWiringTests
    {
        // CommonModule with what the program gives it beside (as src/Lanvolia.WcfClient's composition and PresenterModule do).
        private static IContainer BuildContainer()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<CommonModule>();
            // A single aggregator means the test subscribes on the same instance that IShowMessage
            // publishes to.
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterType<PathBuilder>().As<IPathBuilder>().SingleInstance();
            builder.RegisterType<FileScanner>().As<IFileScanner>().SingleInstance();
            builder.RegisterType<Serialize>().As<ISerialize>().SingleInstance();
            builder.RegisterType<Deserialize>().As<IDeserialize>().SingleInstance();
            return builder.Build();
        }

        [Fact]
        public void CommonModuleRegistrationsResolve()
        {
            using (var container = BuildContainer())
            {
                foreach (var service in new[]
                {
                    typeof(IFileHandler), typeof(IClipboard), typeof(IDragDrop), typeof(IOpen), typeof(IShowMessage), typeof(ISerializationHelper),
                    typeof(IBinarySerializationHelper), typeof(ILocalMachineRegistryReader), typeof(INetFrameworkVersionsReader),
                    typeof(ICheckIfFullNetFrameworkIs), typeof(IGlobalEntityTypeFormatter), typeof(IReadDisplayLayout)
                })
                {
                    Assert.IsAssignableFrom(service, container.Resolve(service));
                }

                // A layout is expected even without saved layout data on the machine.
                Assert.NotNull(container.Resolve<IReadDisplayLayout>().ForThisPc());
            }
        }

        [Fact]
        public void ShowMessagePublishesTheMessageShellRequestAndReturnsTheAnswerOfItsSubscriber()
        {
            using (var container = BuildContainer())
            {
                CreateShellRequest received = null;
                // Passing true keeps a strong reference to the lambda, so the subscription cannot
                // be garbage-collected before Show publishes.
                container.Resolve<IEventAggregator>().GetEvent<CreateShellEvent>().Subscribe(
                    request =>
                    {
                        received = request;
                        ((MessageShellParameter)request.Parameter).MessageShellResult = MessageShellButton.No;
                    },
                    true);

                // The subscriber runs on the publishing thread, so the answer it writes into the
                // parameter is already set when Show reads and returns it.
                var answer = container.Resolve<IShowMessage>().Show(null, "Delete?", "Devices", MessageShellButtons.YesNo);

                Assert.Equal(MessageShellButton.No, answer);
                Assert.Equal(ShellCreatorNames.MessageShell, received.ShellName);
                Assert.Equal("Delete?", ((MessageShellParameter)received.Parameter).MessageShellText);
            }
        }

        [Fact]
        public void XmlSerializationHelperSavesIntoANewFolderAndLoadsBackOrGivesANewObject()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The sub folder does not exist yet, so Save must create it.
            var file = Path.Combine(folder, "sub", "contact.xml");
            try
            {
                using (var container = BuildContainer())
                {
                    var helper = container.Resolve<ISerializationHelper>();

                    Assert.True(helper.Save(file, new ContactData { Id = 3, FirstName = "Ada", CompanyName = "Evlevel", IsOem = true }));
                    var loaded = helper.Load<ContactData>(file);
                    Assert.Equal(3, loaded.Id);
                    Assert.Equal("Ada", loaded.FirstName);
                    Assert.True(loaded.IsOem);

                    // A missing file gives a new ContactData with Id unset, not null.
                    Assert.Null(helper.Load<ContactData>(Path.Combine(folder, "missing.xml")).Id);
                }
            }
            finally
            {
                // Cleanup runs even when an assertion fails. The folder exists only if Save
                // created it.
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void BinarySerializationHelperRoundTripsUserSettingsAndFallsBackToTheDefault()
        {
            using (var container = BuildContainer())
            {
                var helper = container.Resolve<IBinarySerializationHelper>();
                var settings = new CustomUserSettings { DataLanguage = "en", StructureTreeWidth = 420 };
                settings.GridLayouts["Devices"] = "<layout/>";

                // Serializes and reads back into a fresh default, restoring scalar values and the
                // dictionary entry.
                var loaded = helper.Deserialize(helper.Serialize(settings), new CustomUserSettings());
                Assert.Equal("en", loaded.DataLanguage);
                Assert.Equal(420, loaded.StructureTreeWidth);
                Assert.Equal("<layout/>", loaded.GridLayouts["Devices"]);

                var fallback = new Dictionary<string, string>();
                // Both empty bytes and bytes that do not deserialize give back the very fallback
                // instance passed in.
                Assert.Same(fallback, helper.Deserialize(new byte[0], fallback));
                Assert.Same(fallback, helper.Deserialize(new byte[] { 1, 2, 3 }, fallback));
            }
        }
    }
}
