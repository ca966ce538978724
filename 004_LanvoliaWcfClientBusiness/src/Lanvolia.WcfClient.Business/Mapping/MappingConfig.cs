/*
 * Sets up the static AutoMapper configuration for the client. Configure initializes Mapper once
 * with a destination naming convention, then runs each Register method against the same
 * configuration expression. Same-type clone maps come first, followed by the maps between client
 * entities and service DTOs. Many of these maps call Mapper.Map inside their own lambdas, so they
 * depend on this initialization having run before any mapping is done.
 */
namespace Lanvolia.WcfClient.Business.Mapping {
	using System.Linq;

	using AutoMapper;
	using Lanvolia.Common;
	using Lanvolia.WcfClient.Common.Entities;
	using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
	using Lanvolia.WcfClient.Common.Entities.Companies;
	using Lanvolia.WcfClient.Common.Entities.Devices;
	using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
	using Lanvolia.WcfClient.Common.Entities.Documents;
	using Lanvolia.WcfClient.Common.Entities.Manufacturers;
	using Lanvolia.WcfClient.Common.Entities.Nodes;
	using Lanvolia.WcfClient.Common.Entities.PartsLists;
	using Lanvolia.WcfClient.Common.Entities.Tasks;
	using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
	using Lanvolia.WcfClient.Common.Entities.Users;
	using LogbookEntry = Lanvolia.WcfClient.Common.Entities.Logbooks.LogbookEntry;
	using Token = Lanvolia.WcfClient.Common.Entities.Token.Token;

	using Lanvolia.WcfClient.Common.Entities.Logbooks;
	using Lanvolia.WcfClient.Common.Entities.NodeLinks;
	using Lanvolia.WcfDto;
	using Lanvolia.WcfDto.Dtos;
	using Lanvolia.WcfDto.Dtos.Request;
	using Lanvolia.WcfDto.Dtos.Response;
	using Lanvolia.WcfClient.Common.Entities.Responses;
	using Lanvolia.WcfClient.Common.Entities.Jobs;

	public static partial class MappingConfig {
		/// <summary>
		/// Must run before any Mapper.Map call, including the calls made inside the registered
		/// lambdas at mapping time.
		/// </summary>
		public static void Configure() {
			Mapper.Initialize(
				m => {
					// The convention applies to destination member names in every map registered
					// within this Initialize call.
					m.DestinationMemberNamingConvention = new SimpleNamingConvention();

			// Create Clone mappings
			RegisterCloneMappings(m);

			RegisterCadDeviceMapping(m);

			// register entity to dto mappings
			RegisterCatalogArticleDocumentLinkMapping(m);
			RegisterCatalogArticleMapping(m);
			RegisterCompanyMapping(m);
			RegisterComposedDeviceMapping(m);
			RegisterCurrentUserConfigDataMapping(m);
			RegisterDeviceCacheMapping(m);
			RegisterDeviceClassMapping(m);
			RegisterDeviceDocumentLinkMapping(m);
			RegisterDeviceDocumentMapping(m);
			RegisterDeviceAndUniversalApprovalHistoryMapping(m);
			RegisterDeviceListMapping(m);
			RegisterDeviceTypeMapping(m);
			RegisterDeviceImportMapping(m);
			RegisterDeviceMapping(m);
			RegisterDeviceRelationsMapping(m);
			RegisterDocumentMapping(m);
			RegisterEmailMapping(m);
			RegisterJobParameters(m);
			RegisterLanguageMapping(m);
			RegisterLogbookMapping(m);
			RegisterLoginMapping(m);
			RegisterManufacturerMapping(m);
			RegisterMultilanguageStringMapping(m);
			RegisterNodeDeviceLinkHistoryMapping(m);
			RegisterNodeMapping(m);
			RegisterNodeRelationsMapping(m);
			RegisterPartsListMapping(m);
			RegisterSearchMappings(m);
			RegisterSuccessorDeviceMapping(m);
			RegisterTaskMapping(m);
			RegisterTokenMapping(m);
			RegisterUpdateMapping(m);
			RegisterUserAndContactDataMapping(m);
			RegisterEnsureForIHaveDynamicPropertiesClasses(m);
				});
		}

