namespace Lanvolia.WcfClient.Business.Mapping {
	using System.Linq;

	using AutoMapper;
	using Lanvolia.Common;
	using Lanvolia.WcfClient.Common.Entities;
	using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
	using Lanvolia.WcfClient.Common.Entities.Companies;
	using Lanvolia.WcfClient.Common.Entities.DeviceConfigurations;
	using Lanvolia.WcfClient.Common.Entities.Devices;
	using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
	using Lanvolia.WcfClient.Common.Entities.Documents;
	using Lanvolia.WcfClient.Common.Entities.Manufacturers;
	using Lanvolia.WcfClient.Common.Entities.Nodes;
	using Lanvolia.WcfClient.Common.Entities.PartsLists;
	using Lanvolia.WcfClient.Common.Entities.ServiceAgents;
	using Lanvolia.WcfClient.Common.Entities.Service;
	using Lanvolia.WcfClient.Common.Entities.Tasks;
	using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
	using Lanvolia.WcfClient.Common.Entities.Users;
	using Lanvolia.WcfClient.Common.Entities.ArticlesForDevice;
	using ServiceAgent = Lanvolia.WcfClient.Common.Entities.ServiceAgents.ServiceAgent;
	using LogbookEntry = Lanvolia.WcfClient.Common.Entities.Logbooks.LogbookEntry;
	using Token = Lanvolia.WcfClient.Common.Entities.Token.Token;
	using Lanvolia.WcfClient.Common.Entities.QualitySafety;
	using Lanvolia.WcfClient.Common.Entities.StockManagement;

	using Lanvolia.WcfClient.Common.Entities.Logbooks;
	using Lanvolia.WcfClient.Common.Entities.NodeLinks;
	using Lanvolia.WcfClient.Common.Entities.Tokens;
	using Lanvolia.WcfClient.Common.Entities.Tokens.TokenInformation;
	using Lanvolia.WcfClient.Common.Entities.Documents.DocumentDetails;
	using Lanvolia.WcfClient.Common.Entities.MultilanguageStrings;
	using Lanvolia.WcfClient.Common.Entities.MultilanguageStrings.Factory;
	using Lanvolia.WcfClient.Common.Entities.Devices.DevicesForMfl;
	using Lanvolia.WcfDto;
	using Lanvolia.WcfClient.Common.Entities.Requests;
	using Lanvolia.WcfClient.Common.Entities.Tasks.TaskDetails;
	using Lanvolia.WcfClient.Common.Entities.Users.Syncfusion;
	using Lanvolia.WcfDto.Dtos;
	using Lanvolia.WcfDto.Dtos.Request;
	using Lanvolia.WcfDto.Dtos.Response;
	using Lanvolia.WcfClient.Common.Entities.Requests.RequestDetails;
	using Lanvolia.WcfClient.Common.Entities.Responses;
	using UserAndContactData = Lanvolia.WcfClient.Common.Entities.Users.UserAndContactData;
	using Lanvolia.WcfClient.Common.Entities.Jobs;

	public static partial class MappingConfig {
		public static void Configure() {
			Mapper.Initialize(
				m => {
					m.DestinationMemberNamingConvention = new SimpleNamingConvention();
				});

			// Create Clone mappings
			RegisterCloneMappings();

			RegisterCadDeviceMapping();

			// register entity to dto mappings
			RegisterCatalogArticleDocumentLinkMapping();
			RegisterCatalogArticleMapping();
			RegisterCompanyMapping();
			RegisterComposedDeviceMapping();
			RegisterCurrentUserConfigDataMapping();
			RegisterDeviceCacheMapping();
			RegisterDeviceClassMapping();
			RegisterDeviceDocumentLinkMapping();
			RegisterDeviceDocumentMapping();
			RegisterDeviceAndUniversalApprovalHistoryMapping();
			RegisterDeviceListMapping();
			RegisterDeviceTypeMapping();
			RegisterDeviceImportMapping();
			RegisterDeviceMapping();
			RegisterDeviceRelationsMapping();
			RegisterDocumentMapping();
			RegisterEmailMapping();
			RegisterJobParameters();
			RegisterLanguageMapping();
			RegisterLogbookMapping();
			RegisterLoginMapping();
			RegisterManufacturerMapping();
			RegisterMultilanguageStringMapping();
			RegisterNodeDeviceLinkHistoryMapping();
			RegisterNodeMapping();
			RegisterNodeRelationsMapping();
			RegisterPartsListMapping();
			RegisterSearchMappings();
			RegisterSuccessorDeviceMapping();
			RegisterTaskMapping();
			RegisterTokenMapping();
			RegisterUpdateMapping();
			RegisterUserAndContactDataMapping();
			RegisterEnsureForIHaveDynamicPropertiesClasses();
		}

