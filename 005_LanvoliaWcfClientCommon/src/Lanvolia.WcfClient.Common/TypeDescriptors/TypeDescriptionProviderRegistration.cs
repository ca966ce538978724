/*
 * Installs the custom component-model descriptors for the client entities. Register clears
 * TypeDescriptionProviderCache, turns the Language list into sorted language codes, and adds one
 * provider per entity type with TypeDescriptor.AddProvider. Each provider is chained to the
 * provider for object, so its base descriptor is the default one. Entities needing only
 * MultilanguageString handling share the generic flat provider, ComposedDevice types share a
 * generic provider built by reflection, and the rest get dedicated providers, some given a freshly
 * constructed sample instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.DevicesImport;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Token;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
using Lanvolia.WcfClient.Common.Entities.Userrights;
using Lanvolia.WcfClient.Common.Entities.Users;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Common.TypeDescriptors
{
	public static class TypeDescriptionProviderRegistration
	{
		/// <summary>
		/// Each call adds another provider per type on top of those from earlier calls;
		/// TypeDescriptor asks the most recently added provider first, and since every new
		/// provider's parent is the object provider, the latest language list wins.
		/// </summary>
		public static void Register(IEnumerable<Language> languageList)
		{
			// Cleared before any new provider is registered, since the providers store their
			// descriptors in this cache per objectType.
			TypeDescriptionProviderCache.ClearCache();

			// A null languageList passes through EmptyIfNull first; only LanguageCode is kept,
			// sorted with the default string comparer, duplicates included, so codes fr, de, en
			// become de, en, fr. The same list object goes to every provider that takes languages.
			var languages = languageList.EmptyIfNull()
				.Select(x => x.LanguageCode)
				.OrderBy(x => x)
				.ToList();

			// Entities needing only MultilanguageString handling, each registered through
			// FlatMultilanguageStringTypeDescriptionProvider<T>.
			RegisterFlatMultilanguageStringsEntity<DeviceType>(languages);
			RegisterFlatMultilanguageStringsEntity<DevicePropertyDefinition>(languages);
			RegisterFlatMultilanguageStringsEntity<ManufacturerPropertyDefinition>(languages);
			RegisterFlatMultilanguageStringsEntity<Token>(languages);
			RegisterFlatMultilanguageStringsEntity<Node>(languages);
			RegisterFlatMultilanguageStringsEntity<Device>(languages);
			RegisterFlatMultilanguageStringsEntity<EditMultilanguageString>(languages);
			RegisterFlatMultilanguageStringsEntity<CatalogArticle>(languages);
			RegisterFlatMultilanguageStringsEntity<CatalogArticlePropertyDefinition>(languages);

			// ComposedDevice and its derived types share one generic provider, each with its own
			// sample instance of T.
			RegisterFromComposedDeviceDerivedEntity<ComposedDevice>(languages);
			RegisterFromComposedDeviceDerivedEntity<UniversalApproval>(languages);
			RegisterFromComposedDeviceDerivedEntity<PartsListItem>(languages);
			RegisterFromComposedDeviceDerivedEntity<PartsListItemWithPartsListAndNode>(languages);
			RegisterFromComposedDeviceDerivedEntity<ComposedDeviceWithNodeNameAndType>(languages);
			RegisterFromComposedDeviceDerivedEntity<DeviceWithNeglectedDocumentInformation>(languages);

			// Providers with their own settings: catalog articles, their properties and device
			// import entries, then the task types, all given the language codes.
			RegisterCatalogArticleEntity(languages);
			RegisterCatalogArticlePropertyEntity(languages);
			RegisterDeviceImportEntry(languages);

			RegisterAddDeviceToMflTaskEntity(languages);
			RegisterAddDeviceToProjectTaskEntity(languages);
			RegisterDeviceTaskEntity(languages);
			RegisterQSCheckTaskEntity(languages);
			RegisterRequestDeviceTaskEntity(languages);

			// DeviceWithApprovementCountInformation takes languages; the providers constructed
			// after it receive no language list.
			RegisterDeviceWithApprovementCountInformation(languages);
			RegisterNodeDeviceLinkHistoryActionEntryForNode();
			RegisterPredecessorOrSuccessorDevice();
			RegisterTaskComment();
			RegisterUserWithContactData();

			RegisterNodePermissionEntryForQuickAdministration();
		}

		private static void RegisterCatalogArticlePropertyEntity(List<string> languages)
		{
			var typeDescriptionProvider = new CatalogArticlePropertyDefinitionPropertyDescriptorProvider(TypeDescriptor.GetProvider(typeof(object)), languages);
			TypeDescriptor.AddProvider(typeDescriptionProvider, typeof(CatalogArticleProperty));
		}

		private static void RegisterCatalogArticleEntity(List<string> languages)
		{
			// A new CatalogArticle serves as the provider's sample instance; it is created only
			// for describing the type.
			var typeDescriptionProvider = new CatalogArticleTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(object)), new CatalogArticle(), languages);
			TypeDescriptor.AddProvider(typeDescriptionProvider, typeof(CatalogArticle));
		}

		private static void RegisterUserWithContactData()
		{
			var typeDescriptionProvider = new UserWithContactDataPropertyDescriptorProvider(TypeDescriptor.GetProvider(typeof(object)));
			TypeDescriptor.AddProvider(typeDescriptionProvider, typeof(UserWithContactData));
		}

		private static void RegisterRequestDeviceTaskEntity(IList<string> languages)
		{
			var typeDescriptionProvider = new RequestDeviceTaskPropertyDescriptorProvider(TypeDescriptor.GetProvider(typeof(object)), languages);
			TypeDescriptor.AddProvider(typeDescriptionProvider, typeof(RequestDeviceTask));
		}

		private static void RegisterQSCheckTaskEntity(IList<string> languages)
		{
			var typeDescriptionProvider = new QSCheckTaskPropertyDescriptorProvider(TypeDescriptor.GetProvider(typeof(object)), languages);
			TypeDescriptor.AddProvider(typeDescriptionProvider, typeof(QSCheckTask));
		}

		private static void RegisterDeviceTaskEntity(IList<string> languages)
		{
			var typeDescriptionProvider = new DeviceTaskPropertyDescriptorProvider(TypeDescriptor.GetProvider(typeof(object)), languages);
			TypeDescriptor.AddProvider(typeDescriptionProvider, typeof(DeviceTask));
		}

		private static void RegisterAddDeviceToProjectTaskEntity(IList<string> languages)
		{
			var typeDescriptionProvider = new AddDeviceToProjectTaskPropertyDescriptorProvider(TypeDescriptor.GetProvider(typeof(object)), languages);
			TypeDescriptor.AddProvider(typeDescriptionProvider, typeof(AddDeviceToProjectTask));
		}

		private static void RegisterAddDeviceToMflTaskEntity(IList<string> languages)
		{
			var typeDescriptionProvider = new AddDeviceToMflTaskPropertyDescriptorProvider(TypeDescriptor.GetProvider(typeof(object)), languages);
			TypeDescriptor.AddProvider(typeDescriptionProvider, typeof(AddDeviceToMflTask));
		}

		private static void RegisterNodeDeviceLinkHistoryActionEntryForNode()
		{
			var typeDescriptionProvider = new NodeDeviceLinkHistoryActionEntryForNodeTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(object)));
			TypeDescriptor.AddProvider(typeDescriptionProvider, typeof(NodeDeviceLinkHistoryActionEntryForNode));
		}

		/// <summary>
		/// T is both the type the provider is attached to and the type argument of the
		/// ParentChildTypeDescriptor it builds.
		/// </summary>
		private static void RegisterFlatMultilanguageStringsEntity<T>(IList<string> languages)
		{
			var typeDescriptionProvider = new FlatMultilanguageStringTypeDescriptionProvider<T>(TypeDescriptor.GetProvider(typeof(object)), languages);
			TypeDescriptor.AddProvider(typeDescriptionProvider, typeof(T));
		}

		/// <summary>
		/// The new() constraint lets a sample T be created. The closed
		/// ComposedDeviceTypeDescriptionProvider&lt;T&gt; is built by reflection, and the parent
		/// provider, sample and languages are matched to a constructor at run time. A constructor
		/// whose parameters no longer fit fails here with an exception instead of at compile time.
		/// </summary>
		private static void RegisterFromComposedDeviceDerivedEntity<T>(IList<string> languages)
			where T : ComposedDevice, new()
		{
			Type t = typeof(T);
			T instance = new T();

			TypeDescriptor.AddProvider(
				(TypeDescriptionProvider)Activator.CreateInstance(typeof(ComposedDeviceTypeDescriptionProvider<>).MakeGenericType(t), TypeDescriptor.GetProvider(typeof(object)), instance, languages),
				t);
		}

		/// <summary>
		/// As with the catalog article and approvement-count registrations, a freshly constructed
		/// DeviceImportEntry is the provider's sample instance.
		/// </summary>
		private static void RegisterDeviceImportEntry(IList<string> languages)
		{
			var typeDescriptionProvider = new DeviceImportEntryTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(object)), new DeviceImportEntry(), languages);
			TypeDescriptor.AddProvider(typeDescriptionProvider, typeof(DeviceImportEntry));
		}

		private static void RegisterDeviceWithApprovementCountInformation(IList<string> languages)
		{
			var provider = new DeviceWithApprovementCountInformationTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(object)), new DeviceWithApprovementCountInformation(), languages);
			TypeDescriptor.AddProvider(provider, typeof(DeviceWithApprovementCountInformation));
		}

		private static void RegisterPredecessorOrSuccessorDevice()
		{
			var provider = new PredecessorOrSuccessorDeviceTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(object)));
			TypeDescriptor.AddProvider(provider, typeof(PredecessorOrSuccessor));
		}

		private static void RegisterTaskComment()
		{
			var typeDescriptionProvider = new TaskCommentProvider(TypeDescriptor.GetProvider(typeof(object)));
			TypeDescriptor.AddProvider(typeDescriptionProvider, typeof(TaskComment));
		}

		/// <summary>
		/// AddProvider binds the provider to the type itself, so it applies to every later
		/// TypeDescriptor query for NodePermissionEntryForQuickAdministration in the application
		/// domain.
		/// </summary>
		private static void RegisterNodePermissionEntryForQuickAdministration()
		{
			var provider = new NodePermissionEntryForQuickAdministrationTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(object)));
			TypeDescriptor.AddProvider(provider, typeof(NodePermissionEntryForQuickAdministration));
		}
	}
}
