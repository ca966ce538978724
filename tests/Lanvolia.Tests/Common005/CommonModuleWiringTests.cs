using Autofac;
using Lanvolia.Common.Helper;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Common;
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
        // CommonModule with what the program's other modules give it: the event aggregator (PresenterModule) and the path builder (part 002).
        private static IContainer BuildContainer()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<CommonModule>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterType<PathBuilder>().As<IPathBuilder>().SingleInstance();
            return builder.Build();
        }

        [Fact]
        public void CommonModuleRegistrationsResolve()
        {
            using (var container = BuildContainer())
            {
                foreach (var service in new[] { typeof(IClipboard), typeof(IDragDrop), typeof(IOpen), typeof(IShowMessage), typeof(ILocalMachineRegistryReader), typeof(INetFrameworkVersionsReader), typeof(ICheckIfFullNetFrameworkIs), typeof(IGlobalEntityTypeFormatter) })
                {
                    Assert.IsAssignableFrom(service, container.Resolve(service));
                }
            }
        }

        [Fact]
        public void ShowMessagePublishesTheMessageShellRequestAndReturnsTheAnswerOfItsSubscriber()
        {
            using (var container = BuildContainer())
            {
                CreateShellRequest received = null;
                container.Resolve<IEventAggregator>().GetEvent<CreateShellEvent>().Subscribe(
                    request =>
                    {
                        received = request;
                        ((MessageShellParameter)request.Parameter).MessageShellResult = MessageShellButton.No;
                    },
                    true);

                var answer = container.Resolve<IShowMessage>().Show(null, "Delete?", "Devices", MessageShellButtons.YesNo);

                Assert.Equal(MessageShellButton.No, answer);
                Assert.Equal(ShellCreatorNames.MessageShell, received.ShellName);
                Assert.Equal("Delete?", ((MessageShellParameter)received.Parameter).MessageShellText);
            }
        }
    }
}