		/// <summary>
		/// With these maps, Mapper.Map&lt;T, T&gt; creates a new T and copies the members of the
		/// source into it.
		/// </summary>
		private static void RegisterCloneMappings(IMapperConfigurationExpression cfg)
		{
			// Transform Clone from one type into the same type
			cfg.CreateMap<MultilanguageString, MultilanguageString>();
			cfg.CreateMap<UniversalApproval, UniversalApproval>();            
			cfg.CreateMap<DeviceClass, DeviceClass>();
			cfg.CreateMap<DevicePropertyDefinition, DevicePropertyDefinition>();
			cfg.CreateMap<DeviceList, DeviceList>();
			cfg.CreateMap<ComposedDevice, ComposedDevice>();
			cfg.CreateMap<DeviceType, DeviceType>();
			cfg.CreateMap<Manufacturer, Manufacturer>();
			cfg.CreateMap<ManufacturerPropertyDefinition, ManufacturerPropertyDefinition>();
			cfg.CreateMap<CompanyData, CompanyData>();
			cfg.CreateMap<LogbookEntry, LogbookEntry>();
			cfg.CreateMap<MultilanguageString, MultilanguageString>();
			cfg.CreateMap<Node, Node>();
			cfg.CreateMap<NodeNodeLink, NodeNodeLink>();
			cfg.CreateMap<Token, Token>();
			cfg.CreateMap<PartsList, PartsList>();
			cfg.CreateMap<PartsListItem, PartsListItem>();
			cfg.CreateMap<DeviceComparableGroup, DeviceComparableGroup>();
			cfg.CreateMap<Task, Task>();
			cfg.CreateMap<RequestDeviceTask, RequestDeviceTask>();
			cfg.CreateMap<QSCheckTask, QSCheckTask>();
			cfg.CreateMap<RequestManufacturerTask, RequestManufacturerTask>();
			cfg.CreateMap<DeviceTask, DeviceTask>();
			cfg.CreateMap<InquiryTask, InquiryTask>();
			cfg.CreateMap<RelatedInquiryTask, RelatedInquiryTask>();
			cfg.CreateMap<TokenTask, TokenTask>();
			cfg.CreateMap<PartsListNotificationTask, PartsListNotificationTask>();
			cfg.CreateMap<AddDeviceToMflTask, AddDeviceToMflTask>();
			cfg.CreateMap<AddDeviceToProjectTask, AddDeviceToProjectTask>();
			cfg.CreateMap<RequestNodePermissionTask, RequestNodePermissionTask>();
			cfg.CreateMap<CatalogArticle, CatalogArticle>();
			// Include makes a map of the base definition type dispatch to the derived maps when
			// the source object is one of the derived types, so the result keeps its subtype.
			// Those derived maps are registered on the following lines.
			cfg.CreateMap<CatalogArticlePropertyDefinition, CatalogArticlePropertyDefinition>()
				.Include<CatalogArticleNumberPropertyDefinition, CatalogArticleNumberPropertyDefinition>()
				.Include<CatalogArticleStringPropertyDefinition, CatalogArticleStringPropertyDefinition>()
				.Include<CatalogArticleVirtualPropertyDefinition, CatalogArticleVirtualPropertyDefinition>();
			cfg.CreateMap<CatalogArticleNumberPropertyDefinition, CatalogArticleNumberPropertyDefinition>();
			cfg.CreateMap<CatalogArticleStringPropertyDefinition, CatalogArticleStringPropertyDefinition>();
			cfg.CreateMap<CatalogArticleVirtualPropertyDefinition, CatalogArticleVirtualPropertyDefinition>();
		}

		#region Register entity to dto mappings

		private static void RegisterSearchMappings(IMapperConfigurationExpression cfg)
		{
			cfg.CreateMap<UniversalApprovalFilter, UniversalApprovalFilterDto>()
				.AfterMap((s, t) => {
					// Normally the independent manufacturer is set. In search mode we need to set it to null
					if (s.ManufacturerIdPattern == DefaultManufacturers.Independent.Id) {
						t.ManufacturerIdPattern = null;
					}
				});

			cfg.CreateMap<UniversalApprovalTestData, UniversalApprovalTestDataDto>();
			
			// Filter and TestData are mapped explicitly through their own maps, so the nested
			// filter also gets the rule above that turns the Independent manufacturer into null.
			cfg.CreateMap<UniversalApprovalFilterCheck, UniversalApprovalFilterCheckDto>()
				.AfterMap((s, t) => {
					t.Filter = Mapper.Map<UniversalApprovalFilter, UniversalApprovalFilterDto>(s.Filter);
					t.TestData = Mapper.Map<UniversalApprovalTestData, UniversalApprovalTestDataDto>(s.TestData);
				});
			
		}


		// eigentliche Neuerzeugungs-Mappings werden in Anderen partial-Klassen ausgelagert

		
		private static void RegisterDeviceCacheMapping(IMapperConfigurationExpression cfg)
		{
			cfg.CreateMap<CacheResponseDto, CacheResponse>();
		}

		private static void RegisterCompanyMapping(IMapperConfigurationExpression cfg)
		{
			CreateMapAndReverseMap<Company, CompanyDto>(cfg);
		}

		private static void RegisterEmailMapping(IMapperConfigurationExpression cfg)
		{
			CreateMapAndReverseMap<SendMailRequest, SendMailRequestDto>(cfg);
		}

		private static void RegisterCurrentUserConfigDataMapping(IMapperConfigurationExpression cfg)
		{
		}


		#endregion

		#region Cad

		private static void RegisterCadDeviceMapping(IMapperConfigurationExpression cfg)
		{
			CreateMapAndReverseMap<CadDeviceDto, CadDevice>(cfg);
		}


		#endregion
	}
}
