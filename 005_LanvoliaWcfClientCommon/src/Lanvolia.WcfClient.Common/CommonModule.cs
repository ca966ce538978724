/*
 * Autofac module that, when loaded into a ContainerBuilder, maps the client's helper, interaction
 * and formatter classes to their interfaces. Types marked SingleInstance give one shared object
 * for the container's lifetime, so state held in fields, such as clipboard or drag-drop content,
 * is seen by every consumer. FileHandler and the Open types get a new instance on each resolve.
 */
namespace Lanvolia.WcfClient.Common
{
	using Autofac;

	using Lanvolia.WcfClient.Common.Helpers;
	using Lanvolia.WcfClient.Common.Interaction;
	using Lanvolia.WcfClient.Common.Interfaces;
	using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;

	public class CommonModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			builder.RegisterType<FileHandler>().As<IFileHandler>();
			// One shared instance matters here: Clipboard keeps its content and cut callbacks in
			// fields, so separate instances would not see each other's copy or cut.
			builder.RegisterType<Clipboard>().As<IClipboard>().SingleInstance();
			builder.RegisterType<DragDrop>().As<IDragDrop>().SingleInstance();
			builder.RegisterType<Lanvolia.WcfClient.Common.Helpers.Open>().As<IOpen>();
			builder.RegisterType<ShowMessage>().As<IShowMessage>().SingleInstance();
			builder.RegisterType<XmlSerializationHelper>().As<ISerializationHelper>().SingleInstance();
			builder.RegisterType<BinarySerializationHelper>().As<IBinarySerializationHelper>().SingleInstance();
			builder.RegisterType<LocalMachineRegistryReader>().As<ILocalMachineRegistryReader>().SingleInstance();
			builder.RegisterType<NetFrameworkVersionsReader>().As<INetFrameworkVersionsReader>().SingleInstance();
			builder.RegisterType<CheckIfFullNetFrameworkIs>().As<ICheckIfFullNetFrameworkIs>().SingleInstance();
			builder.RegisterType<GlobalEntityTypeFormatter>().As<IGlobalEntityTypeFormatter>().SingleInstance();
			builder.RegisterType<ReadDisplayLayout>().As<IReadDisplayLayout>().SingleInstance();
			builder.RegisterType<Open>().As<IOpen>();
		}
	}
}