		private static void RegisterCloneMappings()
		{
			// Transform Clone from one type into the same type
			Mapper.CreateMap<MultilanguageString, MultilanguageString>();
			Mapper.CreateMap<UniversalApproval, UniversalApproval>();            
			Mapper.CreateMap<DeviceClass, DeviceClass>();
			Mapper.CreateMap<DevicePropertyDefinition, DevicePropertyDefinition>();
			Mapper.CreateMap<DeviceList, DeviceList>();
			Mapper.CreateMap<ComposedDevice, ComposedDevice>();
			Mapper.CreateMap<DeviceType, DeviceType>();
			Mapper.CreateMap<Manufacturer, Manufacturer>();
			Mapper.CreateMap<ManufacturerPropertyDefinition, ManufacturerPropertyDefinition>();
			Mapper.CreateMap<CompanyData, CompanyData>();
			Mapper.CreateMap<LogbookEntry, LogbookEntry>();
			Mapper.CreateMap<MultilanguageString, MultilanguageString>();
			Mapper.CreateMap<Node, Node>();
			Mapper.CreateMap<NodeNodeLink, NodeNodeLink>();
			Mapper.CreateMap<Token, Token>();
			Mapper.CreateMap<PartsList, PartsList>();
			Mapper.CreateMap<PartsListItem, PartsListItem>();
			Mapper.CreateMap<DeviceComparableGroup, DeviceComparableGroup>();
			Mapper.CreateMap<Task, Task>();
			Mapper.CreateMap<RequestDeviceTask, RequestDeviceTask>();
			Mapper.CreateMap<QSCheckTask, QSCheckTask>();
			Mapper.CreateMap<RequestManufacturerTask, RequestManufacturerTask>();
			Mapper.CreateMap<DeviceTask, DeviceTask>();
			Mapper.CreateMap<InquiryTask, InquiryTask>();
			Mapper.CreateMap<RelatedInquiryTask, RelatedInquiryTask>();
			Mapper.CreateMap<TokenTask, TokenTask>();
			Mapper.CreateMap<PartsListNotificationTask, PartsListNotificationTask>();
			Mapper.CreateMap<AddDeviceToMflTask, AddDeviceToMflTask>();
			Mapper.CreateMap<AddDeviceToProjectTask, AddDeviceToProjectTask>();
			Mapper.CreateMap<RequestNodePermissionTask, RequestNodePermissionTask>();
			Mapper.CreateMap<CatalogArticle, CatalogArticle>();
			Mapper.CreateMap<CatalogArticlePropertyDefinition, CatalogArticlePropertyDefinition>()
				.Include<CatalogArticleNumberPropertyDefinition, CatalogArticleNumberPropertyDefinition>()
				.Include<CatalogArticleStringPropertyDefinition, CatalogArticleStringPropertyDefinition>()
				.Include<CatalogArticleVirtualPropertyDefinition, CatalogArticleVirtualPropertyDefinition>();
		}

		#region Register entity to dto mappings

		private static void RegisterSearchMappings()
		{
			Mapper.CreateMap<UniversalApprovalFilter, UniversalApprovalFilterDto>()
				.AfterMap((s, t) => {
					// Normally the independent manufacturer is set. In search mode we need to set it to null
					if (s.ManufacturerIdPattern == DefaultManufacturers.Independent.Id) {
						t.ManufacturerIdPattern = null;
					}
				});
			Mapper.CreateMap<UniversalApprovalFilter, UniversalApprovalFilterDto>();

			Mapper.CreateMap<UniversalApprovalTestData, UniversalApprovalTestDataDto>();
			
			Mapper.CreateMap<UniversalApprovalFilterCheck, UniversalApprovalFilterCheckDto>()
				.AfterMap((s, t) => {
					t.Filter = Mapper.Map<UniversalApprovalFilter, UniversalApprovalFilterDto>(s.Filter);
					t.TestData = Mapper.Map<UniversalApprovalTestData, UniversalApprovalTestDataDto>(s.TestData);
				});
			
		}


		// eigentliche Neuerzeugungs-Mappings werden in Anderen partial-Klassen ausgelagert

		
		private static void RegisterDeviceCacheMapping()
		{
			Mapper.CreateMap<CacheResponseDto, CacheResponse>();
		}

		private static void RegisterCompanyMapping()
		{
			CreateMapAndReverseMap<Company, CompanyDto>();
		}

		private static void RegisterEmailMapping()
		{
			CreateMapAndReverseMap<SendMailRequest, SendMailRequestDto>();
		}

		private static void RegisterCurrentUserConfigDataMapping()
		{
		}


		#endregion

		#region Cad

		private static void RegisterCadDeviceMapping()
		{
			CreateMapAndReverseMap<CadDeviceDto, CadDevice>();
		}


		#endregion
	}
}
